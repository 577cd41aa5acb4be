/*
 * Tracks progress through missions, each made of objectives whose associated objects are switched
 * on and counted down. InitMission picks a mission and starts its first objective. InitObjective
 * activates that objective's objects, sets the remaining counter to their count and writes the
 * progress text. EnemyKilled or Destroyed lower the counter for a matching objective type, and at
 * zero Progressed either moves on to the next objective or, after the last one, asks GameManager
 * to report success after a delay.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Assertions;
using UnityStandardAssets.Characters.ThirdPerson;
 



/// <summary>
/// Kill objectives only count EnemyKilled calls, and Destroy objectives only count Destroyed calls.
/// </summary>
public enum ObjectiveTypes
{
	Kill,
	Destroy
}
[Serializable]
public class AssociateObject
{
	/// <summary>
	/// Only objects with this flag are switched off by ClearObjective once the objective is passed.
	/// </summary>
	public bool DeActivateAfterCompletion;
	public GameObject AssociatedObject;
}
[Serializable]
public class Objective
{
	public ObjectiveTypes ObjectiveType;
	public AssociateObject[] AssociatedObjects;
}
[Serializable]
public class Mission
{
	public  string Name;
	public string Statment;
	public Objective[] Objectives;
}



public class ObjectivesHandler : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so it refers to the most recently awakened handler.
	/// </summary>
	public static ObjectivesHandler instance;
	public Mission[] AllMissions;
	private int CurrentMission;
	private int CurrentObjective;

	/// <summary>
	/// Remaining count for the current objective; Num shows the objects count minus this, so 5
	/// objects with 2 left shows 3.
	/// </summary>
	private int enemies;

	public Text Num;
	public Text TotalNum;

	void Awake()
	{
		instance = this;
	}


	void Start () 
	{
	
	}

	/// <summary>
	/// index must be a valid position in AllMissions.
	/// </summary>
	public string GetStatment(int index)
	{
		return AllMissions [index].Statment;
	}

	public void InitMission(int index)
	{
		// Out-of-range indices are ignored and the previous mission stays current. For a mission
		// with no objectives, InitObjective(0) returns at its own range check.
		if (index >= AllMissions.Length)
			return;
		if (index < 0)
			return;
		CurrentMission = index;
		if (AllMissions [CurrentMission].Objectives.Length >= 0) {
			InitObjective (0);

		}
	}

	public void InitObjective(int index)
	{
		if (index >= AllMissions [CurrentMission].Objectives.Length)
			return;
		if (index < 0)
			return;

		CurrentObjective = index;
		// Null entries are skipped for activation but still counted in enemies below.
		for (int i = 0; i < AllMissions [CurrentMission].Objectives [index].AssociatedObjects.Length; i++) {
			if (AllMissions [CurrentMission].Objectives [index].AssociatedObjects [i].AssociatedObject) {
				AllMissions [CurrentMission].Objectives [index].AssociatedObjects [i].AssociatedObject.SetActive (true);
			}
		}
		// Both objective types set the counter the same way, so Num starts at 0 and TotalNum shows
		// the object count.
		if (AllMissions [CurrentMission].Objectives [index].ObjectiveType == ObjectiveTypes.Kill) {

			enemies = AllMissions [CurrentMission].Objectives [index].AssociatedObjects.Length;
			if (Num) {
				Num.text = (AllMissions [CurrentMission].Objectives [index].AssociatedObjects.Length - enemies).ToString ();
			}
			if (TotalNum) {
				TotalNum.text = (AllMissions [CurrentMission].Objectives [index].AssociatedObjects.Length).ToString ();
			}

		}
		if (AllMissions [CurrentMission].Objectives [index].ObjectiveType == ObjectiveTypes.Destroy) {

			enemies = AllMissions [CurrentMission].Objectives [index].AssociatedObjects.Length;
			if (Num) {
				Num.text = (AllMissions [CurrentMission].Objectives [index].AssociatedObjects.Length - enemies).ToString ();
			}
			if (TotalNum) {
				TotalNum.text = (AllMissions [CurrentMission].Objectives [index].AssociatedObjects.Length).ToString ();
			}

		}
	}

	public void ClearObjective(int index)
	{
		if (index >= AllMissions [CurrentMission].Objectives.Length)
			return;
		if (index < 0)
			return;
		for (int i = 0; i < AllMissions [CurrentMission].Objectives [index].AssociatedObjects.Length; i++) {
			// Only the given objective of the current mission is affected.
			if (AllMissions [CurrentMission].Objectives [index].AssociatedObjects [i].AssociatedObject && AllMissions [CurrentMission].Objectives [index].AssociatedObjects [i].DeActivateAfterCompletion) {
				AllMissions [CurrentMission].Objectives [index].AssociatedObjects [i].AssociatedObject.SetActive (false);
			}
		}
	}

	public void Progressed()
	{
		// On the last objective (for example 3 objectives with current index 2, so 3 <= 3) the
		// objective is not cleared and success follows after 3 seconds. Otherwise the old objects
		// are cleared before the next objective activates its own.
		if (AllMissions [CurrentMission].Objectives.Length <= CurrentObjective+1)
		{
			GameManager.instance.OnSucessAfter (3f);
		} else
		{
			ClearObjective (CurrentObjective);
			InitObjective (CurrentObjective+1);
		}
		// After advancing, CurrentObjective and enemies already describe the new objective, so Num
		// shows 0.
		if (Num) {
			Num.text = (AllMissions [CurrentMission].Objectives [CurrentObjective].AssociatedObjects.Length - enemies).ToString ();
		}
	}
	/// <summary>
	/// Same as Progressed but with a caller-chosen delay before success; Destroyed passes 1 second.
	/// </summary>
	public void Progressed(float t)
	{
		if (AllMissions [CurrentMission].Objectives.Length <= CurrentObjective+1)
		{
			GameManager.instance.OnSucessAfter (t);
		} else
		{
			ClearObjective (CurrentObjective);
			InitObjective (CurrentObjective+1);
		}
		if (Num) {
			Num.text = (AllMissions [CurrentMission].Objectives [CurrentObjective].AssociatedObjects.Length - enemies).ToString ();
		}
	}

	public void EnemyKilled()
	{
		// The enemies > 0 guard stops extra calls after zero from going negative or calling
		// Progressed again. Calls that don't match the current objective type are ignored.
		if (AllMissions [CurrentMission].Objectives [CurrentObjective].ObjectiveType == ObjectiveTypes.Kill && enemies > 0) {
			enemies--;
			if (enemies <= 0) {
				Progressed ();
			}
			// Runs after Progressed, so when the objective has advanced it reads the new
			// objective's values.
			if (Num) {
				Num.text = (AllMissions [CurrentMission].Objectives [CurrentObjective].AssociatedObjects.Length - enemies).ToString ();
			}
		}
	}


	public void Destroyed()
	{
		if (AllMissions [CurrentMission].Objectives [CurrentObjective].ObjectiveType == ObjectiveTypes.Destroy && enemies > 0) {
			enemies--;
			if (enemies <= 0) {
				Progressed (1f);
			}
			if (Num) {
				Num.text = (AllMissions [CurrentMission].Objectives [CurrentObjective].AssociatedObjects.Length - enemies).ToString ();
			}
		}

	}
}
