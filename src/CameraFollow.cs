using UnityEngine;

/// <summary>
/// Keeps the camera at its starting distance from target, looking at target.position + targetOffset.
/// </summary>
public class CameraFollow : MonoBehaviour {
	public Transform target;
	public Vector3 targetOffset = new Vector3 (0, 2.6f, 0);
	Vector3 distance;

	void Start () {
		distance = transform.position - target.position;
	}

	void LateUpdate () {
		transform.position = target.position + distance;
		transform.rotation = Quaternion.LookRotation (target.position + targetOffset - transform.position);
	}
}
