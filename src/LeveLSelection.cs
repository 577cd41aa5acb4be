using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Level
{
	//  level name
	public string LevelName;
	// level id
	public int Id;
	// level lock image
	public GameObject Lock;
}

public class LeveLSelection : MonoBehaviour {
	// array of levels 
	public Level [] Levels;

	void Start ()
	{
		// refresh level selection window
		RefreshLevelSelection ();
	}

	// refreshing levels fonction
	private void RefreshLevelSelection ()
	{
		// loop through array of levels
		foreach (Level level in Levels) 
		{
			// set the lock image according to the level state form the playerprefs
			if (level.Id > PlayerPrefs.GetInt ("Unlocked", 0)) {
				// Levels past "Unlocked" are locked, as MainMenu disables their buttons.
				level.Lock.SetActive (true);
			} else {
				level.Lock.SetActive (false);
			}
		}
			
	}

	// fonction called on hitting level button
	public void SelectLevel (int id)
	{
		// TimeController reads this at start to pick the level's time limit.
		PlayerPrefs.SetInt ("CurrentLevel", id);


	}




	void Update () {
		
	}
}
