using UnityEngine;

/// <summary>
/// One level: its tasks, shown one at a time, the final destination, the cut-scene panel and where
/// the fire fighter starts.
/// </summary>
public class Level : MonoBehaviour {

	public int FireManType;
	public int TotalNoTask;
	public GameObject[] TaskList;
	public GameObject FinalDestinationPanel;
	public GameObject animationPanel;
	public Transform characterPos_Point;
	int currentTask = -1;

	public void AssignNextTask () {
		DisableAllTask ();
		currentTask++;
		TaskList[currentTask].SetActive (true);
	}

	public void DisableAllTask () {
		for (int i = 0; i < TaskList.Length; i++) {
			TaskList[i].SetActive (false);
		}
	}
}
