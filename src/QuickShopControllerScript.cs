/*
 * Sells three coin packs through OpenIAB and counts the balance upward after a successful
 * purchase. Start reads prices from the SKU list held by SplashControllerScript and subscribes to
 * the purchase success and failure events; OnDisable unsubscribes them. A tap starts a purchase
 * and shows the wait text until either event arrives. On success the new balance is saved at once
 * and the product is consumed. The shown count then rises one unit per repeating invoke while
 * ganarMonedasScript animates.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using OnePF;
using System.Collections.Generic;

public class QuickShopControllerScript : MonoBehaviour
{

    public Text moneyText;

    public Button bronzeButton;
    public Text bronzeMoneyText;
    public Button silverButton;
    public Text silverMoneyText;
    public Button goldButton;
    public Text goldMoneyText;

    public Text waitText;

    public GanarMonedasScript ganarMonedasScript;

    public AudioSource sound;

    private int money;
    private int finalMoney;

    private static Dictionary<string, int> lb;

    void Awake()
    {
        Application.targetFrameRate = 600;
    }

    void Start()
    {
        SmartLocalization.LanguageManager languageManager = SmartLocalization.LanguageManager.Instance;
        waitText.text = languageManager.GetTextValue("pleasewait");

        bronzeButton.GetComponent<Button>().onClick.AddListener(() => {
            OpenIAB.purchaseProduct("bronze_money_pack", string.Empty);
            waitText.gameObject.SetActive(true);
            sound.Play();
        });

        silverButton.GetComponent<Button>().onClick.AddListener(() => {
            OpenIAB.purchaseProduct("silver_money_pack", string.Empty);
            waitText.gameObject.SetActive(true);
            sound.Play();
        });

        goldButton.GetComponent<Button>().onClick.AddListener(() => {
            OpenIAB.purchaseProduct("gold_money_pack", string.Empty);
            waitText.gameObject.SetActive(true);
            sound.Play();
        });

        OpenIABEventManager.purchaseSucceededEvent += OnPurchaseSuccededEvent;
        OpenIABEventManager.purchaseFailedEvent += OnPurchaseFailedEvent;

        
        List<SkuDetails> availableSkus = SplashControllerScript.skus;

        Dictionary<string, string> skus = new Dictionary<string, string>();
        // With no SKU list the dictionary stays empty, which falls through to disabling the
        // buttons.
        if (availableSkus != null)
        {
            foreach (SkuDetails skudetails in availableSkus)
            {
                // Dictionary.Add throws if the list repeats a SKU.
                skus.Add(skudetails.Sku, skudetails.Price);
            }
        }

        // Prices are shown only when exactly four SKUs arrived. Any other count, including none,
        // leaves all three buttons non-interactable.
        if (skus.Count == 4)
        {
            bronzeMoneyText.text = skus["bronze_money_pack"];
            silverMoneyText.text = skus["silver_money_pack"];
            goldMoneyText.text = skus["gold_money_pack"];
        }
        else
        {
            bronzeButton.interactable = false;
            silverButton.interactable = false;
            goldButton.interactable = false;
        }
    }

    /// <summary>
    /// Saves finalMoney before animating, so the purchased coins are kept even if the scene closes
    /// mid-count.
    /// </summary>
    void StartIncrementTotalMoney()
    {
        CustomPlayerPrefs.SetInt("MONEY", finalMoney);

        InvokeRepeating("IncrementTotalMoney", 0.2f, 0.01f);

        ganarMonedasScript.StartAnimation();
    }

    /// <summary>
    /// Called repeatedly every 0.01 s after a 0.2 s delay. It adds one per call until money reaches
    /// finalMoney, then stops the animation and cancels itself.
    /// </summary>
    void IncrementTotalMoney()
    {
        if (finalMoney > money)
        {
            money++;
            moneyText.text = money.ToString();
        }
        else
        {
            ganarMonedasScript.StopAnimation();
            CancelInvoke("IncrementTotalMoney");
        }
    }

    /// <summary>
    /// The balance is reread from storage so the pack adds to the saved amount. For example, 50
    /// saved plus silver gives finalMoney 350, and the display counts 50 up to 350.
    /// </summary>
    void OnPurchaseSuccededEvent(Purchase purchase)
    {
        waitText.gameObject.SetActive(false);
        money = CustomPlayerPrefs.GetInt("MONEY");
        switch (purchase.Sku)
        {
            case "bronze_money_pack":
                finalMoney = money + 100;

                StartIncrementTotalMoney();
                // Consuming the purchase lets the same pack be bought again.
                OpenIAB.consumeProduct(purchase);
                return;
            case "silver_money_pack":
                finalMoney = money + 300;

                StartIncrementTotalMoney();
                OpenIAB.consumeProduct(purchase);
                return;
            case "gold_money_pack":
                finalMoney = money + 1000;

                StartIncrementTotalMoney();
                OpenIAB.consumeProduct(purchase);
                break;
            default:
                break;
        }
        UnityEngine.Analytics.Analytics.CustomEvent("QuickStorePurchase", new Dictionary<string, object>
        {
            { "item", purchase.Sku }
        });
    }

    /// <summary>
    /// A failure only hides the wait text; the error code and message are ignored.
    /// </summary>
    void OnPurchaseFailedEvent(int i, string str)
    {
        waitText.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        OpenIABEventManager.purchaseSucceededEvent -= OnPurchaseSuccededEvent;
        OpenIABEventManager.purchaseFailedEvent -= OnPurchaseFailedEvent;
    }
}
