using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class MainMenu : MonoBehaviour {
	// main menu screen
	public GameObject MainMenuPanel;
	// exit screen
	public GameObject ExitPanel;
	// level selection screen
	public GameObject LevelSelectionPanel;
	// loading screen
	public GameObject Loading ;
	public bool LoadNextSceneOnPlay;
	public string SceneName;
	// levels buton array
	public Button [] Levels;

	// Use this for initialization
	void Start () {
		int Unlockedlevels= PlayerPrefs.GetInt ("Unlocked", 0);
		for (int i = 0; i < Levels.Length; i++) {
			// Buttons up to and including the Unlocked index are enabled, so with no saved value
			// only the first level is playable.
			if (i <= Unlockedlevels) {
				Levels [i].interactable = true;
			} else {
				Levels [i].interactable = false;
			}

		}
	}

	// fonction called on hitting play button in the main menu
	public void OnClickPlayBtn()
	{
		if (Adscaller.instance == null) {
			// Invoke runs on scaled time, so timeScale is reset to 1 or the delayed call would
			// never fire.
			Time.timeScale = 1f;
			Loading.SetActive (true);
			// Without Adscaller the loading screen stays up for 40 seconds before level selection
			// appears.
			Invoke ("loaddelaylevelselection", 40f);
		} else {
			// Hiding the root hides this whole hierarchy, so the level panel has to sit outside it
			// to be seen.
			transform.root.gameObject.SetActive (false);
			LevelSelectionPanel.SetActive (true);

		}
	}

	void loaddelaylevelselection()
	{
		
			Loading.SetActive (false);
		transform.root.gameObject.SetActive (false);
		LevelSelectionPanel.SetActive (true);


	
	}

	// fonction called on hitting rate button in the main menu
	public void OnClickRateBtn()
	{
			ReaderXMLController.instance.rateus_Link ();


	}

	// fonction called on hitting more games button in the main menu
	public void OnClickMoreGamesBtn()
	{
		
		
		ReaderXMLController.instance.moreapps_Link ();
	}

	// fonction called on hitting exite button in the main menu
	public void OnClickExitBtn()
	{
		if (MainMenuPanel) {
			MainMenuPanel.gameObject.SetActive (false);
		}

		if (ExitPanel) {
			ExitPanel.SetActive (true);
		}

		if (Adscaller.instance) {
			Adscaller.instance.on_exit_AD ();
		}


	}

	// fonction called on hitting exit game while in the exit window
	public void OnClickExitYesBtn()
	{
		Application.Quit ();
	}

	// fonction called on hitting cancel exit game while in the exit window
	public void OnClickExitNoBtn()
	{
		if (MainMenuPanel) {
			MainMenuPanel.gameObject.SetActive (true);
		}

		if (ExitPanel) {
			ExitPanel.SetActive (false);
		}
	}

	// fonction called on hitting back button in level selection window
	public void OnClickBackButton()
	{
	transform.root.gameObject.SetActive (true);
	LevelSelectionPanel.SetActive (false);
	}

	// fonction called on hitting level button in level selection window
	public void LoadScene(int Level)
	{
		// set current level id in the player prefs
		PlayerPrefs.SetInt ("CurrentLevel", Level);
		// set the main menu gameobject
		transform.root.gameObject.SetActive (true);
		// set the level selection gameobject
		LevelSelectionPanel.SetActive (false);
		// set loading screen 
		Loading.SetActive (true);
		// load scene
		StartCoroutine (SceneLoading (2));
	}

	/// <summary>
	/// The level number only goes to PlayerPrefs; the gameplay scene, build index 2, is always
	/// loaded, and it reads CurrentLevel itself.
	/// </summary>
	IEnumerator SceneLoading(int i)
	{
		AsyncOperation AsyncScene = SceneManager.LoadSceneAsync (i);

		// The loading screen stays visible until the loaded scene replaces this one.
		while (!AsyncScene.isDone) {
			yield return null;
		}

	}



}
