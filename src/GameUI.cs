using UnityEngine;

/// <summary>
/// The in-game UI's parts; MapItem places its icons above mapUI.mapPlane.
/// </summary>
public class GameUI : MonoBehaviour {
	public MapUI mapUI;
}

[System.Serializable]
public class MapUI
{
	public Transform mapPlane;
}
