/*
 * Runs a level's UI panels, pause through Time.timeScale, and level progress saved in PlayerPrefs.
 * Start registers the static instance and, one second later, shows the mission statement with time
 * frozen; StartGamePlay unfreezes time and starts the mission. The fail, time-up and success paths
 * hide the in-game UI, show a panel, play a clip, call the ad hook if one exists, and freeze time.
 * Every scene load first sets timeScale back to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GameManager : MonoBehaviour {

    /// <summary>
    /// Assigned in Start, so code that reads it before this Start has run sees the previous value.
    /// </summary>
    public static GameManager instance;

    public GameObject Sucesspanel, Failedpanel, Pausedpanel, Missionpanel, TimePanel;
    public GameObject InGameUI;
    public Canvas Controls;
    public AudioClip OnSucessClip, OnFailClip,BtnClip;
    public bool OneSceneGame;
    public int AIs;
    public int Level;
    public GameObject Quality;
    public Text Statment;
	// Use this for initialization
	void Start () {
        instance = this;
        // Invoke runs on scaled time, so the statement appears one game second after Start.
        Invoke("MissionStatment", 1);
    }
    void MissionStatment()
    {
        // Freezing time pauses the game until StartGamePlay sets timeScale back to 1.
        Time.timeScale = 0;
        Statment.text = ObjectivesHandler.instance.GetStatment(PlayerPrefs.GetInt("CurrentLevel"));
        Missionpanel.SetActive(true);
    }
    public void DisableUI()
    {
        InGameUI.SetActive(false);
        Controls.enabled = false;
    }
    public void ShowInGameUI()
    {
        InGameUI.SetActive(true);
        Controls.enabled = true;
    }
    public void OnClickPause()
    {
        Time.timeScale = 0;
        DisableUI();
        Pausedpanel.SetActive(true);
        if (BtnClip)
            GetComponent<AudioSource>().PlayOneShot(BtnClip);
        if (Adscaller.instance)
        {
            Adscaller.instance.on_pause_AD();
        }
    }
    
    public void OnFailAfter(float delay)
    {
        // The delay uses scaled time, so if time is already frozen the fail panel never appears.
        Invoke("OnFailed", delay);
    }
    public void OnFailed()
    {
        DisableUI();
        Failedpanel.SetActive(true);
        if (OnFailClip)
            GetComponent<AudioSource>().PlayOneShot(OnFailClip);
        if (Adscaller.instance)
        {
            Adscaller.instance.on_fail_sucess_commercial_AD();
        }
        Time.timeScale = 0;
    }
    public void OnTimeup()
    {
        DisableUI();
        TimePanel.SetActive(true);
        if (OnFailClip)
            GetComponent<AudioSource>().PlayOneShot(OnFailClip);
        if (Adscaller.instance)
        {
            Adscaller.instance.on_fail_sucess_commercial_AD();
        }
        Time.timeScale = 0;
    }
    public void StopTheTimeAfter()
    {
        Time.timeScale = 0;
    }
    public void OnSucessAfter(float delay)
    {
        Invoke("OnSucess", delay);
        // Unlocked is raised once here when this Level is at or beyond it. For example, Level 3
        // with Unlocked 3 gives 4.
        if(Level >= PlayerPrefs.GetInt("Unlocked", 0))
        {
            PlayerPrefs.SetInt("Unlocked", PlayerPrefs.GetInt("Unlocked", 0)+1);
        }
    }
    public void OnSucess()
    {
        // LevelOpen defaults to 1 and CurrentLevel to 0. If Unlocked is still below the new
        // CurrentLevel, it is raised by one. For example, CurrentLevel 2 becomes 3, and Unlocked 4
        // stays 4.
        PlayerPrefs.SetInt("LevelOpen", PlayerPrefs.GetInt("LevelOpen", 1)+1);
        PlayerPrefs.SetInt("CurrentLevel", PlayerPrefs.GetInt("CurrentLevel", 0) + 1);
        if (PlayerPrefs.GetInt("Unlocked",0) < PlayerPrefs.GetInt("CurrentLevel", 0))
        {
            PlayerPrefs.SetInt("Unlocked", PlayerPrefs.GetInt("Unlocked", 0) + 1);
        }
        Time.timeScale = 0;
        DisableUI();
        Sucesspanel.SetActive(true);
        if (OnSucessClip)
            GetComponent<AudioSource>().PlayOneShot(OnSucessClip);
        if (Adscaller.instance)
        {
            Adscaller.instance.on_fail_sucess_commercial_AD();
        }
    }
    public void OnMainMenu()
    {
        // timeScale is global and survives scene loads, so it is reset before leaving.
        Time.timeScale = 1;
        SceneManager.LoadScene("Main Menu");
    }
    public void OnRestart()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void OnResume()
    {
        Time.timeScale = 1;
        ShowInGameUI();
        Pausedpanel.SetActive(false);
    }
    public void OnNext()
    {
        Time.timeScale = 1;
        // A one-scene game reloads the same scene; the CurrentLevel advanced by OnSucess then
        // selects the next mission statement.
        if (OneSceneGame)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
        else
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }
    public void StartGamePlay()
    {
        Missionpanel.SetActive(false);
        print("m: " + PlayerPrefs.GetInt("CurrentLevel"));
        ObjectivesHandler.instance.InitMission(PlayerPrefs.GetInt("CurrentLevel"));
        ShowInGameUI();
        Time.timeScale = 1f;
        if (Quality)
            Quality.SetActive(true);
    }
}
