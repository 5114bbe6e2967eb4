using UnityEngine;

/// <summary>
/// Level buttons of the selected mission mode, with the unlocked level count and each level's best
/// stars kept per mode in PlayerPrefs.
/// </summary>
public class LevelSelection : MonoBehaviour {

	public GameObject[] levelLocks;
	public GameObject vehicleSelectionScreen;

	static int GetTotalUnlockLevels () {
		// Level 1 is always open.
		return PlayerPrefs.GetInt ("UnlockLevels" + UIController.SelectedMissionMode, 1);
	}

	/// <summary>
	/// Opens the level after the selected one; never lowers what is already unlocked.
	/// </summary>
	public static void SetTotalUnlockLevels () {
		if (GetTotalUnlockLevels () < UIController.SelectedLevel + 1) {
			PlayerPrefs.SetInt ("UnlockLevels" + UIController.SelectedMissionMode, UIController.SelectedLevel + 1);
		}
	}

	public static int GetTotalStarsInEachLevel (int level) {
		return PlayerPrefs.GetInt ("Stars" + UIController.SelectedMissionMode + "_" + level, 0);
	}

	public static void SetTotalStarsInEachLevel (int stars) {
		PlayerPrefs.SetInt ("Stars" + UIController.SelectedMissionMode + "_" + UIController.SelectedLevel, stars);
	}

	public void CheckToUpdateLevelsUnlock () {
		for (int i = 0; i < levelLocks.Length; i++) {
			levelLocks[i].SetActive (i + 1 > GetTotalUnlockLevels ());
		}
	}

	/// <summary>
	/// An unlocked level is selected and the vehicle screen opens; a locked one does nothing.
	/// </summary>
	public void LevelBtnClicked (int level) {
		if (level > GetTotalUnlockLevels ()) {
			return;
		}
		UIController.SelectedLevel = level;
		vehicleSelectionScreen.SetActive (true);
	}
}
