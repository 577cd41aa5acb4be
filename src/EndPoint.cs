/*
 * Names the rope end whose Rigidbody Swing joins the player to.
 */
using UnityEngine;

public class EndPoint : MonoBehaviour {
    public Transform endPoint;
}
