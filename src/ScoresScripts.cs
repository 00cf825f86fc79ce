using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the HUD's best-score label at the higher of the saved best and the score shown.
/// </summary>
public class ScoresScripts : MonoBehaviour {

	public Text maxScoreTextSmall;

	public void SetScore (int score) {
		maxScoreTextSmall.text = Mathf.Max (CustomPlayerPrefs.GetInt ("MAX_SCORE"), score).ToString ();
	}
}
