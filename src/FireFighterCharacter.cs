/*
 * On-foot character for a level. Start shows the model chosen by the current level, Update maps
 * the joystick's vertical axis onto animator run flags, and trigger callbacks drive two timed
 * zones. A shared timer and isTriggerOnce fix their order. About two seconds inside a RingTask
 * zone plays the level's animation panel and clears isTriggerOnce. Only after that can two seconds
 * in the FinalDestination zone fade the screen, show level completion and set the flag back.
 * Leaving either zone resets the timer.
 */
using UnityEngine;

public class FireFighterCharacter : MonoBehaviour {

	public ETCJoystick myJoystick;
    public GameObject[] ListToHidePlaySceneAnim;
	private UIManager ui_manager;
    private VehicleCamera vehicleCamera;
    private LevelManager levelManager;
	public Animator fireFighterAnimator;
    public GameObject[] modelObjectsList; 

    private float timer=0.0f;
    bool isTriggerOnce = true;

	// Use this for initialization
	void Start () {
        ui_manager = GameObject.FindObjectOfType<UIManager>();
        levelManager = GameObject.FindObjectOfType<LevelManager>();

        isTriggerOnce = true;
        timer = 0f;

        FireManTypeModelsEnable();
	}

    void FireManTypeModelsEnable()
    {
        for (int i = 0; i < modelObjectsList.Length; i++)
        {
            modelObjectsList[i].SetActive(false);
        }
        // Relies on LevelManager having set currlevel in its Awake, which runs before this Start;
        // FireManType must be a valid index into modelObjectsList.
        modelObjectsList[levelManager.currlevel.FireManType].SetActive(true);
    }
	
	// Update is called once per frame
	void Update () {
		
		if(myJoystick.axisY.axisValue>0){
			if(!fireFighterAnimator.GetBool("canRunForward")){
				fireFighterAnimator.SetBool("canRunForward",true);
			}
		}else if(myJoystick.axisY.axisValue <0){
			if(!fireFighterAnimator.GetBool("canRunBackward")){
				fireFighterAnimator.SetBool("canRunBackward",true);
			}
		}else{
			// A run flag is cleared only when the axis is exactly zero, so a flag set earlier
			// stays on until the stick returns to centre.
			fireFighterAnimator.SetBool("canRunBackward",false);
			fireFighterAnimator.SetBool("canRunForward",false);
		}	
	}

    public void EnableFinalDestination()
    {
        levelManager.currlevel.FinalDestinationPanel.SetActive(true);
    }

    void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.tag.Equals("FinalDestination"))
        {
            ui_manager.DelayPopUpShow("LevelComplete", 6.0f);
			ui_manager.VehicleControls.SetActive(false);
            ui_manager.CharacterControls.SetActive(true);
            // The zone's first child stays hidden while the character is inside and is shown again
            // in OnTriggerExit.
            coll.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
        if (coll.gameObject.tag.Equals("RingTask"))
        {
            coll.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
        
    }

    void OnTriggerStay(Collider coll)
    {
        if (coll.gameObject.tag.Equals("RingTask"))
        {
            timer += Time.deltaTime;
            // isTriggerOnce makes this branch fire once; clearing it is also what lets the
            // FinalDestination branch below run.
            if (timer > 2.0f && isTriggerOnce)
            {
                isTriggerOnce = false;
                print("animation play");
                HideObjects();
                levelManager.currlevel.TaskList[1].SetActive(false);
                levelManager.currlevel.animationPanel.SetActive(true);
                timer = 0.0f;
            }
            print("animation play");
        }

        if (coll.gameObject.tag.Equals("FinalDestination"))
        {
            timer += Time.deltaTime;
            if (timer > 2.0f && !isTriggerOnce)
            {
                Invoke("FadeIn",0f);
                // Destroying the zone stops further stay callbacks from it, so the fade runs once.
                Destroy(coll.gameObject);
                isTriggerOnce=true;
            }
        }
    }

    void OnTriggerExit(Collider coll)
    {
        if (coll.gameObject.tag.Equals("RingTask"))
        {
            timer = 0.0f;
            coll.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }
        if (coll.gameObject.tag.Equals("FinalDestination"))
        {
            coll.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            timer = 0.0f;
        }
    }

    void FadeIn()
    {
        ScreenFaderSB.SF_Instance.IsFadeIn = true;
        ScreenFaderSB.SF_Instance.FadeIn();
        // The level-complete popup comes when the screen fades back out, two seconds after the
        // fade-in starts.
        Invoke("FadeOut", 2f);
    }

    void FadeOut()
    {
        ScreenFaderSB.SF_Instance.IsFadeOut = true;
        ScreenFaderSB.SF_Instance.FadeOut();
        ui_manager.DelayPopUpShow("LevelComplete", 0f);
        ui_manager.CharacterControls.SetActive(false);
    }

    void HideObjects()
    {
        for (int i = 0; i < ListToHidePlaySceneAnim.Length; i++)
        {
            ListToHidePlaySceneAnim[i].SetActive(false);
        }
    }
}
