using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Billboards the health bar towards Target, defaulting to the main camera.
/// </summary>
public class CharacterHealthBarUI : MonoBehaviour {
    public Transform Target;
    public Image Bar;
	// Use this for initialization
	void Start () {
        if (Target == null)
        {
            Target = Camera.main.transform;
        }
	}
	
	// Update is called once per frame
	void Update () {
        transform.LookAt(Target);
	}
}
