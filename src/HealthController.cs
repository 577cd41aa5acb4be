using UnityEngine;

public class HealthController : MonoBehaviour {
	private void Awake()
	{
		
		print ("level-"+PlayerPrefs.GetInt("CurrentLevel",0));
		float temp;
		// Levels 0 and 1 start at 500 health, falling to 100 at levels 8 and 9. A missing key
		// reads as level 0, so 500. Any other level leaves the HealthManager's own value
		// unchanged.
		if (PlayerPrefs.GetInt ("CurrentLevel", 0) == 0)
		{ 
			temp = 500f;
			gameObject.GetComponent<HealthManager> ().Health = temp;
		}
		else if(PlayerPrefs.GetInt("CurrentLevel",0)==1)
		{
			temp = 500f;
			gameObject.GetComponent<HealthManager> ().Health = temp;
		}
		else if(PlayerPrefs.GetInt("CurrentLevel",0)==2)
		{
			temp = 400f;
			gameObject.GetComponent<HealthManager>().Health=temp;
		}
		else if(PlayerPrefs.GetInt("CurrentLevel",0)==3)
		{
			temp = 350f;
			gameObject.GetComponent<HealthManager>().Health=temp;
		}
		else if(PlayerPrefs.GetInt("CurrentLevel",0)==4)
		{
			temp = 300f;
			gameObject.GetComponent<HealthManager>().Health=temp;
		}
		else if(PlayerPrefs.GetInt("CurrentLevel",0)==5)
		{
			
			temp = 200f;
		    gameObject.GetComponent<HealthManager>().Health=temp;
		}
		else if(PlayerPrefs.GetInt("CurrentLevel",0)==6)
		{
			
			temp = 150f;
		    gameObject.GetComponent<HealthManager>().Health=temp;
		}
		else if(PlayerPrefs.GetInt("CurrentLevel",0)==7)
		{
			
			temp = 120f;
			gameObject.GetComponent<HealthManager>().Health=temp;
		}
		else if(PlayerPrefs.GetInt("CurrentLevel",0)==8)
		{
			
			temp = 100f;
			gameObject.GetComponent<HealthManager>().Health=temp;
		}
		else if(PlayerPrefs.GetInt("CurrentLevel",0)==9)
		{
			
			temp = 100f;
			gameObject.GetComponent<HealthManager>().Health=temp;
		}
		
		
	
	}

	
}
