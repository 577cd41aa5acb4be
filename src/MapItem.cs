using UnityEngine;

public class MapItem : MonoBehaviour {

	[Header("Presentation")]
	public GameObject MapIcon;
	public Transform AssocTrans;

	private GameObject InstIcon;

	private Transform MapPlane;
	public bool UpdatePosition = true;
	public bool UpdateRotation = true;

	private float mapPlanePos;


	[Header("Target Info")]
	public bool UseThisTransform = true; //Useful if you want this to track your player (just put on player prefab)


	// Use this for initialization
	void Start () {
		if (UseThisTransform)
		{
			AssocTrans = transform;
		}
		// One icon is spawned per tracked object at start. Update then moves it to follow the
		// target.
		InstIcon = Instantiate(MapIcon, Vector3.zero, Quaternion.identity);
		// A GameUI with a map plane must exist in the scene. Its height is cached here, so later
		// moves of the plane are not followed.
		MapPlane = FindObjectOfType<GameUI>().mapUI.mapPlane;
		mapPlanePos = MapPlane.position.y;



	
	}
	
	// Update is called once per frame
	void Update () {
		if (UpdateRotation)
		{
			// The 90° tilt lays the icon flat on the map, and only the target's yaw is kept.
			InstIcon.transform.rotation = Quaternion.Euler(90f,AssocTrans.eulerAngles.y,0f);

		}
		if (UpdatePosition)
		{

			// Placed 5 units above the map plane's height, at the target's x and z.
			InstIcon.transform.position = new Vector3(AssocTrans.position.x,mapPlanePos + 5f,AssocTrans.position.z);
		}
	}
}
