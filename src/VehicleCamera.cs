using UnityEngine;

/// <summary>
/// Follows the car from its near or far view until the level's ending point, and shows the
/// on-screen steering buttons for the "buttons" control.
/// </summary>
public class VehicleCamera : MonoBehaviour {

	public float distance = 6f;
	public float height = 2.5f;
	public GameObject steeringButtons;
	[HideInInspector]
	public bool isEndingPoint;
	// 0 is the near view, 1 the far view at twice the distance.
	int view;
	Transform target;

	void Start () {
		target = FindObjectOfType<PlayerController> ().transform;
		SetButtonsPosition ();
	}

	void Update () {
		if (!isEndingPoint) {
			transform.position = target.position + new Vector3 (0, height, -distance) * (view + 1);
		}
	}

	public void CameraSwitch () {
		view = (view + 1) % 2;
	}

	public void SetButtonsPosition () {
		steeringButtons.SetActive (Constants.GetVehicleControl () == "buttons");
	}
}
