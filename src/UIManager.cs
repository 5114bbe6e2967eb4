/*
 * Drives the in-game HUD through a chain of tasks. Start calls UIGameTotalTask, which advances
 * counterOfTaskDone, shows the next bay direction and has LevelManager.currlevel assign that task.
 * TaskTimerShow starts a countdown that Update runs each frame. When the countdown ends, Update
 * releases the player and calls UIGameTotalTask again, until the counter reaches TotalNoTask and
 * the delivery goal is shown. GameOver, LevelComplete and GamePause stop play by setting
 * Time.timeScale to 0, which Start sets back to 1.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class UIManager : MonoBehaviour {

	public GameObject gameOver;
	public GameObject levelComplete;
	public GameObject pause;
	//tasktime UI
	public GameObject controlSettings;
	public GameObject taskTimerPanel;
	public Text gameTotalTask_txt;
	public Text eachTaskTimer_txt;
	LevelManager levelManager;
	[HideInInspector]
	public bool istasktimerStart;
	/// <summary>
	/// Seconds left in the current task countdown; it can go below zero on the frame that ends it.
	/// </summary>
	float localtasktimer ;
	/// <summary>
	/// Both lists are indexed by counterOfTaskDone, so entry i of each describes the same task.
	/// </summary>
	string[] TaskDescriptionList={"Hi,\n Car Painting Start","Hi,\n Car Washing Start","Hi,\n Car Suspension Start","Hi,\n Car Oil Changing Start","Hi,\n Car Engine Repair Start"};
	string[] TaskBayDirectionList={"Proceed to the Paint Booth","Proceed to the Wash and Vacuum Bay","Proceed to the Scissor Lift for Suspension Repair","Proceed to the Oil Change Bay","Proceed to the Engine Tuning Bay"};
	/// <summary>
	/// Starts at -1 so that the first UIGameTotalTask call selects index 0 of TaskDescriptionList and
	/// TaskBayDirectionList.
	/// </summary>
	int counterOfTaskDone=-1;
	SoundController soundController;
	public GameObject VehicleControlsPanel;
	public GameObject VehicleControls;
	public GameObject CharacterControls;
	public TweenPosition taskDesPanel;
	public Text msgTaskDoing;
	public GameObject crashedImg;
	VehicleCamera vehicleCamera;
	public static bool isPlayerDieOnce=false;

	PlayerController  playerController;
	bool isGameOver;
	public static bool isStarCollect;
	public static int RingCrossingCounter;

	public GameObject crashPopUp;

	public GameObject mainCam;

	public GameObject storeUI;
	public GameObject vehiclesBtn;
	GameObject genPopUpObj;



	void OnEnable()
	{
		if(IntegrationManager.Instance!=null)
		{
			IntegrationManager.Instance.LogScreen("Ingame Screen");
		}
	}

	void Awake()
	{
		// Found in Awake so levelManager is already set when Start calls UIGameTotalTask.
		levelManager = FindObjectOfType<LevelManager> ();
		vehicleCamera = FindObjectOfType<VehicleCamera> ();
	}
	// Use this for initialization
	void Start () {
		UIGameTotalTask ();
		soundController = FindObjectOfType<SoundController> ();
		if (soundController != null) {
			
			soundController.IngameMusicPlay ();
		}

		playerController = FindObjectOfType<PlayerController> ();

		// Only a 0 in the pref clears the flag. GameOver writes 1 and the main menu writes 0, so a
		// death stays recorded until the menu is visited.
		if(PlayerPrefs.GetInt("isPlayerDieOnce")==0){
			isPlayerDieOnce=false;
		}
		isStarCollect=false;
		RingCrossingCounter = 0;
		UIController.LevelStar = 1;
		ControlsSettingsPopUp ();
		// Time.timeScale persists across scene loads, so the 0 left by GameOver, LevelComplete or
		// GamePause has to be undone here.
		Time.timeScale=1;
	}



	void ControlsSettingsPopUp()
	{
		// The pref defaults to 0, so the control settings pop-up appears only on the first run and
		// then the pref is set to 1.
		if(PlayerPrefs.GetInt( "ControlsPopUpOnceShow",0)==0)
		{
			GameObject PopUpObj = (GameObject)Instantiate (controlSettings);
			PopUpObj.transform.SetParent(this.transform, false);
			PlayerPrefs.SetInt( "ControlsPopUpOnceShow",1);
		
		}
	
	}
	
	// Update is called once per frame
	void Update () {
		if (istasktimerStart) {
			// The countdown is formatted as hours, minutes and seconds. For example, 7.4 seconds
			// left shows as "00h:00m:07s". The task panel and the hidden vehicle controls are
			// reapplied every frame while the timer runs.
			localtasktimer -=Time.deltaTime;
			TimeSpan t = TimeSpan.FromSeconds(localtasktimer);
			eachTaskTimer_txt.text=string.Format("{0:D2}h:{1:D2}m:{2:D2}s", 
			                                        t.Hours, 
			                                        t.Minutes, 
			                                        t.Seconds);
			eachTaskTimer_txt.color=Color.green;
			PopUpShow_TaskDesciptionPanel (1,TaskDescriptionList[counterOfTaskDone]);
			VehicleControlsPanel.SetActive(false);
			// On the frame the time runs out, the player's Rigidbody becomes non-kinematic and the
			// player is unparented. The timer stops before UIGameTotalTask advances to the next
			// task.
			if (localtasktimer<=0) {
				FindObjectOfType<PlayerController> ().GetComponent<Rigidbody>().isKinematic=false;
				if(FindObjectOfType<PlayerController> ()!=null)
				{FindObjectOfType<PlayerController> ().transform.parent=null;}
				istasktimerStart=false;
				taskTimerPanel.SetActive(false);
				UIGameTotalTask ();
				PopUpShow_TaskDesciptionPanel(2,"Task Completed!");
				VehicleControlsPanel.SetActive(true);
				if (soundController != null) {
					
					soundController.GreetingSound ();
				}

			
			}

				}

	}


	public void PopUpShow_TaskDesciptionPanel(int val,string des)
	{
		// A val of 1 slides the panel forward; any other value plays it in reverse. The text is
		// set in both cases.
		if(val==1)
		{
			taskDesPanel.enabled=true;
			taskDesPanel.PlayForward();
			msgTaskDoing.text=des;
		}
		else
		{
			taskDesPanel.enabled=true;
			taskDesPanel.PlayReverse();
			msgTaskDoing.text=des;
		}
		
		
	}
	public void TaskTimerShow()
	{
		istasktimerStart=true;
		// A new duration is drawn only after the previous one has run out, so a repeated call
		// mid-countdown keeps the remaining time. The integer overload of Random.Range excludes
		// the maximum, so the duration is 5 to 9 seconds.
		if(localtasktimer<=0)
		{localtasktimer=UnityEngine.Random.Range(5,10);}
		print ("CounterOfTaskDone "+counterOfTaskDone);
				taskTimerPanel.SetActive(true);
	}
	public void SkipToContinueClick()
	{
		// Skipping needs more than 10 cash, so a balance of exactly 10 is refused. Setting the
		// timer to 0 lets the next Update finish the task.
		if(istasktimerStart && Constants.GetTotalCash ()>10 )
		{
			localtasktimer=0;
		Constants.ConsumeTotalCash (10);
		}else{

			print("popup show not enough cash");
		}

	}
	public void UIGameTotalTask()
	{
		// The counter is incremented before use, so the first call from Start reads index 0. For
		// example, with TotalNoTask 3, calls reach 0, 1 and 2 with a task assigned each time; at 3
		// the tasks are disabled and the direction text is immediately replaced by the delivery
		// message.
		counterOfTaskDone = counterOfTaskDone + 1;
		CurrentTaskMsg (TaskBayDirectionList [counterOfTaskDone]);
		if(counterOfTaskDone==levelManager.currlevel.TotalNoTask)
		{
			levelManager.currlevel.DisableAllTask ();
			levelManager.currlevel.FinalDestinationPanel.SetActive (true);
			CurrentTaskMsg ("Deliver Car To The Customer");
		}
		else
		{levelManager.currlevel.AssignNextTask();}
	
		
	
	}
	void CurrentTaskMsg(string val)
	{
		
		print("index = "+counterOfTaskDone);
		gameTotalTask_txt.text=val;
		gameTotalTask_txt.color=Color.white;
		
	}

	public void VideoPopUpDelay()
	{
		Invoke ("WatchVideoPopUpShow", 4.0f);

	}


	public void WatchVideoPopUpShow()
	{
			crashPopUp.SetActive(true);
			vehiclesBtn.SetActive(false);
	}



	public void DelayPopUpShow(string val,float timeVal)
	{
		
		
		// Calls the method on this component named val after timeVal seconds; for example,
		// ("GameOver", 2f) runs GameOver two seconds later.
		Invoke (val,timeVal);
		print("GameOver");
		
	}

	void InstantiatePopUp (GameObject obj) {
		
		GameObject PopUpObj = (GameObject)Instantiate (obj);

		PopUpObj.transform.SetParent(this.gameObject.transform, false);
	}

	public void GameOver (){
		// Only the first call goes on, so the sound, camera switch and pref write happen once per
		// level.
		if(!isGameOver){
			isGameOver=true;
		}else{
			return;
		}

		Time.timeScale = 0;
		gameOver.SetActive (true);
		if (soundController != null) {
			
			soundController.GameOverSound ();
		}
		vehicleCamera.CameraSwitch ();
		PlayerPrefs.SetInt("isPlayerDieOnce",1);
		isPlayerDieOnce=true;

	}

	public void LevelComplete () {
		Time.timeScale = 0;
		mainCam.SetActive (true);
		levelComplete.SetActive (true);
		if (soundController != null) {
			
			soundController.LevelCompleteSound ();
		}
	}

	public void GamePause () {

		MainCamStatus (false);
		Time.timeScale = 0;
		pause.SetActive (true);
		if(IntegrationManager.Instance!=null)
		{
			IntegrationManager.Instance.ShowStaticAd("Heyzapp");
		}
		// Mutes and pauses all audio globally; whatever resumes play has to restore
		// AudioListener.volume and AudioListener.pause.
		AudioListener.volume=0;
		AudioListener.pause=true;

	}

	public void MainCamStatus (bool val) {
		mainCam.SetActive (val);
	}
}
