// Stand-in for the ad service's caller: no ad is shown; each slot prints the ad it would show.
using UnityEngine;

public class Adscaller : MonoBehaviour
{
	public static Adscaller instance;

	void Awake() { instance = this; }

	public void on_pause_AD() { print("ad: pause"); }
	public void on_fail_sucess_commercial_AD() { print("ad: commercial"); }
	public void on_exit_AD() { print("ad: exit"); }
}
