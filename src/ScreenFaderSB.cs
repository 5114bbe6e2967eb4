using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Full-screen fade: FadeIn takes the image's alpha to 1 and FadeOut to 0 over frames, each clearing
/// its flag when done.
/// </summary>
public class ScreenFaderSB : MonoBehaviour {

	public static ScreenFaderSB SF_Instance;
	public Image fadeImage;
	public float fadeSpeed = 1f;
	[HideInInspector]
	public bool IsFadeIn;
	[HideInInspector]
	public bool IsFadeOut;

	void Awake () {
		SF_Instance = this;
	}

	public void FadeIn () {
		IsFadeOut = false;
	}

	public void FadeOut () {
		IsFadeIn = false;
	}

	void Update () {
		Color color = fadeImage.color;
		if (IsFadeIn) {
			color.a = Mathf.Min (1f, color.a + fadeSpeed * Time.deltaTime);
			IsFadeIn = color.a < 1f;
		} else if (IsFadeOut) {
			color.a = Mathf.Max (0f, color.a - fadeSpeed * Time.deltaTime);
			IsFadeOut = color.a > 0f;
		}
		fadeImage.color = color;
	}
}
