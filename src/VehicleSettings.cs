/*
 * Applies the chosen vehicle control scheme. It stores "tilt" or "buttons" through Constants,
 * tells any VehicleCamera to reposition its buttons, then hides this panel.
 */
using UnityEngine;

public class VehicleSettings : MonoBehaviour {
	
	SoundController soundController;
	VehicleCamera vehicleCamera;

	void Start () {
		soundController = FindObjectOfType<SoundController> ();
		vehicleCamera = FindObjectOfType<VehicleCamera> ();
	}
	
	public void ControlSelection (string val) {

		if (soundController != null) {

			soundController.ButtonSoundPlay ();

		}

		// Any value other than "tilt" selects buttons.
		if (val == "tilt") {

			Constants.SetVehicleControl ("tilt");

		}

		

		else {

			Constants.SetVehicleControl ("buttons");
		}
		
		// Looked up again at click time; when no VehicleCamera exists, only the stored setting
		// changes.
		vehicleCamera = FindObjectOfType<VehicleCamera> ();

		if (vehicleCamera != null) {
			
			vehicleCamera.SetButtonsPosition ();
			
		}
		
		this.gameObject.SetActive (false);
		
	}
	

}
