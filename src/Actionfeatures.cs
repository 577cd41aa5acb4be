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
