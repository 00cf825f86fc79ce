/*
 * Runs the info and settings panel that covers the game screen. Show hides the main HUD, the play
 * controls and the one action button that was visible. Hide brings them back and deactivates the
 * panel. Between those calls the panel keeps two values: whether the final score was showing, and
 * which action button it hid. Hide must therefore follow a Show on the same instance to restore
 * the screen correctly. Start localizes the footer and delete texts and wires the buttons. Back
 * and Escape close the panel after a short delay. Delete toggles a confirmation prompt, and its
 * Yes wipes saved data and reloads the Splash scene. The play-services buttons open leaderboards
 * and achievements.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SmartLocalization;

public class InfoBlurControllerScript : MonoBehaviour
{
    //Variables for language
    private LanguageManager languageManager;

    //Main objects
    public GameControllerScript gameController;
    public Button backButton;
    public Button playButton;
    public Image multiplierImage;
    public Text maxScoreText;
    public Text finalScoreText;
    public Text moneyScoreText;
    public Text levelText;
    public GameObject buttons;
    public GameObject settingsButtons;

    //Buttons to return
    public Button videoButton;
    public Button continueButton;
    public Button continueVideoButton;
    public Button rateButton;
    public Button giftButton;
    public Button buyWhaleButton;
    public Button unlockButton;
    public Button toLevelUpButton;

    //Footer objects
    public Text developedByText;
    public Text loveText;

    //Play services objects
    public Button leaderboardButton;
    public Button leaderboard2Button;
    public Button achievementsButton;

    //Delete object
    public Button deleteButton;
    public Text deleteText;
    public Button deleteYesButton;
    public Text deleteYesText;
    public Button deleteNoButton;
    public Text deleteNoText;

    //Sounds
    public AudioSource sound;


    /// <summary>
    /// Action button hidden by the last Show and reactivated by Hide; null when none of the eight
    /// candidates was visible.
    /// </summary>
    private Button currentButton;

    /// <summary>
    /// Records whether finalScoreText was active when Show ran, so Hide only turns it back on in
    /// that case.
    /// </summary>
    private bool scoreTextState;

    void Awake()
    {
        // Raises the frame-rate target to 600 per second.
        Application.targetFrameRate = 600;
    }

    // Use this for initialization
    void Start()
    {
        // The three play-services buttons are always switched on when the panel starts.
        leaderboardButton.gameObject.SetActive(true);
        leaderboard2Button.gameObject.SetActive(true);
        achievementsButton.gameObject.SetActive(true);

        languageManager = LanguageManager.Instance;

        developedByText.text = languageManager.GetTextValue("developed");
        loveText.text = languageManager.GetTextValue("love");
        deleteText.text = languageManager.GetTextValue("deletedata");
        deleteYesText.text = languageManager.GetTextValue("yes");
        deleteNoText.text = languageManager.GetTextValue("no");

        // Hide is scheduled 0.1 s later through Invoke rather than called directly; Escape in
        // Update uses the same delay.
        backButton.GetComponent<Button>().onClick.AddListener(() =>
        {
            Invoke("Hide", 0.1f);
        });

        deleteButton.GetComponent<Button>().onClick.AddListener(() =>
        {
            // deleteText doubles as the confirmation prompt, so each press of the delete button
            // shows it or hides it again.
            if (deleteText.gameObject.activeInHierarchy)
            {
                deleteText.gameObject.SetActive(false);
            }
            else
            {
                deleteText.gameObject.SetActive(true);
            }

            sound.Play();
        });

        deleteYesButton.GetComponent<Button>().onClick.AddListener(() =>
        {
            // Clears every saved value. The splash controller instance and the language manager
            // are then destroyed before the Splash scene is loaded again.
            CustomPlayerPrefs.DeleteAll();

            Destroy(SplashControllerScript.instance);
            Destroy(languageManager);
            SceneManager.LoadScene("Splash");
        });

        deleteNoButton.GetComponent<Button>().onClick.AddListener(() =>
        {
            deleteText.gameObject.SetActive(false);
            // Gives the delete button focus again, so keyboard or controller navigation has a
            // selected element after the prompt closes.
            deleteButton.Select();

            sound.Play();
        });

        leaderboardButton.GetComponent<Button>().onClick.AddListener(() =>
        {
            sound.Play();
            GooglePlayServicesUtil.ShowLeaderboard("YOUR_LEADERBOARD_ID");
        });

        leaderboard2Button.GetComponent<Button>().onClick.AddListener(() =>
        {
            sound.Play();
            GooglePlayServicesUtil.ShowLeaderboard("YOUR_SECOND_LEADERBOARD_ID");
        });

        achievementsButton.GetComponent<Button>().onClick.AddListener(() =>
        {
            sound.Play();
            GooglePlayServicesUtil.ShowAchievements();
        });
        
        // The delete button starts selected, matching what Show selects on each later opening.
        deleteButton.Select();
    }

    // Update is called once per frame
    void Update()
    {
        // Escape is also what Unity reports for the Android back key. This check only runs while
        // the panel is active, because Hide deactivates it.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Invoke("Hide", 0.1f);
        }
    }

    /// <summary>
    /// Undoes Show: it restores the HUD and the remembered action button, deactivates the panel,
    /// focuses the play button and resets gameController.times to 0.
    /// </summary>
    void Hide()
    {
        playButton.gameObject.SetActive(true);
        maxScoreText.gameObject.SetActive(true);
        multiplierImage.gameObject.SetActive(true);

        if (scoreTextState)
        {
            finalScoreText.gameObject.SetActive(true);
        }

        moneyScoreText.gameObject.SetActive(true);
        levelText.gameObject.SetActive(true);
        buttons.SetActive(true);

        // Once the panel object is inactive its Update stops running, so Escape no longer
        // schedules Hide until Show runs again.
        gameObject.SetActive(false);

        if (currentButton != null)
        {
            currentButton.gameObject.SetActive(true);
        }

        playButton.Select();

        gameController.times = 0;
    }

    /// <summary>
    /// Opens the panel over the game. Each element it hides is restored by Hide; finalScoreText and
    /// the action button are first recorded so only what was visible comes back.
    /// </summary>
    public void Show()
    {
        // A confirmation prompt left open on an earlier visit starts closed.
        deleteText.gameObject.SetActive(false);
        gameObject.SetActive(true);

        playButton.gameObject.SetActive(false);
        multiplierImage.gameObject.SetActive(false);
        maxScoreText.gameObject.SetActive(false);

        // Checks the text's own active flag, so its visibility is remembered even if a parent is
        // switched off.
        if (finalScoreText.gameObject.activeSelf)
        {
            finalScoreText.gameObject.SetActive(false);
            scoreTextState = true;
        }
        else
        {
            scoreTextState = false;
        }

        moneyScoreText.gameObject.SetActive(false);
        levelText.gameObject.SetActive(false);
        buttons.SetActive(false);

        settingsButtons.SetActive(false);

        // Only the first visible button in this order is hidden and remembered. For example, if
        // continueButton and rateButton are both active, continueButton is hidden and rateButton
        // stays on screen. IsActive also requires the Button component to be enabled, while
        // activeInHierarchy looks only at the GameObject.
        if (videoButton.gameObject.activeInHierarchy)
        {
            currentButton = videoButton;
            videoButton.gameObject.SetActive(false);
        }
        else if (continueButton.IsActive())
        {
            currentButton = continueButton;
            continueButton.gameObject.SetActive(false);
        }
        else if (continueVideoButton.IsActive())
        {
            currentButton = continueVideoButton;
            continueVideoButton.gameObject.SetActive(false);
        }
        else if (rateButton.IsActive())
        {
            currentButton = rateButton;
            rateButton.gameObject.SetActive(false);
        }
        else if (giftButton.gameObject.activeInHierarchy)
        {
            currentButton = giftButton;
            giftButton.gameObject.SetActive(false);
        }
        else if (buyWhaleButton.IsActive())
        {
            currentButton = buyWhaleButton;
            buyWhaleButton.gameObject.SetActive(false);
        }
        else if (unlockButton.IsActive())
        {
            currentButton = unlockButton;
            unlockButton.gameObject.SetActive(false);
        }
        else if (toLevelUpButton.gameObject.activeInHierarchy)
        {
            currentButton = toLevelUpButton;
            toLevelUpButton.gameObject.SetActive(false);
        }
        else
        {
            // Clearing the field stops Hide from reactivating a button remembered on an earlier
            // Show.
            currentButton = null;
        }

        deleteButton.Select();
    }
}
