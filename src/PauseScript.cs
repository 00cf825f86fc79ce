using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The HUD's pause button: a press stops time and the whale's swipes, the next press resumes them, and so
/// does a paid or video continue.
/// </summary>
public class PauseScript : MonoBehaviour {

	public Button pauseButton;
	public BallenaScript ballena;
	private bool paused;

	void Start () {
		pauseButton.onClick.AddListener (() => {
			if (paused) {
				ContinueGame ();
			} else {
				paused = true;
				Time.timeScale = 0f;
				ballena.EnableKeys (false);
			}
		});
	}

	public void Show () {
		pauseButton.gameObject.SetActive (true);
	}

	public void Hide () {
		pauseButton.gameObject.SetActive (false);
	}

	public void ContinueGame () {
		paused = false;
		Time.timeScale = 1f;
		ballena.EnableKeys (true);
	}
}
