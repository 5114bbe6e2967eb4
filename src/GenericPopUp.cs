/*
 * Reusable popup whose texts are set through InitPopUp. What its main button does depends on
 * whether backBtn is visible: when it is, the button starts a rewarded video to continue a crashed
 * level; when it is not, the popup just closes and reopens the cars panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GenericPopUp : MonoBehaviour
{
    public Text title;
    public Text msg;
    public Text btnText;
    public GameObject backBtn;
    UIManager uiManager;
    VehicleCamera vehicleCamera;
    private VehicleSelection vehicleSelection;
    private SoundController soundController;

    // Use this for initialization
    void Start()
    {
        uiManager = GameObject.FindObjectOfType<UIManager>();
        vehicleSelection = GameObject.FindObjectOfType<VehicleSelection>();
        soundController = GameObject.FindObjectOfType<SoundController>();

    }

    public void InitPopUp(string setTitle, string setMsg, string setBtnText)
    {
        title.text = setTitle;
        msg.text = setMsg;
        btnText.text = setBtnText;
    }

    public void ButtonCLicked()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
        // When backBtn is shown but no Heyzap ad is loaded, neither branch runs and the popup
        // stays open.
        if (backBtn.activeInHierarchy && Heyzap.HZIncentivizedAd.isAvailable())
        {
            IntegrationManager.Instance.ShowRewardedVideoAds("Heyzapp");
            IntegrationManager.Instance.rewardHeyzapType = "LevelContinue";
            uiManager = GameObject.FindObjectOfType<UIManager>();
            vehicleCamera = GameObject.FindObjectOfType<VehicleCamera>();
            uiManager.crashedImg.SetActive(false);
            vehicleCamera.isEndingPoint = false;
            // Destroy is deferred to the end of the frame, so the lines after it still run.
            Destroy(this.gameObject);
            Time.timeScale = 1;
        }
        else if (!backBtn.activeInHierarchy)
        {
            Destroy(this.gameObject);
            Time.timeScale = 1;
            if (vehicleSelection != null)
            {
                vehicleSelection.carsPanel.SetActive(true);
            }
        }
    }

    public void BackButtonCLicked()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
        uiManager = GameObject.FindObjectOfType<UIManager>();
        if (uiManager != null)
        {
            // Requests the game-over popup with no delay before this popup is removed.
            uiManager.DelayPopUpShow("GameOver", 0f);
            print("game over ");
        }
        Destroy(this.gameObject);
        Time.timeScale = 1;
    }

}
