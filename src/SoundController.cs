using UnityEngine;

/// <summary>
/// Plays the button and event sounds once on the sound source, and the menu and in-game music on the
/// looping music source, each only while the player has it switched on.
/// </summary>
public class SoundController : MonoBehaviour {

	public AudioSource soundSource;
	public AudioSource musicSource;
	public AudioClip buttonClip;
	public AudioClip gameOverClip;
	public AudioClip levelCompleteClip;
	public AudioClip greetingClip;
	public AudioClip menuMusic;
	public AudioClip ingameMusic;
	public AudioClip ingameAnimationMusic;

	public void ButtonSoundPlay () {
		SoundPlay (buttonClip);
	}

	public void GameOverSound () {
		SoundPlay (gameOverClip);
	}

	public void LevelCompleteSound () {
		SoundPlay (levelCompleteClip);
	}

	public void GreetingSound () {
		SoundPlay (greetingClip);
	}

	public void MenuMusicPlay () {
		MusicPlay (menuMusic);
	}

	public void IngameMusicPlay () {
		MusicPlay (ingameMusic);
	}

	public void IngameAnimationMusicPlay () {
		MusicPlay (ingameAnimationMusic);
	}

	void SoundPlay (AudioClip clip) {
		if (Constants.isSoundOn ()) {
			soundSource.PlayOneShot (clip);
		}
	}

	void MusicPlay (AudioClip clip) {
		// The clip already playing is left running instead of starting over.
		if (!Constants.isMusicOn () || (musicSource.clip == clip && musicSource.isPlaying)) {
			return;
		}
		musicSource.clip = clip;
		musicSource.loop = true;
		musicSource.Play ();
	}
}
