using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Whales scene's list, one whale at a time: a swipe left shows the next, a swipe right the one
/// before. The poster follows the whale, and the buy button with the price shows for a whale not owned,
/// the start button otherwise.
/// </summary>
public class ScrollRectSnap_CS : MonoBehaviour {

	// -1 is the random whale. Prices and levels needed are the ones GameControllerScript.ShowNewWhale
	// offers; whale 0 is owned from the start.
	private static readonly int[] whales = { -1, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 21, 22, 23, 31, 32, 33, 41, 51, 61 };
	private static readonly int[] prices = { 0, 0, 100, 100, 200, 300, 300, 300, 300, 300, 400, 0, 200, 400, 600, 200, 400, 600, 800, 900, 1000 };
	private static readonly int[] levels = { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 2, 2, 2, 3, 3, 3, 4, 5, 6 };

	public CartelTiendaScript cartel;
	public Button buyButton;
	public Text priceText;
	public Button startButton;

	private int current;
	private Vector2 startPos;
	private float dragDistance = 20;

	void Start () {
		// The new-whale offer opens the list at its whale; otherwise it opens at the chosen one.
		int whale = PlayerPrefs.GetInt ("NEW_WHALE_BUTTON");
		if (whale == 0) {
			whale = CustomPlayerPrefs.GetInt ("WHALE_RANDOM") == 1 ? -1 : CustomPlayerPrefs.GetInt ("WHALE_SELECTED");
		}
		current = Math.Max (0, Array.IndexOf (whales, whale));
		ShowWhale ();
	}

	void Update () {
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch (0);
			if (touch.phase == TouchPhase.Began) {
				startPos = touch.position;
			} else if (touch.phase == TouchPhase.Ended) {
				float x = touch.position.x - startPos.x;
				if (x < -dragDistance && current < whales.Length - 1) {
					current++;
					ShowWhale ();
				} else if (x > dragDistance && current > 0) {
					current--;
					ShowWhale ();
				}
			}
		}
	}

	private void ShowWhale () {
		// After the random whale the list runs in the order of BallenaScript's sprites, so the poster
		// index is the place in the list less one.
		if (current > 0) {
			cartel.SetPoster (current - 1);
		}
		priceText.text = GetCurrentPrice ().ToString ();
		SetSelected (Owned ());
	}

	private bool Owned () {
		return current == 0 || Array.IndexOf (CustomPlayerPrefs.GetString ("WHALES").Split (','), GetCurrentWhaleID ().ToString ()) >= 0;
	}

	public int GetCurrentWhaleID () {
		return whales [current];
	}

	public int GetCurrentPrice () {
		return prices [current];
	}

	/// <summary>
	/// A whale can be bought when it is not owned, not the random choice, and the player's level is
	/// reached.
	/// </summary>
	public bool BuyAvailable () {
		return !Owned () && CustomPlayerPrefs.GetInt ("LEVEL") >= levels [current];
	}

	/// <summary>
	/// Selected shows the start button; a whale selected here for the first time is added to WHALES.
	/// </summary>
	public void SetSelected (bool selected) {
		if (selected && !Owned ()) {
			CustomPlayerPrefs.SetString ("WHALES", CustomPlayerPrefs.GetString ("WHALES") + "," + GetCurrentWhaleID ());
		}
		startButton.gameObject.SetActive (selected);
		buyButton.gameObject.SetActive (!selected);
	}
}
