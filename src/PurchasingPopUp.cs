using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Confirms buying the shown vehicle (PurchasingType true) or colour (false), or says that cash is
/// short.
/// </summary>
public class PurchasingPopUp : MonoBehaviour {

	[HideInInspector]
	public bool isPurchase;
	[HideInInspector]
	public bool PurchasingType;
	public Text msg;

	void OnEnable () {
		if (isPurchase) {
			msg.text = "Do You Want To Buy It?";
		} else {
			msg.text = "Not Enough Cash!";
		}
	}

	public void YesBtnClicked () {
		if (isPurchase) {
			VehicleSelection vehicleSelection = FindObjectOfType<VehicleSelection> ();
			if (PurchasingType) {
				vehicleSelection.PurchaseActiveVehicle ();
			} else {
				vehicleSelection.PurchaseActiveColor ();
			}
		}
		this.gameObject.SetActive (false);
	}
}
