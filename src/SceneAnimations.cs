/*
 * Plays a sequence of cutscene objects with timed fades, then hands the level to the on-foot
 * character.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneAnimations : MonoBehaviour {

    public GameObject[] TotalAnimScene;
    int animSceneNumber;
    private SoundController soundController;

	// Use this for initialization
    void Start()
    {
        animSceneNumber = 0;
        soundController = GameObject.FindObjectOfType<SoundController>();
        if (soundController != null)
        {
            soundController.IngameAnimationMusicPlay();
        }
        EnableNextAnimScene();
	}

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Each call shows the next scene, and through Invoke fades in 5 s later and out 2 s after
    /// that, then calls itself again, so each scene lasts about 7 s. When no scenes are left, it
    /// cancels pending invokes, shows the final destination panel, switches to the player and
    /// restores the in-game music. An empty array goes straight to the player.
    /// </summary>
    public void EnableNextAnimScene()
    {
        if (TotalAnimScene.Length > animSceneNumber)
        {
            TotalAnimScene[animSceneNumber].SetActive(true);
            animSceneNumber++;
            Invoke("FadeInCalling", 5f);
        }
        else
        {
            CancelInvoke();
            GameObject.FindObjectOfType<LevelManager>().currlevel.FinalDestinationPanel.SetActive(true);
            GameObject.FindObjectOfType<LevelManager>().SwitchToPlayer();
            if (soundController != null)
            {
                soundController.IngameMusicPlay();
            }
        }
    }

    void FadeInCalling()
    {
        ScreenFaderSB.SF_Instance.IsFadeIn = true;
        ScreenFaderSB.SF_Instance.FadeIn();
        Invoke("FadeOutCalling", 2f);
    }

    void FadeOutCalling()
    {
        // animSceneNumber has already been advanced, so subtracting one gives the scene now
        // showing.
        TotalAnimScene[animSceneNumber-1].SetActive(false);
        ScreenFaderSB.SF_Instance.IsFadeOut = true;
        ScreenFaderSB.SF_Instance.FadeOut();
        Invoke("EnableNextAnimScene", 0f);
    }

}
