/*
 * Sets the starting Health of the HealthManager on this same GameObject according to the saved
 * "CurrentLevel" preference, with higher levels getting less health.
 */
using UnityEngine;

public class HealthController : MonoBehaviour {
	private void Awake()
	{
		
		print ("level-"+PlayerPrefs.GetInt("CurrentLevel",0));
		// Each branch reads the preference again, defaulting to 0. Levels 0 and 1 give 500, then
		// 400, 350, 300, 200, 150 and 120 for levels 2 to 7, and levels 8 and 9 both give 100. Any
		// other stored level leaves Health as the HealthManager already had it.
		if (PlayerPrefs.GetInt ("CurrentLevel", 0) == 0)
		{ 
			gameObject.GetComponent<HealthManager> ().Health = 500f;
		}
		else if(PlayerPrefs.GetInt("CurrentLevel",0)==1)
		{
			gameObject.GetComponent<HealthManager> ().Health = 500f;
		}
		else if(PlayerPrefs.GetInt("CurrentLevel",0)==2)
		{
			gameObject.GetComponent<HealthManager>().Health=400f;
		}
		else if(PlayerPrefs.GetInt("CurrentLevel",0)==3)
		{
			gameObject.GetComponent<HealthManager>().Health=350f;
		}
		else if(PlayerPrefs.GetInt("CurrentLevel",0)==4)
		{
			gameObject.GetComponent<HealthManager>().Health=300f;
		}
		else if(PlayerPrefs.GetInt("CurrentLevel",0)==5)
		{
			
			gameObject.GetComponent<HealthManager>().Health=200f;
		}
		else if(PlayerPrefs.GetInt("CurrentLevel",0)==6)
		{
			
			gameObject.GetComponent<HealthManager>().Health=150f;
		}
		else if(PlayerPrefs.GetInt("CurrentLevel",0)==7)
		{
			
			gameObject.GetComponent<HealthManager>().Health=120f;
		}
		else if(PlayerPrefs.GetInt("CurrentLevel",0)==8)
		{
			
			gameObject.GetComponent<HealthManager>().Health=100f;
		}
		else if(PlayerPrefs.GetInt("CurrentLevel",0)==9)
		{
			
			gameObject.GetComponent<HealthManager>().Health=100f;
		}
		
		
	
	}

	
}
