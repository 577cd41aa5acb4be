using UnityEngine;

/// <summary>
/// Gives scripts the player's camera; manager is set in Awake so it is ready for their Start.
/// </summary>
public class AIContoller : MonoBehaviour {
	public static AIContoller manager;
	public CameraFollow playerCamera;

	void Awake () {
		manager = this;
	}
}
