using UnityEngine;
using System;

using Random = UnityEngine.Random;

public class Actionfeatures : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

/// <summary>
/// Serializable so action entries can be set up in the Inspector.
/// </summary>
[Serializable]
public class Action_
{
	public string ButtonName;
	public string AnimationName;
	public int layer;
	public float NormalizeTime;
	public string CoroutineName;
}
