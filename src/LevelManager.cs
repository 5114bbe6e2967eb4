/*
 * Builds the gameplay scene in Awake from saved choices. It activates and places the selected
 * vehicle, tints its body, enables the level object for the current mission and level, and sets
 * the sky and light for the mission mode. Other scripts later read currlevel, which is set here.
 * The two Switch methods hand control from the vehicle or a cutscene to the on-foot character by
 * swapping camera scripts.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public GameObject[] CarsList;
    public MeshRenderer[] CarsBodyList;
    public Color[] CarColorList;
    public GameObject[] LevelList;
    public Level currlevel;
    int CarIndex;
    [HideInInspector]
    public Color carColorGen;
    public Material[] skyList;
    public Color[] lightColorList;
    public Skybox mainCamSkybox;
    public Light directionalLight;
    public Transform[] CarInitPos;
    public GameObject FireFighterModel_Obj;
    public GameObject mainCamera;
    UIManager ui_Manager;


    void Awake()
    {
        // Order matters: CarEnable sets CarIndex, which CarColorChange uses to pick the body
        // renderer.
        CarEnable();
        CarColorChange();
        CheckLevelToEnable();
        ChangeSkyBox();
    }

    // Use this for initialization
    void Start()
    {
        ui_Manager = GameObject.FindObjectOfType<UIManager>();
    }

    void ChangeSkyBox()
    {
        int gameMode = UIController.SelectedMissionMode;
        switch (gameMode)
        {
            case 1:
                // Each mode from 1 to 3 indexes skyList and lightColorList at mode - 1; any other
                // mode leaves the sky and light unchanged.
                mainCamSkybox.material = skyList[gameMode - 1];
                directionalLight.color = lightColorList[gameMode - 1];
                break;
            case 2:
                mainCamSkybox.material = skyList[gameMode - 1];
                directionalLight.color = lightColorList[gameMode - 1];
                break;
            case 3:
                mainCamSkybox.material = skyList[gameMode - 1];
                directionalLight.color = lightColorList[gameMode - 1];
                break;
        }
    }

    void CarEnable()
    {
        CarIndex = PlayerPrefs.GetInt("SelectedVehicle", 0);
        CarsList[CarIndex].SetActive(true);
        // Vehicle index 1 always starts at CarInitPos[1]; every other vehicle starts at the spawn
        // point for the mission mode, e.g. mode 3 uses CarInitPos[2].
        if (CarIndex != 1)
        {
            CarsList[CarIndex].transform.position = CarInitPos[UIController.SelectedMissionMode - 1].transform.position;
            CarsList[CarIndex].transform.rotation = CarInitPos[UIController.SelectedMissionMode - 1].transform.rotation;
        }
        else
        {
            CarsList[CarIndex].transform.position = CarInitPos[1].transform.position;
            CarsList[CarIndex].transform.rotation = CarInitPos[1].transform.rotation;
        }

	}

    public void SwitchVehicleToPlayer()
    {
		CarIndex = PlayerPrefs.GetInt("SelectedVehicle", 0);
        // Freezing all constraints parks the vehicle in place while the character takes over.
        CarsList[CarIndex].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        mainCamera.GetComponent<SmoothFollow_SB>().enabled = true;
        mainCamera.GetComponent<VehicleCamera>().enabled = false;
        FireFighterModel_Obj.SetActive(true);
        FireFighterModel_Obj.transform.position = currlevel.characterPos_Point.position;
    }

    public void SwitchToPlayer()
    {
        mainCamera.SetActive(true);
        mainCamera.GetComponent<SmoothFollow_SB>().enabled = true;
        mainCamera.GetComponent<VehicleCamera>().enabled = false;
        FireFighterModel_Obj.SetActive(true);
        ui_Manager.CharacterControls.SetActive(true);
    }

	public void CarColorChange(){

		int selectedCar=PlayerPrefs.GetInt("SelectedVehicleColor",0);
		Color SelectedColor =CarColorList[selectedCar];
		carColorGen =	SelectedColor;
		// sharedMaterial is the asset shared by every renderer that uses it, so all of those
		// renderers take the new colour.
		CarsBodyList[CarIndex].sharedMaterial.color=SelectedColor;
	}


    void CheckLevelToEnable()
    {
        // Levels are laid out ten per mission mode: mode 2, level 3 gives 13, which activates
        // LevelList[12].
        int CurrentLevel = 0;
        if (UIController.SelectedMissionMode == 1)
        {
            CurrentLevel = UIController.SelectedLevel;
        }
        else if (UIController.SelectedMissionMode == 2)
        {
            CurrentLevel = 10 + UIController.SelectedLevel;
        }
        else if (UIController.SelectedMissionMode == 3)
        {
            CurrentLevel = 20 + UIController.SelectedLevel;
        }

        LevelList[CurrentLevel - 1].SetActive(true);
        currlevel = LevelList[CurrentLevel - 1].GetComponent<Level>();
    }

}
