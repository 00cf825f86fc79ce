/*
 * Runs the whale selection screen: it shows the saved coins and level, starts the Game scene with
 * the whale picked in the ScrollRectSnap_CS panel or a random owned one, and buys the current
 * whale when the player can afford it. A purchase saves the reduced total first, then counts the
 * shown number down to it with a fast looping sound.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WhalesShopControllerScript: MonoBehaviour {

	public Button backButton;
	public Button startButton;
	public Button buyButton;
	public Text moneyText;
	public Text levelText;
	public ScrollRectSnap_CS panel;
	public SceneFade fade;
	public AudioSource sound;

	private int money;
	private int finalMoney;

	void Awake() {
		
		Application.targetFrameRate = 600;
	}
	
	void Start() {

		money = CustomPlayerPrefs.GetInt ("MONEY");
		moneyText.text = money.ToString ();
		
		int level = CustomPlayerPrefs.GetInt ("LEVEL");
		level = (level == 0) ? 1 : level;
		levelText.text = level.ToString ();
		
		backButton.GetComponent<Button> ().onClick.AddListener (() => {
			
			Invoke ("Hide", 0.1F);
		});

		startButton.GetComponent<Button> ().onClick.AddListener (() => {
			
			StartButtonAction();
		});
		
		buyButton.GetComponent<Button> ().onClick.AddListener (() => {
			
			BuyButtonAction();
		});

	}

	void Update() {
		
		if (Input.GetKeyDown (KeyCode.Escape)) {
			
			Invoke ("Hide", 0.1F);
		}
	}

	void StartButtonAction() {

		int whaleId = panel.GetCurrentWhaleID ();

		// An id of -1 asks for a random whale from the comma-separated WHALES list; with "0,2,5"
		// the result is 0, 2 or 5, because integer Random.Range excludes its upper bound.
		if (whaleId == -1) {

			CustomPlayerPrefs.SetInt ("WHALE_RANDOM", 1);

			string whalesListString = CustomPlayerPrefs.GetString ("WHALES");
			string[] whalesList = whalesListString.Split (new char[]{ ',' });

			// If the picked entry fails to parse, TryParse sets whaleId to 0.
			int.TryParse (whalesList [UnityEngine.Random.Range (0, whalesList.Length)], out whaleId);

		} else {

			CustomPlayerPrefs.SetInt ("WHALE_RANDOM", 0);
		}

		CustomPlayerPrefs.SetInt ("WHALE_SELECTED", whaleId);
		SceneManager.LoadScene ("Game");
	}

	void BuyButtonAction(){
		
		// The panel must allow buying and the money must cover the price; otherwise the button
		// plays its nomoney animation.
		if (panel.BuyAvailable() && money >= panel.GetCurrentPrice()) {

			panel.SetSelected(true);
			
			fade.Restart (5F);

			finalMoney = money - panel.GetCurrentPrice ();			
			StartDecrementTotalMoney ();

		} else {

			buyButton.gameObject.GetComponent<Animator>().SetTrigger("nomoney");
		}
	}
	
	void Hide()
	{
		SceneManager.LoadScene ("Game");
	}

	void StartDecrementTotalMoney()
	{
		CustomPlayerPrefs.SetInt ("MONEY", finalMoney);
		InvokeRepeating ("DecrementTotalMoney", 0.2F, 0.01F);
		sound.pitch = 10;
		sound.loop = true;
		sound.Play ();
	}
	
	void DecrementTotalMoney()
	{
		// Takes one coin every 0.01 seconds; at the target the loop ends, and the sound returns to
		// normal pitch and plays once.
		if (finalMoney < money) {
			
			money--;
			moneyText.text = money.ToString ();
		}
		else{
			
			CancelInvoke ("DecrementTotalMoney");
			sound.Stop();
			sound.pitch = 1;
			sound.loop = false;
			sound.Play();
		}
	}

}
