using UnityEngine.SceneManagement;
using UnityEngine;

public class Splash : MonoBehaviour {


	// Use this for initialization
	void Start () {
		// invoke load main menu 
		Invoke ("LoadMainMenu", 5f);
	}
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// The main menu must follow the splash in build order; it loads after five seconds.
	/// </summary>
	void LoadMainMenu()
	{
		// load next scene
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex + 1);
	}
}
