/*
 * Runs the game scene's menu and the bookkeeping for each run. Start wires every button, restores
 * the saved settings, money, level and multiplier, and then either begins a run at once or plays
 * the menu music. Other scripts drive a run through SetGameState, IncrementScore, IncrementMoney
 * and SetDoubleScore. IncrementScore scales the raw score by the multiplier and raises the level
 * through SetLevel. When the state becomes LOSE, Update shakes the screen and then calls Lose,
 * which saves the record, money and crash count, reports to Google Play Games and shows one
 * randomly chosen offer. Every rewarded-video callback ends in VideoReward, and coin rewards go
 * through StartIncrementTotalMoney, which stores the new total before counting the display up to
 * it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using SmartLocalization;

public class GameControllerScript : MonoBehaviour {

	/// <summary>
	/// Scales the random vertical offset of the lose shake, so each frame's offset falls within
	/// ±0.3 × 0.7 = ±0.21 units of originalPos.
	/// </summary>
	private const float shakeAmount = 0.7f;
	/// <summary>
	/// Rate at which currentShake drains. At 1.0 it counts down in seconds of scaled game time, so
	/// a shake of 0.5 lasts about half a second.
	/// </summary>
	private const float decreaseFactor = 1.0f;
    
	private LanguageManager languageManager;

	public Transform screen;
	public SceneFade sceneFade;
	public Transform mountains, backMountains, clouds;

	//Game
	public Text scoreText, maxScoreTextSmall, moneyText, levelText, newLevelText, levelUpText, toNextLevelText;
	public Button homeButton, startButton;
	public Sprite startButtonReloadSprite;

	public Button continueButton;
	public Text continueText, continueMoneyText;

    public Button continueVideoButton;
    public Text continueVideoText;

    public Button earnCoinsButton;
    public Text earnCoinsText;

	public Button rateUsButton;
	public Text rateUsText;

	public Button giftButton;
	public Text giftText;

	public Button newWhaleButton;
	public Text newWhaleText;

	public Button unlockButton;
	public Text unlockText;

	public Text maxScoreText, finalScoreText;
	public Text multiplierText, multiplierSmallText;

	public Button toLevelUpButton;
	public Text toLevelUpPointsText, toLevelUpText;

	public GameObject infoBlur;
	public SpriteRenderer floor;

	//Buttons
	public GameObject buttons;
	public Button shopButton, objectsButton, whaleButton, leaderboardButton, twitterButton;
    public Sprite shareSprite;

	public Button settingsButton;
	public GameObject settingsButtons;
	public Button soundButton, remindersButton, tutorialButton, rateButton;
    public Image rateWhaleIcon;
    public Text rateMoneyTextIcon;
	public Button infoButton;

	public Button backSettingsButton;

	public Sprite[] soundSprite;
    public Sprite[] remindersSprite;

	public Sprite blueButtonSprite;

	public GanarMonedasScript ganarMonedasScript;
	public PauseScript pauseScript;

	/// <summary>
	/// NONE in menus and INIT once a run starts. Update acts only on LOSE, which is set from
	/// outside through SetGameState, and Lose puts the state back to NONE so it runs once per loss.
	/// </summary>
	private GameState gameState;
	private int score;
	/// <summary>
	/// money is the coin count on screen and can lag the stored total while a reward counts up.
	/// finalMoney is the target that IncrementTotalMoney counts up to.
	/// </summary>
	private int money, finalMoney;
	/// <summary>
	/// Rounded to one decimal in Start. Scores are shown and saved as (int)(score * multiplier).
	/// </summary>
	private double multiplier;
	/// <summary>
	/// Whale id picked by ShowNewWhale. It is written to NEW_WHALE_BUTTON when the whale scene is
	/// opened from that button.
	/// </summary>
	private int newWhaleShop;
	/// <summary>
	/// Records which network's rewarded video was ready when an offer button was shown. Both ad
	/// buttons play that one and reset the value to NONE, so each offer plays at most one ad.
	/// </summary>
	private enum AdType { NONE, UNITY, VUNGLE, APPLOVIN };

	private bool tutorial;
	/// <summary>
	/// Chooses what VideoReward grants: true for the earn-coins button (coins), false for the
	/// continue-by-video button (resume the run).
	/// </summary>
	private bool videoMoneyReward;
    /// <summary>
    /// Set after one video continue. From then on ShowContinue offers only the coin price for the
    /// rest of this scene.
    /// </summary>
    private bool continueVideoReward;

	//Shake
	public float shake = 0f;
	/// <summary>
	/// Seconds of shake left in the current loss. It is refilled from shake once the shake ends.
	/// </summary>
	public float currentShake = 0f;
	private Vector3 originalPos;

	private bool doubleScore;
	public ScoresScripts playerScoresScript;

	public GameObject quickShop;

	//Sonidos
	public AudioSource menuSound;
	public AudioSource selectSound, playSound;
	public AudioSource newRecordSound;

	public Canvas menuCanvas;
	private bool focusCanvas;

	public Image exitImage;
	public Text exitText;
	DateTime dateTime, targetDate;
	/// <summary>
	/// True for 3 seconds after a first Escape press. A second press in that window quits the app.
	/// </summary>
	private bool exitAvailable;

	//Level
	private int currentLevel, internalLevel;
	/// <summary>
	/// Score that unlocks the level after currentLevel. 0 means the top level has been reached.
	/// </summary>
	private int nextLevelPoints;

	//Ads
	private bool showVideoAds;
    /// <summary>
    /// Set when AppLovin approves a reward. The reward is paid only once the ad is hidden
    /// afterwards.
    /// </summary>
    private bool appLovinReward;

	//Ad type
	private AdType adType = AdType.NONE;

	public int times;

	private void Awake () {
		// Starts the scene at normal speed even if it was loaded while time was scaled.
		Time.timeScale = 1f;
		Application.targetFrameRate = 600;

		SplashControllerScript.DisableAudioListener ();

        //Initialize AppLovin
        AppLovin.SetUnityAdListener (gameObject.name);
		// Requests a rewarded ad only when none is loaded, so one can be ready by the time Lose
		// offers it.
		if(!AppLovin.IsIncentInterstitialReady()) {
			AppLovin.LoadRewardedInterstitial ();
		}

        //Initialize Vungle
        Vungle.onAdFinishedEvent += onAdFinishedEvent;

        //Destroy Chartboost if exits
        SplashControllerScript.instance.StopChartboostAd();
	}

	void Start () {
		languageManager = LanguageManager.Instance;

		// Counter that gates video offers. 0 means offers are allowed. Watching a video stores 1,
		// and each later Start advances it 1→2→3→4→0, so four scene loads pass without video
		// offers before they return.
		int showAds = CustomPlayerPrefs.GetInt ("SHOW_VIDEO_ADS");
		if (showAds == 0) {
			showVideoAds = true;
		} else {
			showVideoAds = false;
			int showAdsInt = 0;
			if (showAds <= 3) {
				showAdsInt = showAds + 1;
			}
			CustomPlayerPrefs.SetInt ("SHOW_VIDEO_ADS", showAdsInt);
		}

		// The shake duration is taken from the inspector value. originalPos is the rest position
		// the screen returns to after each shake.
		currentShake = shake;
		originalPos = screen.localPosition;

		score = 0;
		exitText.text = languageManager.GetTextValue ("pressquit");

		maxScoreText.gameObject.SetActive (true);
		maxScoreText.text = CustomPlayerPrefs.GetInt ("MAX_SCORE").ToString ();

		// Rounding to one decimal keeps the "x1.5" label and the score arithmetic consistent with
		// each other.
		multiplier = Math.Round(CustomPlayerPrefs.GetFloat ("MULTIPLIER"), 1);
		string multiplierString = multiplier.ToString("F1");
		multiplierText.text = "x" + multiplierString;
		multiplierSmallText.text = "x" + multiplierString;

		money = CustomPlayerPrefs.GetInt ("MONEY");
		moneyText.text = money.ToString ();

		int level = CustomPlayerPrefs.GetInt ("LEVEL");
		// A stored 0 means no level was ever saved, so play starts at level 1.
		level = level == 0 ? 1 : level;
		levelText.text = level.ToString ();
		currentLevel = level;
		// Each scene load replays the level bands from 1. SetLevel only saves a level higher than
		// currentLevel.
		internalLevel = 1;

		// Fills nextLevelPoints and the remaining-points label from currentLevel before any run
		// starts.
		SetNextLevelPoints ();

        // Cleared on every load, so the whale scene sees a chosen id only when it was opened
        // through newWhaleButton.
        PlayerPrefs.SetInt ("NEW_WHALE_BUTTON", 0);

		// The lambda below captures this local variable, so the sound toggle keeps its state
		// across clicks without re-reading prefs. An empty value defaults to on, and values other
		// than on or off leave the sprite unchanged.
		string playerSound = CustomPlayerPrefs.GetString ("PLAYER_SOUND");
		if (playerSound == string.Empty) {
			CustomPlayerPrefs.SetString ("PLAYER_SOUND", "SOUND_ON");
			playerSound = "SOUND_ON";
			soundButton.image.sprite = soundSprite [0];
		} else if (playerSound.Equals ("SOUND_ON")) {
			CustomPlayerPrefs.SetString ("PLAYER_SOUND", "SOUND_ON");
			soundButton.image.sprite = soundSprite [0];
		} else if (playerSound.Equals ("SOUND_OFF")) {
			CustomPlayerPrefs.SetString ("PLAYER_SOUND", "SOUND_OFF");
			soundButton.image.sprite = soundSprite [1];
			AudioListener.volume = 0f;
		}

        // Same pattern as sound. The captured playerReminders string carries the toggle state
        // between clicks.
        var playerReminders = CustomPlayerPrefs.GetString("PLAYER_REMINDERS");
        if (playerReminders == string.Empty)
        {
            CustomPlayerPrefs.SetString("PLAYER_REMINDERS", "REMINDERS_ON");
            playerReminders = "REMINDERS_ON";
            remindersButton.image.sprite = remindersSprite[0];
        }
        else if (playerReminders.Equals("REMINDERS_ON"))
        {
            CustomPlayerPrefs.SetString("PLAYER_REMINDERS", "REMINDERS_ON");
            remindersButton.image.sprite = remindersSprite[0];
        }
        else if (playerReminders.Equals("REMINDERS_OFF"))
        {
            CustomPlayerPrefs.SetString("PLAYER_REMINDERS", "REMINDERS_OFF");
            remindersButton.image.sprite = remindersSprite[1];
        }

		// Saves the in-memory coin count before reloading, since coins picked up during a run live
		// only in the money field until Lose or this handler stores them. A reward that is still
		// counting up has already stored its higher total, which is kept.
		homeButton.GetComponent<Button> ().onClick.AddListener (() => {
			CustomPlayerPrefs.SetInt ("MONEY", Mathf.Max (money, CustomPlayerPrefs.GetInt ("MONEY")));
			SceneManager.LoadScene ("Game");
		});

		startButton.GetComponent<Button> ().onClick.AddListener (() => {
			newRecordSound.Stop ();
			// PlayGame(false) swaps in the reload sprite, so a matching name means a run already
			// happened in this scene. In that case the scene is reloaded with NEW_GAME_PLAY, and
			// Start begins the new run at once.
			if (startButton.GetComponent<Image>().sprite.name.Equals(startButtonReloadSprite.name)) {
                //Whale is random
                if (CustomPlayerPrefs.GetInt("WHALE_RANDOM") == 1)
                {
                    // WHALES holds the owned whale ids, comma separated. One is picked at random.
                    // If an entry fails to parse, TryParse leaves 0 and whale 0 is selected.
                    string whales = CustomPlayerPrefs.GetString("WHALES");
                    string[] whaleShop = whales.Split(',');

                    int iWhaleIndex = 0;
                    int.TryParse(whaleShop[UnityEngine.Random.Range(0, whaleShop.Length)], out iWhaleIndex);
                    CustomPlayerPrefs.SetInt("WHALE_SELECTED", iWhaleIndex);
                }

				CustomPlayerPrefs.SetString ("NEW_GAME", "NEW_GAME_PLAY");
				SceneManager.LoadScene ("Game");
			} else {
				PlayGame (false);
			}
		});

		continueText.text = languageManager.GetTextValue ("continue");
		continueButton.GetComponent<Button> ().onClick.AddListener (() => {
			newRecordSound.Stop ();
			int money_continue = 0;
			// The price is read back from the label that GetContinueMoney filled. An unparsable
			// label gives 0.
			int.TryParse (continueMoneyText.text, out money_continue);

			// Reads the stored total rather than the on-screen count, since Lose has stored money
			// and a counting reward has already stored its higher total.
			money = CustomPlayerPrefs.GetInt("MONEY");
			if (money >= money_continue) {
				quickShop.SetActive (false);

				money -= money_continue;
				moneyText.text = money.ToString ();
				CustomPlayerPrefs.SetInt ("MONEY", money);

				PlayGame (true);
				pauseScript.ContinueGame ();
			} else {
				// With too few coins the run is not resumed and the quick shop opens instead.
				quickShop.SetActive (true);
			}
		});

        continueVideoText.text = languageManager.GetTextValue("continue");
        continueVideoButton.GetComponent<Button>().onClick.AddListener(() => {
            newRecordSound.Stop();

            //Don't show advertisements for other X plays
            CustomPlayerPrefs.SetInt ("SHOW_VIDEO_ADS", 1);
            // Moves UI focus back to the start button after the ad button is pressed.
            startButton.Select();

			// Marks this ad as a continue, so VideoReward resumes the run instead of paying coins.
			videoMoneyReward = false;
            // adType is reset before showing, so a second click during the same offer finds NONE
            // and does nothing. The result arrives later through HandleShowResult,
            // onAppLovinEventReceived or onAdFinishedEvent.
            switch (adType)
            {
                case AdType.UNITY:
                    adType = AdType.NONE;
                    ShowOptions options = new ShowOptions();
                    options.resultCallback = HandleShowResult;
                    Advertisement.Show("rewardedVideo", options);
                    break;

                case AdType.APPLOVIN:
                    adType = AdType.NONE;
                    AppLovin.ShowRewardedInterstitial();
                    break;

                case AdType.VUNGLE:
                    adType = AdType.NONE;
                    Vungle.playAdWithOptions(new Dictionary<string, object>());
                    break;
            }
        });

		earnCoinsButton.GetComponent<Button> ().onClick.AddListener (() => {

            //Don't show advertisements for other X plays
            CustomPlayerPrefs.SetInt ("SHOW_VIDEO_ADS", 1);
            startButton.Select();

			// Marks this ad as a coin reward for VideoReward.
			videoMoneyReward = true;
			switch (adType)
            {
                case AdType.UNITY:
                    adType = AdType.NONE;
                    ShowOptions options = new ShowOptions();
                    options.resultCallback = HandleShowResult;
                    Advertisement.Show("rewardedVideo", options);
                    break;

                case AdType.APPLOVIN:
                    adType = AdType.NONE;
                    AppLovin.ShowRewardedInterstitial();
                    break;

                case AdType.VUNGLE:
                    adType = AdType.NONE;
                    Vungle.playAdWithOptions(new Dictionary<string, object>());
                    break;
            }
		});

		rateUsText.text = languageManager.GetTextValue ("rateus");
		rateUsButton.GetComponent<Button> ().onClick.AddListener (() => {
			Application.OpenURL("market://details?id=com.lanmedex.SpeedyWhales");
			// RateUs runs 1.5 s after the store page is opened and pays its 50 coins only once,
			// guarded by the rate key.
			Invoke ("RateUs", 1.5f);
		});

		giftButton.GetComponent<Button> ().onClick.AddListener (() => {
			// Gift of 50 coins. StartIncrementTotalMoney stores the total at once and animates the
			// counter up to it; the stored total already holds a reward that is still counting up.
			finalMoney = CustomPlayerPrefs.GetInt ("MONEY") + 50;
			StartIncrementTotalMoney ();

			giftButton.GetComponent<Image> ().sprite = blueButtonSprite;
			giftButton.GetComponent<Animator> ().SetBool ("gift", false);
			giftText.text = languageManager.GetTextValue ("nextgif");
			giftButton.enabled = false;

			// The next gift becomes available 8 hours from now.
			DateTime newTimeGift = DateTime.Now.AddHours (8);

			// The target time is saved as separate fields, with seconds dropped. Lose rebuilds it
			// into a DateTime, and a GIFT_DAY of 0 means no gift was ever claimed.
			CustomPlayerPrefs.SetInt ("GIFT_YEAR", newTimeGift.Year);
			CustomPlayerPrefs.SetInt ("GIFT_MONTH", newTimeGift.Month);
			CustomPlayerPrefs.SetInt ("GIFT_DAY", newTimeGift.Day);
			CustomPlayerPrefs.SetInt ("GIFT_HOUR", newTimeGift.Hour);
			CustomPlayerPrefs.SetInt ("GIFT_MINUTES", newTimeGift.Minute);

			startButton.Select ();

			int seconds = 8 * 3600;
            // Notification id 1 first fires after 8 hours and repeats every 8 hours. It is
            // cancelled when Lose finds the gift available again, or when reminders are turned
            // off.
            LocalNotification.SendRepeatingNotification(1, seconds, seconds, "Speedy Whales", languageManager.GetTextValue("notification"), new Color32(0, 0, 0, 0), true, true, true, "notify_icon_big");
		});

		newWhaleText.text = languageManager.GetTextValue ("newwhale");
		newWhaleButton.GetComponent<Button> ().onClick.AddListener (() => {
            // Passes the whale found by ShowNewWhale to the whale scene.
            PlayerPrefs.SetInt ("NEW_WHALE_BUTTON", newWhaleShop);
            SceneManager.LoadScene("Whales");
		});

		shopButton.GetComponent<Button> ().onClick.AddListener (() => {
			SceneManager.LoadScene ("Shop");
		});

		objectsButton.GetComponent<Button> ().onClick.AddListener (() => {
			SceneManager.LoadScene ("Objects");
		});

		whaleButton.GetComponent<Button> ().onClick.AddListener (() => {
			SceneManager.LoadScene ("Whales");
		});

		leaderboardButton.GetComponent<Button> ().onClick.AddListener (() => {
			playSound.Play ();
			GooglePlayServicesUtil.ShowLeaderboard ();
		});

        twitterButton.GetComponent<Button>().onClick.AddListener(() => {
            playSound.Play();

            // PlayGame(false) sets the share sprite, so after a run this button shares a
            // screenshot. Before any run it opens a fixed profile link instead.
            if (twitterButton.GetComponent<Image>().sprite.name.Equals(shareSprite.name))
            {
                // Captures the full screen into a texture, encodes it as PNG, frees the texture
                // and writes the file the Android share call receives as a path.
                Texture2D texture = new Texture2D(Screen.width, Screen.height);
                texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
                texture.Apply();

                byte[] bytes = texture.EncodeToPNG();
                Destroy(texture);
                File.WriteAllBytes(Application.persistentDataPath + "/TwitterImage.png", bytes);

                string screenShotUri = Application.persistentDataPath + "/TwitterImage.png";

                int maxScore = CustomPlayerPrefs.GetInt("MAX_SCORE");
                string link = "Android https://play.google.com/store/apps/details?id=com.lanmedex.SpeedyWhales";

                string tweet_text = languageManager.GetTextValue("twittershare1") + maxScore + languageManager.GetTextValue("twittershare2") + link;

                AndroidJavaObject o = null;
                AndroidJavaObject o_context = null;

                if (o == null)
                {
                    // The Android share plugin needs the current Unity activity as its context
                    // before Share is called with the image path, the text and the chooser title.
                    using (AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                        o_context = player.GetStatic<AndroidJavaObject>("currentActivity");

                    using (AndroidJavaClass cls = new AndroidJavaClass("com.lanmedex.fb_twitter.FB_Twitter"))
                    {
                        if (cls != null)
                        {
                            o = cls.CallStatic<AndroidJavaObject>("instance");
                            o.Call("setContext", o_context);

                            o.Call("Share", screenShotUri, tweet_text, languageManager.GetTextValue("sharewith"));
                        }
                    }
                }
            }
            else
            {
                // Opens the Twitter app link held in this string.
                Application.OpenURL("twitter://user?user_id=1000000000000000001");
            }
        });

		settingsButton.GetComponent<Button> ().onClick.AddListener (() => {
			buttons.SetActive (false);
			settingsButtons.SetActive (true);
			// The AudioSource is switched off around Select and back on after it, with selectSound
			// then played once for the switch to the settings panel.
			tutorialButton.GetComponent<AudioSource>().enabled = false;
			tutorialButton.Select();
			tutorialButton.GetComponent<AudioSource>().enabled = true;
			selectSound.Play ();
		});

		soundButton.GetComponent<Button> ().onClick.AddListener (() => {
			// Flips the captured state, sets the listener volume, then shows the new state through
			// the exit banner and saves it.
			if (playerSound.Equals ("SOUND_ON")) {
				playerSound = "SOUND_OFF";
				soundButton.image.sprite = soundSprite [1];

				AudioListener.volume = 0f;
				exitText.text = languageManager.GetTextValue ("soundoff");
			} else if (playerSound.Equals ("SOUND_OFF")) {
				playerSound = "SOUND_ON";
				soundButton.image.sprite = soundSprite [0];

				AudioListener.volume = 1f;
				exitText.text = languageManager.GetTextValue ("soundon");
			}
			exitImage.GetComponent<Animator> ().SetTrigger ("show");
			CustomPlayerPrefs.SetString ("PLAYER_SOUND", playerSound);
			playSound.Play ();
		});

        remindersButton.GetComponent<Button>().onClick.AddListener(() => {
            if (playerReminders.Equals("REMINDERS_ON"))
            {
                playerReminders = "REMINDERS_OFF";
                remindersButton.image.sprite = remindersSprite[1];
                // Turning reminders off cancels the repeating gift notification with id 1. Turning
                // them back on schedules nothing until the next gift is claimed.
                LocalNotification.CancelNotification(1);

                exitText.text = languageManager.GetTextValue("remindersoff");
            }
            else if (playerReminders.Equals("REMINDERS_OFF"))
            {
                playerReminders = "REMINDERS_ON";
                remindersButton.image.sprite = remindersSprite[0];

                exitText.text = languageManager.GetTextValue("reminderson");
            }

            exitImage.GetComponent<Animator>().SetTrigger("show");
            CustomPlayerPrefs.SetString("PLAYER_REMINDERS", playerReminders);
            playSound.Play();
        });

		tutorialButton.GetComponent<Button> ().onClick.AddListener (() => {
			// Forces tutorial mode and reloads. Start reads TUTORIAL, and NEW_GAME_PLAY makes it
			// start the run at once.
			CustomPlayerPrefs.SetInt ("TUTORIAL", 1);
			CustomPlayerPrefs.SetString ("NEW_GAME", "NEW_GAME_PLAY");
			SceneManager.LoadScene ("Game");
		});

		rateButton.GetComponent<Button> ().onClick.AddListener (() => {
			playSound.Play ();
			Application.OpenURL("market://details?id=com.lanmedex.SpeedyWhales");
		});

		infoButton.GetComponent<Button> ().onClick.AddListener (() => {
			infoBlur.GetComponent<InfoBlurControllerScript> ().Show ();
		});

		backSettingsButton.GetComponent<Button> ().onClick.AddListener (() => {
			settingsButtons.SetActive (false);
			buttons.SetActive (true);
			shopButton.GetComponent<AudioSource>().enabled = false;
			shopButton.Select();
			shopButton.GetComponent<AudioSource>().enabled = true;
			selectSound.Play ();
		});

		unlockText.text = languageManager.GetTextValue ("unlock");
		unlockButton.GetComponent<Button> ().onClick.AddListener (() => {
			// The offer is consumed both in prefs and in the static flag, so it is not shown
			// again.
			CustomPlayerPrefs.SetInt ("BATCH_UNLOCK", 0);
			SplashControllerScript.batchUnlock = false;
			finalScoreText.GetComponent<Animator> ().enabled = false;
			finalScoreText.text = languageManager.GetTextValue ("thanksplay");

			Color finalScoreColor = finalScoreText.color;
			finalScoreColor.a = 1f;
			finalScoreText.color = finalScoreColor;
			unlockButton.gameObject.SetActive (false);

			int batchMoney = SplashControllerScript.batchGold;
			bool batchNoAds = SplashControllerScript.batchNoAds;
			// Claimed, so a later offer that grants nothing does not flag them again.
			SplashControllerScript.batchGold = 0;
			SplashControllerScript.batchNoAds = false;

			if (batchMoney > 0) {
				// Built from the in-memory count, and StartIncrementTotalMoney stores this total
				// at once.
				finalMoney = money + batchMoney;
				StartIncrementTotalMoney ();
			}
			if (batchNoAds) {
				// Granting the no-ads part only sets REMOVE_ADS here.
				CustomPlayerPrefs.SetInt ("REMOVE_ADS", 1);
			}
			newRecordSound.Stop ();
			selectSound.Play ();
		});

		// TUTORIAL stays 1 until it is changed elsewhere. In tutorial mode PlayGame hides the
		// score UI and keeps the menu music.
		tutorial = CustomPlayerPrefs.GetInt ("TUTORIAL") == 1;
		// A pending offer is announced only outside the tutorial. The banner text is built from
		// whichever parts the offer grants, and with neither part nothing is shown.
		if (SplashControllerScript.batchUnlock && !tutorial) {
			int batchMoney = SplashControllerScript.batchGold;
			bool batchNoAds = SplashControllerScript.batchNoAds;

			bool showSplashText = false;
			string splashText = string.Empty;
			if (batchMoney > 0) {
				splashText = splashText + languageManager.GetTextValue ("batchevent1") + batchMoney + languageManager.GetTextValue ("batchevent2");
				showSplashText = true;
			}
			if (batchNoAds) {
				splashText = splashText + languageManager.GetTextValue ("batchevent3") + SplashControllerScript.batchText;
				showSplashText = true;
			}

			if (showSplashText) {
				finalScoreText.text = splashText;
				finalScoreText.GetComponent<Animator> ().enabled = true;
				finalScoreText.gameObject.SetActive (true);
				unlockButton.gameObject.SetActive (true);
				unlockButton.GetComponent<Animator> ().SetBool ("gift", true);
				newRecordSound.Play ();
			}
		}

		buttons.SetActive (true);
		gameState = GameState.NONE;

		// NEW_GAME_PLAY is a one-shot flag from the reload paths. It is reset before PlayGame, so
		// a later plain load shows the menu.
		if (CustomPlayerPrefs.GetString ("NEW_GAME").Equals ("NEW_GAME_PLAY")) {
			CustomPlayerPrefs.SetString ("NEW_GAME", "NEW_GAME_STOP");
			PlayGame (false);
		} else {
			menuSound.Play ();
		}
	}

	void Update () {
		// Escape is ignored while the info panel is open. The first press shows the quit banner
		// and arms exitAvailable for 3 seconds.
		if (Input.GetKeyDown (KeyCode.Escape) && !infoBlur.gameObject.activeSelf) {
			if (!exitAvailable) {
				exitAvailable = true;
				exitText.text = languageManager.GetTextValue ("pressquit");
				exitImage.GetComponent<Animator> ().SetTrigger ("show");

				Invoke ("ExitTime", 3f);
			} else {
				Application.Quit ();
			}
		}
            
		if (gameState == GameState.LOSE) {
			// The screen animator would overwrite localPosition, so it is turned off during the
			// shake and turned on again in Lose.
			screen.GetComponent<Animator> ().enabled = false;
			if (currentShake > 0) {
				// Each frame offsets only vertically by a random amount, then drains currentShake
				// by elapsed time.
				screen.localPosition = originalPos + Vector3.up * UnityEngine.Random.Range(-0.3f, 0.3f) * shakeAmount;
				currentShake -= Time.deltaTime * decreaseFactor;
			} else {
				// When the shake ends, the timer is refilled and the position reset before Lose
				// runs. Lose then sets NONE, so this branch does not repeat.
				currentShake = shake;
				screen.localPosition = originalPos;
				Lose ();
			}
		}
	}

	void Lose () {
		// Uses the same scaling as the score label. For example, score 34 with multiplier 1.5
		// gives (int)51.0 = 51.
		int maxScore = (int) (score * multiplier);

		//Max score
		if (maxScore > CustomPlayerPrefs.GetInt ("MAX_SCORE")) {
			CustomPlayerPrefs.SetInt ("MAX_SCORE", maxScore);

			finalScoreText.GetComponent<Animator> ().enabled = true;
			finalScoreText.text = languageManager.GetTextValue ("newrecord") + maxScore + "!";
			newRecordSound.Play ();
		} else {
			finalScoreText.GetComponent<Animator> ().enabled = false;
			finalScoreText.text = languageManager.GetTextValue ("score") + maxScore;
		}

		// Shows the home button only when its Button component is enabled.
		if (homeButton.enabled) {
			homeButton.gameObject.SetActive (true);
		} else {
			homeButton.gameObject.SetActive (false);
		}

		//Money
		CustomPlayerPrefs.SetInt ("MONEY", money);

		// Every loss increments the saved crash count, which is also sent with the leaderboard
		// score and analytics.
		int crashes = CustomPlayerPrefs.GetInt ("MAX_CRASHES");
		crashes++;
		CustomPlayerPrefs.SetInt ("MAX_CRASHES", crashes);

		GooglePlayServicesUtil.SetScore (CustomPlayerPrefs.GetInt ("MAX_SCORE"), crashes);

		// Only the band the final score falls in is reported. For example, 180 reports only the
		// 100 achievement, and 1200 reports only the 1000 one.
		if (maxScore >= 50 && maxScore < 100) {
			GooglePlayServicesUtil.SetAchievements ("ACHIEVEMENT_ID_SCORE_50", 100f);
		} else if (maxScore >= 100 && maxScore < 250) {
			GooglePlayServicesUtil.SetAchievements ("ACHIEVEMENT_ID_SCORE_100", 100f);
		} else if (maxScore >= 250 && maxScore < 500) {
			GooglePlayServicesUtil.SetAchievements ("ACHIEVEMENT_ID_SCORE_250", 100f);
		} else if (maxScore >= 500 && maxScore < 1000) {
			GooglePlayServicesUtil.SetAchievements ("ACHIEVEMENT_ID_SCORE_500", 100f);
		} else if (maxScore >= 1000) {
			GooglePlayServicesUtil.SetAchievements ("ACHIEVEMENT_ID_SCORE_1000", 100f);
		}

		if (currentLevel == 1) {
			GooglePlayServicesUtil.SetAchievements ("ACHIEVEMENT_ID_LEVEL_1", 100f);
		}

		// Rebuilds the next-gift time saved by the gift button. dateTime and targetDate are kept
		// in fields because ShowNewGiftTime reads them later.
		int year = CustomPlayerPrefs.GetInt ("GIFT_YEAR");
		int month = CustomPlayerPrefs.GetInt ("GIFT_MONTH");
		int day = CustomPlayerPrefs.GetInt ("GIFT_DAY");
		int hour = CustomPlayerPrefs.GetInt ("GIFT_HOUR");
		int minutes = CustomPlayerPrefs.GetInt ("GIFT_MINUTES");

		int resultCompare = 0;
		if (day != 0) {
			dateTime = DateTime.Now;
			targetDate = new DateTime (year, month, day, hour, minutes, 0);
			resultCompare = DateTime.Compare (dateTime, targetDate);
		}
            
		// The gift is offered when none was ever claimed or its time has passed. Otherwise one
		// other offer is shown.
		if (day == 0 || resultCompare >= 0) {
			giftText.text = languageManager.GetTextValue ("getfreegift");
			giftButton.gameObject.SetActive (true);
			giftButton.GetComponent<Animator> ().SetBool ("gift", true);

			if (day != 0) {
				// The gift is claimable now, so the pending reminder is no longer needed.
				LocalNotification.CancelNotification (1);
			}
		} else {
			// Range(0, 9) gives 0 to 8. A continue has a 3/9 chance, rewarded videos 2/9, and
			// rating, gift countdown, new whale and points to the next level 1/9 each. Several of
			// these fall back to another offer when theirs can't be shown.
			int random = UnityEngine.Random.Range (0, 9);

            switch (random) {
                case 0:
                case 1:
                case 2:
                    ShowContinue();
                    break;

                case 3:
                case 4:
                    ShowRewardedVideos ();
                    break;

                case 5:
                    ShowRate ();
                    break;

                case 6:
                    ShowNewGiftTime ();
                    break;

                case 7:
                    ShowNewWhale (maxScore);
                    break;

                case 8:
                    ShowPointsNextLevel (maxScore);
                    break;
            }
		}

		// Lets the splash controller show an ad after every loss.
		SplashControllerScript.instance.ShowAd ();

		pauseScript.Hide ();
		maxScoreTextSmall.gameObject.SetActive (false);
		maxScoreText.gameObject.SetActive (true);
		maxScoreText.text = CustomPlayerPrefs.GetInt ("MAX_SCORE").ToString ();
		scoreText.gameObject.SetActive (false);
		finalScoreText.gameObject.SetActive (true);

		settingsButton.Select ();
		startButton.gameObject.SetActive (true);
		startButton.Select ();

		multiplierText.transform.parent.gameObject.SetActive (true);
		multiplierSmallText.transform.parent.gameObject.SetActive (false);
		newLevelText.gameObject.SetActive (false);

		buttons.SetActive (true);
		// Re-enables the screen animator switched off for the shake.
		screen.GetComponent<Animator> ().enabled = true;
		gameState = GameState.NONE;

		// Sends the scaled score, the in-memory coins and the crash count as one analytics event.
		Dictionary<string, object> parameters = new Dictionary <string, object>();
		parameters.Add("points", maxScore);
		parameters.Add("coins", money);
		parameters.Add ("cashes", crashes);
		Analytics.CustomEvent("GameOver", parameters);
    }

    private void ShowContinue() {
        // A coin-priced continue is chosen half the time, and always after a video continue has
        // been used. The video path needs offers enabled, a nonzero score and a ready Unity or
        // AppLovin ad, and otherwise falls back to the coin price.
        int random = UnityEngine.Random.Range(0, 2);
        if (random == 1 || continueVideoReward) {
            GetContinueMoney();
        } else {
            //VIDEOS
            if (showVideoAds && score > 0) {
                continueVideoButton.enabled = true;
                if (Advertisement.IsReady("rewardedVideo")) {
                    adType = AdType.UNITY;
                    continueVideoButton.gameObject.SetActive(true);
                    continueVideoButton.GetComponent<Animator>().SetBool("gift", true);
                } else if (AppLovin.IsIncentInterstitialReady()) {
                    adType = AdType.APPLOVIN;
                    continueVideoButton.gameObject.SetActive(true);
                    continueVideoButton.GetComponent<Animator>().SetBool("gift", true);
                } else {
                    GetContinueMoney();
                }
            } else {
                GetContinueMoney();
            }
        }
    }

    private void ShowRewardedVideos () {
		// Needs offers enabled, a raw score above 2 and a ready ad. Otherwise the gift countdown
		// is shown instead.
		if (showVideoAds && score > 2) {
			earnCoinsText.text = languageManager.GetTextValue ("earncoins");
			earnCoinsButton.enabled = true;
			if (Advertisement.IsReady("rewardedVideo")) {
                adType = AdType.UNITY;
                earnCoinsButton.gameObject.SetActive (true);
				earnCoinsButton.GetComponent<Animator> ().SetBool ("gift", true);
			} else if (AppLovin.IsIncentInterstitialReady()) {
                adType = AdType.APPLOVIN;
                earnCoinsButton.gameObject.SetActive (true);
				earnCoinsButton.GetComponent<Animator> ().SetBool ("gift", true);
			} else {
				ShowNewGiftTime ();
			}
		} else {
			ShowNewGiftTime ();
		}
	}

	private void ShowRate () {
        // Offered when not on tvOS and not yet rated under the rate key. Otherwise the
        // rewarded-video offer takes its place.
        if (Application.platform != RuntimePlatform.tvOS && CustomPlayerPrefs.GetInt ("RATE1.2.1") != 1) {
            rateMoneyTextIcon.gameObject.SetActive(true);
            rateUsButton.gameObject.SetActive (true);
			rateUsButton.GetComponent<Animator> ().SetBool ("gift", true);
		} else {
			ShowRewardedVideos ();
		}
	}

	private void ShowNewGiftTime () {
		// Only reached when the gift time is still ahead. Hours and Minutes are the TimeSpan's
		// components, so 7 h 5 min left shows as "7H:5M".
		int hours = targetDate.Subtract (dateTime).Hours;
		int minutes = targetDate.Subtract (dateTime).Minutes;
		giftButton.gameObject.SetActive (true);
		giftButton.GetComponent<Image> ().sprite = blueButtonSprite;
		giftText.text = languageManager.GetTextValue ("giftin") + hours + "H:" + minutes + "M";
		giftButton.enabled = false;
	}

	private void ShowNewWhale (int finalScore) {
		bool whaleFound = false;

		// Builds the not-yet-owned ids from 1–10, 21–23 and 31–33, in that order, by string
		// comparison against the comma-separated WHALES list.
		string whales = CustomPlayerPrefs.GetString ("WHALES");
		string[] whaleShop = whales.Split (',');

		List<string> whalesList = new List<string> (whaleShop);
		List<int> freeWhales = new List<int> ();
		for (int i = 1; i <= 10; i++) {
			if (!whalesList.Contains (i.ToString())) {
				freeWhales.Add (i);
			}
		}
		for (int i = 21; i <= 23; i++) {
			if (!whalesList.Contains (i.ToString())) {
				freeWhales.Add (i);
			}
		}
		for (int i = 31; i <= 33; i++) {
			if (!whalesList.Contains (i.ToString())) {
				freeWhales.Add (i);
			}
		}

		// The first free whale the player can afford at their level is offered. Id 10 needs no
		// coins and swaps in its own label. For example, owning "1,2" with 250 coins tries 3
		// first, which needs 200, so 3 is offered.
		foreach (int whaleFree in freeWhales) {
			switch (whaleFree) {
			case 10:
				newWhaleText.text = languageManager.GetTextValue ("freewhale");
				whaleFound = true;
				break;
			case 1:
			case 2:
				whaleFound = money >= 100;
				break;
			case 3:
				whaleFound = money >= 200;
				break;
			case 21:
				whaleFound = money >= 200 && currentLevel >= 2;
				break;
			case 31:
				whaleFound = money >= 200 && currentLevel >= 3;
				break;
			case 4:
			case 5:
			case 6:
			case 7:
			case 8:
				whaleFound = money >= 300;
				break;
			case 9:
				whaleFound = money >= 400;
				break;
			case 22:
				whaleFound = money >= 400 && currentLevel >= 2;
				break;
			case 32:
				whaleFound = money >= 400 && currentLevel >= 3;
				break;
			case 23:
				whaleFound = money >= 600 && currentLevel >= 2;
				break;
			case 33:
				whaleFound = money >= 600 && currentLevel >= 3;
				break;
			case 41:
				whaleFound = money >= 800 && currentLevel >= 4;
				break;
			case 51:
				whaleFound = money >= 900 && currentLevel >= 5;
				break;
			case 61:
				whaleFound = money >= 1000 && currentLevel >= 6;
				break;
			}

			// whaleFound is overwritten on each candidate, so only the matching candidate breaks
			// out with it true.
			if (whaleFound) {
				newWhaleShop = whaleFree;
				newWhaleButton.gameObject.SetActive (true);
				newWhaleButton.GetComponent<Animator> ().SetBool ("gift", true);
				break;
			}
		}

		// With no whale offered, the points-to-next-level hint is shown instead.
		if (!whaleFound) {
			ShowPointsNextLevel (finalScore);
		}
	}

	private void ShowPointsNextLevel (int finalScore) {
		//Level up
		int pointsNextLevel = 0;

		// The thresholds match SetNextLevelPoints. From level 8 on none applies, pointsNextLevel
		// stays 0 and nothing is shown.
		switch (currentLevel) {
		case 1:
			pointsNextLevel = 50 - finalScore;
			break;
		case 2:
			pointsNextLevel = 100 - finalScore;
			break;
		case 3:
			pointsNextLevel = 150 - finalScore;
			break;
		case 4:
			pointsNextLevel = 200 - finalScore;
			break;
		case 5:
			pointsNextLevel = 300 - finalScore;
			break;
		case 6:
			pointsNextLevel = 400 - finalScore;
			break;
		case 7:
			pointsNextLevel = 500 - finalScore;
			break;
		}

		// Shown only when the score fell short. For example, at level 2 a score of 73 shows "27
		// points" and "Level 3".
		if (pointsNextLevel > 0) {
			// The button only displays the hint, so clicking is disabled.
			toLevelUpButton.enabled = false;

			string point = pointsNextLevel == 1 ? languageManager.GetTextValue ("point") : languageManager.GetTextValue ("points");

			toLevelUpPointsText.text = pointsNextLevel + " " + point;
			toLevelUpText.text = languageManager.GetTextValue ("level") + " " + (currentLevel + 1).ToString ();
			toLevelUpButton.gameObject.SetActive (true);
		}
	}

	private void RateUs () {
		// Pays once. After the key is set, later calls change nothing.
		if (CustomPlayerPrefs.GetInt ("RATE1.2.1") != 1) {
			CustomPlayerPrefs.SetInt ("RATE1.2.1", 1);
			rateUsButton.GetComponent<Image> ().sprite = blueButtonSprite;
			rateUsButton.GetComponent<Animator> ().SetBool ("gift", false);
			rateUsText.text = languageManager.GetTextValue ("thanks");
			rateUsButton.enabled = false;
			startButton.Select ();

			// Built on the stored total so a reward still counting up is not lost.
			finalMoney = CustomPlayerPrefs.GetInt ("MONEY") + 50;
			StartIncrementTotalMoney ();
		}
	}

	private void GetContinueMoney () {
		// No continue is offered for a raw score under 10.
		if (score < 10)
			return;

		// The price is the first digit of the shown score followed by zeros. For example, a label
		// of "347" gives a price of 300.
		char first = scoreText.text [0];
		string continueMoneyString = string.Empty + first;
		for (int i = 1; i < scoreText.text.Length; i++) {
			continueMoneyString = continueMoneyString + "0";
		}
		continueMoneyText.text = continueMoneyString;
		continueButton.gameObject.SetActive (true);
		continueButton.GetComponent<Animator> ().SetBool ("gift", true);
	}

	private void PlayGame (bool continueGame) {
		finalScoreText.gameObject.SetActive (false);
		maxScoreText.gameObject.SetActive (false);
		// Copies the big record label into the small one shown during play.
		maxScoreTextSmall.text = maxScoreText.text;
		scoreText.gameObject.SetActive (true);
		startButton.gameObject.SetActive (false);
		buttons.SetActive (false);
		homeButton.gameObject.SetActive (false);
		settingsButtons.SetActive (false);
		toNextLevelText.gameObject.SetActive (true);

		if (continueGame) {
			continueButton.gameObject.SetActive (false);
            continueVideoButton.gameObject.SetActive (false);
		} else {
			// The new sprites mark that a run has been played. The start button reloads the scene
			// and the Twitter button shares from then on.
			startButton.GetComponent<Image> ().sprite = startButtonReloadSprite;
            twitterButton.GetComponent<Image>().sprite = shareSprite;
			unlockButton.gameObject.SetActive (false);

			// A new run resets the score. A continue keeps it and carries on counting.
			score = 0;
			scoreText.text = score.ToString ();
		}

		if (!tutorial) {
			maxScoreTextSmall.gameObject.SetActive (true);
			multiplierText.transform.parent.gameObject.SetActive (false);
			multiplierSmallText.transform.parent.gameObject.SetActive (true);
			pauseScript.Show ();

			// A continue resumes at once. A new run starts after 0.3 s.
			if (continueGame) {
				InitGame ();
			} else {
				Invoke ("InitGame", 0.3f);
			}
		} else {
			// In the tutorial, all score, money and level UI is hidden, the pause control is
			// hidden, and the run starts after 1.5 s with menu music playing.
			scoreText.gameObject.SetActive (false);
			multiplierText.transform.parent.gameObject.SetActive (false);
			multiplierSmallText.transform.parent.gameObject.SetActive (false);
			maxScoreTextSmall.gameObject.SetActive (false);
			moneyText.gameObject.SetActive (false);
			levelText.gameObject.SetActive (false);
			pauseScript.Hide ();
			menuSound.Play ();
			Invoke ("InitGame", 1.5f);
		}

		playSound.Play ();
	}

	private void InitGame () {
		// Setting INIT here marks the run as started. One second later the menu music stops,
		// except in the tutorial.
		gameState = GameState.INIT;
		Invoke ("InitGameSound", 1f);
	}

	private void InitGameSound () {
		if (!tutorial) {
			menuSound.Stop ();
		}
	}

	public GameState GetGameState () {
		return gameState;
	}

	public void SetGameState (GameState state) {
		gameState = state;
	}

	public int GetScore () {
		return score;
	}

	public void IncrementScore () {
		// Double score adds 2 raw points per call instead of 1.
		score++;
		if (doubleScore) {
			score++;
		}

		// The label shows the scaled score. With multiplier 1.5, raw 33 shows 49 and raw 34 shows
		// 51.
		int maxScore = (int) (score * multiplier);
		scoreText.text = maxScore.ToString ();

		// Each band moves internalLevel up one step only when the run sits at the level just below
		// it. For example, a scaled 51 with internalLevel 1 calls SetLevel(2).
		if (maxScore >= 50 && maxScore < 100 && internalLevel == 1) {
			SetLevel (2);
		} else if (maxScore >= 100 && maxScore < 150 && internalLevel == 2) {
			SetLevel (3);
		} else if (maxScore >= 150 && maxScore < 200 && internalLevel == 3) {
			SetLevel (4);
		} else if (maxScore >= 200 && maxScore < 300 && internalLevel == 4) {
			SetLevel (5);
		} else if (maxScore >= 300 && maxScore < 400 && internalLevel == 5) {
			SetLevel (6);
		} else if (maxScore >= 400 && maxScore < 500 && internalLevel == 6) {
			SetLevel (7);
		} else if (maxScore >= 500 && internalLevel == 7) {
			SetLevel (8);
		}

		// Passes the scaled score on to the scores script.
		playerScoresScript.SetScore (maxScore);

		// At the top level nextLevelPoints is 0 and the "max." label stays.
		if (nextLevelPoints != 0) {
			int result = nextLevelPoints - maxScore;
			toNextLevelText.text = result.ToString ();
		}
	}

	public void IncrementMoney () {
		// Coins picked up during a run stay only in memory until Lose or the home button stores
		// them.
		money++;
		moneyText.text = money.ToString ();
	}

	private void StartIncrementTotalMoney () {
		// The total is saved before the animation, so leaving the scene mid-count keeps the full
		// reward.
		CustomPlayerPrefs.SetInt ("MONEY", finalMoney);
		// A counter still running from an earlier reward goes on to the new total, not twice as fast.
		CancelInvoke ("IncrementTotalMoney");
		// After 0.2 s the counter adds one coin per call, every 0.01 s, until it reaches
		// finalMoney.
		InvokeRepeating ("IncrementTotalMoney", 0.2f, 0.01f);
		ganarMonedasScript.StartAnimation ();
	}

	private void IncrementTotalMoney () {
		// Stops the counter and the coin animation once the display reaches the stored total.
		if (finalMoney > money) {
			money++;
			moneyText.text = money.ToString ();
		} else {
			ganarMonedasScript.StopAnimation ();
			CancelInvoke ("IncrementTotalMoney");
		}
	}

	public void SetDoubleScore (bool doubleScore) {
		this.doubleScore = doubleScore;
	}

	private void SetLevel (int level) {
        // Always advances the run's band. The saved level and the level labels change only when
        // the level beats currentLevel.
        internalLevel = level;

		if (level > currentLevel) {
			currentLevel = level;
			//- Set new currentLevel
			levelText.text = level.ToString ();
			levelUpText.text = level.ToString ();
			levelUpText.gameObject.SetActive (true);

			// Saves the new highest level and recomputes the points target for the level after it.
			CustomPlayerPrefs.SetInt ("LEVEL", level);
			SetNextLevelPoints ();
		}

		//Fade Out and Fade In
		sceneFade.screenFader.color = new Color32 (96, 162, 174, 255);
		sceneFade.Restart (15f);

		//Change colors
		if (level == 1) {
			// The camera is the screen's first child. Each level sets its background colour, floor
			// colour and banner colour, and levels 2 to 8 also report their achievement.
			screen.GetChild (0).GetComponent<Camera> ().backgroundColor = new Color32 (209, 238, 234, 255);
			floor.color = new Color32 (234, 248, 246, 255);
		} else if (level == 2) {
			screen.GetChild (0).GetComponent<Camera> ().backgroundColor = new Color32 (209, 238, 234, 255);
			floor.color = new Color32 (197, 225, 165, 255);
			newLevelText.color = new Color32 (174, 213, 129, 255);
			GooglePlayServicesUtil.SetAchievements ("ACHIEVEMENT_ID_LEVEL_2", 100f);
		} else if (level == 3) {
			screen.GetChild (0).GetComponent<Camera> ().backgroundColor = new Color32 (128, 222, 234, 255);
			floor.color = new Color32 (255, 245, 157, 255);
			newLevelText.color = new Color32 (255, 241, 118, 255);
			GooglePlayServicesUtil.SetAchievements ("ACHIEVEMENT_ID_LEVEL_3", 100f);
		} else if (level == 4) {
			screen.GetChild (0).GetComponent<Camera> ().backgroundColor = new Color32 (178, 223, 219, 255);
			floor.color = new Color32 (0, 150, 136, 255);
			newLevelText.color = new Color32 (0, 137, 123, 255);
			GooglePlayServicesUtil.SetAchievements ("ACHIEVEMENT_ID_LEVEL_4", 100f);
		} else if (level == 5) {
			screen.GetChild (0).GetComponent<Camera> ().backgroundColor = new Color32 (225, 245, 254, 255);
			floor.color = new Color32 (255, 204, 128, 255);
			newLevelText.color = new Color32 (255, 167, 38, 255);
			GooglePlayServicesUtil.SetAchievements ("ACHIEVEMENT_ID_LEVEL_5", 100f);
		} else if (level == 6) {
			screen.GetChild (0).GetComponent<Camera> ().backgroundColor = new Color32 (21, 21, 21, 255);
			floor.color = new Color32 (0, 77, 64, 255);
			newLevelText.color = new Color32 (0, 121, 107, 255);
			GooglePlayServicesUtil.SetAchievements ("ACHIEVEMENT_ID_LEVEL_6", 100f);
		} else if (level == 7) {
			screen.GetChild (0).GetComponent<Camera> ().backgroundColor = new Color32 (0, 0, 0, 255);
			floor.color = new Color32 (49, 49, 49, 255);
			newLevelText.color = new Color32 (255, 255, 255, 255);
			GooglePlayServicesUtil.SetAchievements ("ACHIEVEMENT_ID_LEVEL_7", 100f);
		} else if (level == 8) {
			screen.GetChild (0).GetComponent<Camera> ().backgroundColor = new Color32 (0, 0, 0, 255);
			floor.color = new Color32 (13, 71, 161, 255);
			newLevelText.color = new Color32 (251, 209, 0, 255);
			GooglePlayServicesUtil.SetAchievements ("ACHIEVEMENT_ID_LEVEL_8", 100f);
		}

		// Every child of the mountain, back-mountain and cloud groups is sent the level, and so is
		// the cloud group itself.
		for (int i = 0; i < mountains.childCount; i++) {
			mountains.GetChild (i).GetComponent<MontanaScript> ().SetLevel (level);
		}

		for (int i = 0; i < backMountains.childCount; i++) {
			backMountains.GetChild (i).GetComponent<MontanaScript> ().SetLevel (level);
		}

		clouds.GetComponent<NubesScript> ().SetLevel (level);
		for (int i = 0; i < clouds.childCount; i++) {
			clouds.GetChild (i).GetComponent<NubeScript> ().SetLevel (level);
		}
			
		newLevelText.text = languageManager.GetTextValue ("level") + " " + level.ToString ();
		newLevelText.gameObject.SetActive (true);
		// The level banner hides after 4 s.
		Invoke ("HideNewLevelText", 4f);
	}

	private void HideNewLevelText () {
		newLevelText.gameObject.SetActive (false);
	}

	private void SetNextLevelPoints () {
        // Levels 1 to 4 need 50 × level (50, 100, 150, 200), levels 5 to 7 need 300, 400 and 500,
        // and from level 8 on the target is 0 with a "max." label.
        if (currentLevel < 5) {
            nextLevelPoints = currentLevel * 50;
        } else if (currentLevel >= 5 && currentLevel < 8) {
            switch (currentLevel)
            {
                case 5:
                    nextLevelPoints = 300;
                    break;

                case 6:
                    nextLevelPoints = 400;
                    break;

                case 7:
                    nextLevelPoints = 500;
                    break;
            }
        } else {
            nextLevelPoints = 0;
            toNextLevelText.text = "max.";
        }
        if (nextLevelPoints != 0) {
            toNextLevelText.text = nextLevelPoints.ToString ();
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // Only a finished Unity video pays. A skip or failure hides the earn-coins button.
            case ShowResult.Finished:
                VideoReward();
                break;

            case ShowResult.Skipped:
                earnCoinsButton.gameObject.SetActive(false);
                break;

            case ShowResult.Failed:
                earnCoinsButton.gameObject.SetActive (false);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Called by name through the listener that Awake registered with SetUnityAdListener.
    /// </summary>
    void onAppLovinEventReceived (string ev)
    {
        // Approval only sets a flag. The reward is paid when the ad is later hidden, and the flag
        // is cleared afterwards so it pays once.
        if (ev.Contains ("REWARDAPPROVEDINFO"))
        {
            appLovinReward = true;
        }
        else if (ev.Contains ("LOADEDREWARDED"))
        {
        }
        else if (ev.Contains ("LOADREWARDEDFAILED"))
        {
            earnCoinsButton.gameObject.SetActive (false);
        }
        else if (ev.Contains ("HIDDENREWARDED") && appLovinReward)
        {
            VideoReward();
            appLovinReward = false;
        }
    }
        
    /// <summary>
    /// Vungle's finish callback, subscribed in Awake. A completed view pays, and otherwise the
    /// earn-coins button is hidden.
    /// </summary>
    void onAdFinishedEvent(AdFinishedEventArgs args){
        if (args.IsCompletedView) {
            VideoReward();
        } else {
            earnCoinsButton.gameObject.SetActive (false);
        }
    }


    /// <summary>
    /// Shared end point of all three ad networks. videoMoneyReward, set by the button that started
    /// the ad, picks coins or a continue.
    /// </summary>
    private void VideoReward () {
		if (videoMoneyReward) {
			earnCoinsButton.GetComponent<Image> ().sprite = blueButtonSprite;
			earnCoinsButton.GetComponent<Animator> ().SetBool ("gift", false);
			earnCoinsText.text = "+10 " + languageManager.GetTextValue ("coins");
			earnCoinsButton.enabled = false;

			// Pays 10 coins on top of the stored total and shows "+10" on a disabled button.
			finalMoney = CustomPlayerPrefs.GetInt ("MONEY") + 10;
			StartIncrementTotalMoney ();
		} else {
            // Limits video continues to one per scene load through ShowContinue.
            continueVideoReward = true;

            PlayGame(true);
            pauseScript.ContinueGame();
		}
    }

    void OnDisable () {
        // Matches the subscription in Awake, so a destroyed controller no longer receives Vungle
        // callbacks.
        Vungle.onAdFinishedEvent -= onAdFinishedEvent;
	}

	/// <summary>
	/// Invoked 3 s after the first Escape press and closes the window for a second press.
	/// </summary>
	void ExitTime () {
		exitAvailable = false;
	}

}
