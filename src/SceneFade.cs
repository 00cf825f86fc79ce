using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A full-screen image that fades from its colour to transparent.
/// </summary>
public class SceneFade : MonoBehaviour {

	public Image screenFader;
	private float fadeSpeed;

	void Update () {
		if (fadeSpeed > 0) {
			screenFader.color = Color.Lerp (screenFader.color, Color.clear, fadeSpeed * Time.deltaTime);
		}
	}

	/// <summary>
	/// Starts the fade from the fader's current colour; a higher speed fades faster.
	/// </summary>
	public void Restart (float speed) {
		fadeSpeed = speed;
	}
}
