/*
 * Base pause-style menu whose buttons play a click sound, restore normal time and global audio,
 * and then either reload the current scene, load the main menu, or hide the panel to resume play.
 * Subclasses reuse these handlers for other end-of-level screens.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BaseUI : MonoBehaviour {

	private SoundController soundController;
	private UIManager uiManager;
	
    void OnEnable()
    {
		if(IntegrationManager.Instance != null)
		{
			IntegrationManager.Instance.LogScreen("Pause Screen : Mission Mode : "+UIController.SelectedMissionMode+"Selected Level : "+UIController.SelectedLevel);
		}
    }

	// Use this for initialization
	void Start () {
		// Either lookup can return null when no such object is in the scene, which is why the
		// button handlers test soundController before use.
		soundController = GameObject.FindObjectOfType<SoundController>();
		uiManager=GameObject.FindObjectOfType<UIManager>();
	}
	
    public void Replay()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
		// Time.timeScale and the AudioListener settings are global and survive a scene load, so
		// they are reset here; otherwise the reloaded scene would keep the paused values.
		Time.timeScale = 1;
		// Reloads the scene that is open now, by its build index.
		Application.LoadLevel(Application.loadedLevel);
		if(IntegrationManager.Instance != null)
		{
			IntegrationManager.Instance.ShowStaticAd("Admob");
		}
		AudioListener.volume=1f;
		AudioListener.pause=false;
    }

    public void Home()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
		Time.timeScale = 1;
		Application.LoadLevel("MainMenu");
		if(IntegrationManager.Instance != null)
		{
			IntegrationManager.Instance.ShowStaticAd("Admob");
		}
		AudioListener.volume=1f;
		AudioListener.pause=false;
    }

    public void Resume()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
		uiManager.MainCamStatus(true);
		Time.timeScale = 1;
        this.gameObject.SetActive(false);
		AudioListener.volume=1f;
		AudioListener.pause=false;
    }
    

    public void VehicleSettingsClicked()
    {
        // Looks the UIManager up again instead of relying on the reference cached in Start.
        uiManager = GameObject.FindObjectOfType<UIManager>();
        uiManager.controlSettings.SetActive(true);
    }

    public void StoreBtnClicked()
    {
        uiManager = GameObject.FindObjectOfType<UIManager>();
        uiManager.storeUI.SetActive(true);
    }
    
}
