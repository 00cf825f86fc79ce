/*
 * Runs the power-up shop, where the player picks one of three objects stored under
 * PURCHASED_OBJECT: 1 multiplier, 2 invisible, 3 shield, and 0 for nothing chosen. Buy both
 * applies a choice and redraws all three buttons. Start calls it with save false, which shows the
 * stored choice without charging. The first pick costs 20 money: the new balance is saved at once,
 * while the shown count ticks down one unit per repeating invoke until it matches. Later switches
 * cost nothing, and the price labels then read 0. Back and Escape return to the Game scene, and
 * too little money sends the player to the Shop scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SmartLocalization;

public class ObjectsShopController : MonoBehaviour {

    //Variables for language
    LanguageManager languageManager;

    //Main objects
    public Button backButton;
    public Text moneyText;
    public Text levelText;
    public Button multiplierButton;
    public Button invisibleButton;
    public Button shieldButton;
    public SpriteRenderer multiplierSprite;
    public SpriteRenderer invisibleSprite;
    public SpriteRenderer shieldSprite;

    //Sounds
    public AudioSource sound;
    public AudioSource moneySound;
    public AudioSource bonusSound;

    //Main variables
    private int money;
    /// <summary>
    /// Balance the counter animation stops at; set by Buy before StartDecrementTotalMoney runs.
    /// </summary>
    private int finalMoney;

    /// <summary>
    /// Currently owned object, 0 to 3, kept equal to the PURCHASED_OBJECT value whenever Buy saves.
    /// </summary>
    private int purchasedObject;

    private string purchaseText;
    private string purchasedText;
    private string freeText;

    //Tutorial
    public Button tutorialButton;
    public Text tutorialText;
    public Animator tutorialAnimator;

    // Use this for initialization
    void Start()
    {
        languageManager = LanguageManager.Instance;

        purchaseText = languageManager.GetTextValue("purchase");
        purchasedText = languageManager.GetTextValue("purchased");
        // Price label shown on all three buttons once any object is owned.
        freeText = "0";

        //Get money
        money = CustomPlayerPrefs.GetInt("MONEY");
        moneyText.text = money.ToString();

        //Get level
        int level = CustomPlayerPrefs.GetInt("LEVEL");
        // A missing saved level reads as 0 and is shown as level 1.
        level = level == 0 ? 1 : level;
        levelText.text = level.ToString();

        //Init objects
        purchasedObject = CustomPlayerPrefs.GetInt("PURCHASED_OBJECT");
        Buy(purchasedObject, false);

        backButton.GetComponent<Button>().onClick.AddListener(() =>
        {
            Invoke("Hide", 0.1f);
        });

        multiplierButton.GetComponent<Button>().onClick.AddListener(() =>
        {
            Buy(1, true);
        });

        invisibleButton.GetComponent<Button>().onClick.AddListener(() =>
        {
            Buy(2, true);
        });

        shieldButton.GetComponent<Button>().onClick.AddListener(() =>
        {
            Buy(3, true);
        });

        tutorialText.text = languageManager.GetTextValue("objectstutorial");
        tutorialButton.GetComponent<Button>().onClick.AddListener(() =>
        {
            tutorialButton.gameObject.SetActive(false);

            bonusSound.Play();
        });
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Invoke("Hide", 0.1f);
        }
    }

    void Hide()
    {
        SceneManager.LoadScene("Game");
    }

    void Shop()
    {
        SceneManager.LoadScene("Shop");
    }

    /// <summary>
    /// With save true, objectID must be 1, 2 or 3. Money is charged only when nothing is owned yet,
    /// and the choice is stored. Either way the labels, sprite alphas, button states and selection
    /// are redrawn from purchasedObject.
    /// </summary>
    void Buy(int objectID, bool save)
    {
        if (save)
        {
            // Only the first purchase costs money. For example, with 35 money finalMoney becomes
            // 15, 15 is saved, and the display counts from 35 down to 15.
            if (purchasedObject == 0)
            {
                if (money < 20)
                {
                    // With fewer than 20 money, the Shop scene opens after 0.1 s and nothing is
                    // stored.
                    Invoke("Shop", 0.1f);
                    return;
                }

                finalMoney = money - 20;

                StartDecrementTotalMoney();
            }

            CustomPlayerPrefs.SetInt("PURCHASED_OBJECT", objectID);
            purchasedObject = objectID;

            sound.Play();
        }

        // Each button must have its label as child 0 and its price text as child 1.
        Text multiplierText = multiplierButton.transform.GetChild(0).GetComponent<Text>();
        Text invisibleText = invisibleButton.transform.GetChild(0).GetComponent<Text>();
        Text shieldText = shieldButton.transform.GetChild(0).GetComponent<Text>();
        Text multiplierPriceText = multiplierButton.transform.GetChild(1).GetComponent<Text>();
        Text invisiblePriceText = invisibleButton.transform.GetChild(1).GetComponent<Text>();
        Text shieldPriceText = shieldButton.transform.GetChild(1).GetComponent<Text>();

        Color c = new Color(255, 255, 255, 255);

        // Case 0 only resets the labels; sprite colors, enabled flags and the tutorial stay as the
        // scene set them.
        switch (purchasedObject)
        {
            case 0:
                multiplierText.text = purchaseText;
                invisibleText.text = purchaseText;
                shieldText.text = purchaseText;

                multiplierButton.Select();
                break;
            case 1:
                multiplierText.text = purchasedText;
                invisibleText.text = purchaseText;
                shieldText.text = purchaseText;

                // The owned object's sprite is drawn at full alpha and the other two at 0.3. Its
                // Button component is disabled, so it cannot be picked again while owned.
                c.a = 1.0f;
                multiplierSprite.color = c;
                c.a = 0.3f;
                invisibleSprite.color = c;
                shieldSprite.color = c;

                multiplierButton.enabled = false;
                invisibleButton.enabled = true;
                shieldButton.enabled = true;

                // The tutorial button shows the sprite of the owned object.
                tutorialButton.GetComponent<Image>().sprite = multiplierSprite.sprite;

                invisibleButton.Select();
                break;
            case 2:
                multiplierText.text = purchaseText;
                invisibleText.text = purchasedText;
                shieldText.text = purchaseText;

                c.a = 1.0f;
                invisibleSprite.color = c;
                c.a = 0.3f;
                multiplierSprite.color = c;
                shieldSprite.color = c;

                multiplierButton.enabled = true;
                invisibleButton.enabled = false;
                shieldButton.enabled = true;

                tutorialButton.GetComponent<Image>().sprite = invisibleSprite.sprite;

                multiplierButton.Select();
                break;
            case 3:
                multiplierText.text = purchaseText;
                invisibleText.text = purchaseText;
                shieldText.text = purchasedText;

                c.a = 1.0f;
                shieldSprite.color = c;
                c.a = 0.3f;
                multiplierSprite.color = c;
                invisibleSprite.color = c;

                multiplierButton.enabled = true;
                invisibleButton.enabled = true;
                shieldButton.enabled = false;

                tutorialButton.GetComponent<Image>().sprite = shieldSprite.sprite;

                multiplierButton.Select();
                break;
        }

        // This also runs on every Start while something is owned, so the tutorial button reappears
        // and the animator is set to step 4 each time the shop opens.
        if (purchasedObject != 0)
        {
            multiplierPriceText.text = freeText;
            invisiblePriceText.text = freeText;
            shieldPriceText.text = freeText;

            tutorialButton.gameObject.SetActive(true);
            tutorialAnimator.SetInteger("step", 4);
        }
    }

    /// <summary>
    /// The final balance is saved before the animation, so leaving mid-count keeps the charged
    /// amount.
    /// </summary>
    void StartDecrementTotalMoney()
    {
        CustomPlayerPrefs.SetInt("MONEY", finalMoney);

        // After 0.2 s, each repeating call lowers the shown money by one until it reaches
        // finalMoney.
        InvokeRepeating("DecrementTotalMoney", 0.2f, 0.01f);

        // A looping high-pitched money sound plays during the countdown.
        moneySound.pitch = 10.0f;
        moneySound.loop = true;
        moneySound.Play();
    }

    void DecrementTotalMoney()
    {
        if (finalMoney < money)
        {
            money--;
            moneyText.text = money.ToString();
        }
        else
        {
            // Target reached: the loop stops and the sound plays once more at normal pitch as a
            // closing cue.
            CancelInvoke("DecrementTotalMoney");

            moneySound.Stop();
            moneySound.pitch = 1.0f;
            moneySound.loop = false;
            moneySound.Play();
        }
    }
}
