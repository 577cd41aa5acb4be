/*
 * Runs a per-level countdown: Start takes the limit from a table by the CurrentLevel pref, Update
 * decrements it unless the static pause flag is set, calls GameManager.OnTimeup once when it goes
 * negative, and writes the time as mm:ss.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TimeController : MonoBehaviour {

	public Text timeTM ;
	public Text levelnum;
	public Text missiontext;

	public float timeToCompleteLevel;
	public static bool isTimeOver;
	public static bool isGamePaused;
	private bool checkIt;


	private int[] timeToCompleteLevels = new int[] {100,200,300,400,500,600,700,800,900,950};

	void Awake()
	{

	}
	// Use this for initialization
	void Start () {
		MissionStatement ();
		GetComponent<AudioSource> ().loop = true;
		// CurrentLevel defaults to 0; level 3 gives 400 seconds, and the table holds ten entries,
		// for ids 0 to 9.
		timeToCompleteLevel = timeToCompleteLevels [PlayerPrefs.GetInt ("CurrentLevel")];
		checkIt = false;
		isTimeOver = false;
		isGamePaused = false;

	}
	
	// Update is called once per frame
	void Update () {
		
		int minutes = 0;
		int second = 0;
		// Minutes and seconds come from the value before this frame's decrement; 125.7 seconds
		// shows as 02:05.
		minutes = (int)System.Math.Abs(timeToCompleteLevel / 60f);
		second = (int)timeToCompleteLevel % 60;
		if (timeToCompleteLevel >= 0 && !isGamePaused) {
			
			timeToCompleteLevel -= Time.deltaTime;
		}
		if (timeToCompleteLevel < 0 && !isTimeOver) {
			isTimeOver = true;
			print ("timeup");
			gameObject.GetComponent<GameManager> ().OnTimeup ();
		}
    
		if (minutes < 10) {
			timeTM.text = "0" + (minutes).ToString () + ":";
		} else {
			timeTM.text = (minutes).ToString () + ":";
		}
		if (second < 10) {
			timeTM.text = timeTM.text + "0" + (second).ToString ();
		} else {
			timeTM.text = timeTM.text + (second).ToString ();
		}
	

	}

	void MissionStatement()
	{

	}

}
