/*
 * Level-complete screen built on BaseUI. It records stars and unlocks, computes the bonus shown in
 * the labels and adds it to the stored score. Next returns to the main menu through Home.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelCompleteUI : BaseUI {

    public Text levelBonus_lbl;
    public Text starCollectBonus_lbl;
    public Text ringBonus_lbl;
    public Text totalBonus_lbl;

    int levelBonus;
    int starBonus;
    int ringBonus;
    int totalBonus;
    public GameObject doubleBonusBtn;
    public AudioClip scoreCounter_Clip;


    void OnEnable()
    {
		if(IntegrationManager.Instance != null)
		{
			IntegrationManager.Instance.LogScreen("LevelComplete Screen : Mission Mode : "+UIController.SelectedMissionMode+"Selected Level : "+UIController.SelectedLevel);
		}

		// Adds one energy point on each enable while the stored energy is under 10; a missing key
		// reads as 0.
		if (PlayerPrefs.GetFloat("Energy") < 10f)
		{
			print("before energy "+ PlayerPrefs.GetFloat("Energy"));
			PlayerPrefs.SetFloat("Energy",PlayerPrefs.GetFloat("Energy")+1f);
			print("after energy "+ PlayerPrefs.GetFloat("Energy"));
			
		}
    }

    void Start()
    {

        // A star is earned only if the player never died in this level. The saved star count for
        // the level is raised but never lowered.
        if (!UIManager.isPlayerDieOnce)
        {
            UIController.LevelStar++;
        }

        LevelSelection.SetTotalUnlockLevels();
        if (LevelSelection.GetTotalStarsInEachLevel(UIController.SelectedLevel) < UIController.LevelStar)
        {
            LevelSelection.SetTotalStarsInEachLevel(UIController.LevelStar);
        }

        UpdateUI();
    }

    void UpdateUI()
    {
        levelBonus = 100;
        if (UIManager.isStarCollect)
        {
            starBonus = 50;
        }
        else
        {
            starBonus = 0;
        }
        ringBonus = UIManager.RingCrossingCounter * 5;
        // E.g. with the star collected and 4 rings crossed, 100 + 50 + 20 = 170 is added to
        // TotalScore.
        totalBonus = levelBonus + starBonus + ringBonus;

        levelBonus_lbl.text = "" + levelBonus;
        starCollectBonus_lbl.text = "" + starBonus;
        ringBonus_lbl.text = "" + ringBonus;
        totalBonus_lbl.text = "" + totalBonus;
        Constants.SetTotalScore(totalBonus);
    }

    public void NextPressed()
    {

        Time.timeScale = 1;
        Home();
    }

}
