using UnityEngine;

/// <summary>
/// Moves the camera smoothly to a point behind and above its target.
/// </summary>
public class SmoothFollow_SB : MonoBehaviour {

	public Transform target;
	public float distance = 4f;
	public float height = 2f;
	public float damping = 3f;

	void Update () {
		transform.position = Vector3.Lerp (transform.position, target.position + new Vector3 (0, height, -distance), damping * Time.deltaTime);
	}
}
