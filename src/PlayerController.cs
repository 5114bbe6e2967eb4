using UnityEngine;

/// <summary>
/// The car's triggers: a task bay starts the task timer, a star and rings count for the bonus, an
/// obstacle is a crash.
/// </summary>
public class PlayerController : MonoBehaviour {

	void OnTriggerEnter (Collider coll) {
		UIManager uiManager = FindObjectOfType<UIManager> ();
		if (coll.gameObject.tag.Equals ("Task")) {
			// Held in the bay until UIManager's timer runs out and lets it go.
			GetComponent<Rigidbody> ().isKinematic = true;
			transform.SetParent (coll.transform, true);
			uiManager.TaskTimerShow ();
		}
		if (coll.gameObject.tag.Equals ("Star")) {
			UIManager.isStarCollect = true;
			coll.gameObject.SetActive (false);
		}
		if (coll.gameObject.tag.Equals ("Ring")) {
			UIManager.RingCrossingCounter++;
		}
		if (coll.gameObject.tag.Equals ("Obstacle")) {
			GetComponent<Rigidbody> ().isKinematic = true;
			FindObjectOfType<VehicleCamera> ().isEndingPoint = true;
			uiManager.crashedImg.SetActive (true);
			uiManager.VideoPopUpDelay ();
		}
	}
}
