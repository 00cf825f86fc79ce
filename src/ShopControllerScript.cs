/*
 * Runs the in-app purchase store screen: Start shows the saved coins and level, wires each button
 * to an OpenIAB purchase or restore request, and fills in prices from the SKU list that
 * SplashControllerScript collected earlier. Store results arrive through OpenIABEventManager
 * events, which are subscribed in Start and removed in both Hide and OnDisable, so the handlers
 * are detached before the scene changes. A successful coin pack saves the new total at once and
 * then counts the displayed number up toward it, while remove_ads is stored as a flag. Each
 * request shows the wait text, and each success or failure callback hides it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using OnePF;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using SmartLocalization;

public class ShopControllerScript: MonoBehaviour {

	private LanguageManager languageManager;
	public Button backButton;
	public Text moneyText;
	public Text levelText;
	public Button bronzeButton;
	public Text bronzeMoneyText;
	public Button silverButton;
	public Text silverMoneyText;
	public Button goldButton;
	public Text goldMoneyText;
	public Button adsButton;
	public Text adsMoneyText;
	public Text noAdsText;
	public Text waitText;
	public Button restoreButton;
	public Text restoreText;
	public GanarMonedasScript ganarMonedasScript;
	public AudioSource sound;

	/// <summary>
	/// Coin count currently on screen; it lags behind finalMoney while the count-up runs.
	/// </summary>
	private int money;
	/// <summary>
	/// Target total after a purchase, written to storage before the display starts counting toward
	/// it.
	/// </summary>
	private int finalMoney;
	
	void Awake() {
		
		Application.targetFrameRate = 600;
	}
	
	void Start() {
		restoreButton.gameObject.SetActive (false);
		languageManager = LanguageManager.Instance;
		
		money = CustomPlayerPrefs.GetInt ("MONEY");
		moneyText.text = money.ToString ();
		
		int level = CustomPlayerPrefs.GetInt ("LEVEL");
		// A stored level of 0 means none was saved yet, so it is shown as 1.
		level = (level == 0) ? 1 : level;
		levelText.text = level.ToString ();

		waitText.text = languageManager.GetTextValue ("pleasewait");

		// Leaving goes through Hide, so the store handlers are removed before the Game scene
		// loads.
		backButton.GetComponent<Button> ().onClick.AddListener (() => {
			
			Invoke ("Hide", 0.1F);
		});

		bronzeButton.GetComponent<Button> ().onClick.AddListener (() => {

			OpenIAB.purchaseProduct ("bronze_money_pack");
			waitText.gameObject.SetActive(true);
			sound.Play();
		});

		silverButton.GetComponent<Button> ().onClick.AddListener (() => {

			OpenIAB.purchaseProduct ("silver_money_pack");
			waitText.gameObject.SetActive(true);
			sound.Play();
		});

		goldButton.GetComponent<Button> ().onClick.AddListener (() => {

			OpenIAB.purchaseProduct ("gold_money_pack");
			waitText.gameObject.SetActive(true);
			sound.Play();
		});

		noAdsText.text = languageManager.GetTextValue ("noads");

		adsButton.GetComponent<Button> ().onClick.AddListener (() => {

			sound.Play();
			OpenIAB.purchaseProduct ("remove_ads");
			waitText.gameObject.SetActive(true);

		});

		restoreText.text = languageManager.GetTextValue ("restore");

		restoreButton.GetComponent<Button> ().onClick.AddListener (() => {
			
			sound.Play();
			OpenIAB.restoreTransactions();
			waitText.gameObject.SetActive(true);
			
		});

		// Removing a handler that is no longer attached has no effect, so both Hide and OnDisable
		// can unsubscribe without harm.
		OpenIABEventManager.purchaseSucceededEvent += OnPurchaseSuccededEvent;
		OpenIABEventManager.purchaseFailedEvent += OnPurchaseFailedEvent;
		OpenIABEventManager.restoreSucceededEvent += OnRestoreSucceededEvent;
		OpenIABEventManager.transactionRestoredEvent += OnTransactionRestoredEvent;
		OpenIABEventManager.restoreFailedEvent += OnRestoreFailedEvent;

		// Static list filled by the splash scene's inventory query; it stays null if that query
		// never succeeded, and the purchase buttons are then disabled below.
		List<SkuDetails> skus = SplashControllerScript.skus;

		Dictionary<string, string> products = new Dictionary<string, string>();
		
		if (skus != null) {
			foreach (SkuDetails details in skus)
			{
				products.Add(details.Sku, details.Price);
			}
		}
		
		
		// Prices are shown only when exactly four SKUs came back, matching the four product ids
		// looked up below; any other count disables every purchase button.
		if (products.Count == 4) {
			bronzeMoneyText.text = products["bronze_money_pack"];
			silverMoneyText.text = products["silver_money_pack"];
			goldMoneyText.text = products["gold_money_pack"];
			
			if (CustomPlayerPrefs.GetInt("REMOVE_ADS") == 1) {
				
				adsMoneyText.text = languageManager.GetTextValue ("purchased");
				// Turning off the Button component stops clicks, while the button stays on screen
				// showing the purchased text.
				adsButton.enabled = false;
			}
			else {
				
				adsMoneyText.text = products["remove_ads"];
			}
			
		}
		else {
			bronzeButton.interactable = false;
			silverButton.interactable = false;
			goldButton.interactable = false;
			adsButton.interactable = false;
		}
		
		
		
	}
	
	void Update() {
		
		if (Input.GetKeyDown (KeyCode.Escape)) {
			
			Invoke ("Hide", 0.1F);
		}
	}
	
	void Hide()
	{
		OpenIABEventManager.purchaseSucceededEvent -= OnPurchaseSuccededEvent;
		OpenIABEventManager.purchaseFailedEvent -= OnPurchaseFailedEvent;
		OpenIABEventManager.restoreSucceededEvent -= OnRestoreSucceededEvent;
		OpenIABEventManager.transactionRestoredEvent -= OnTransactionRestoredEvent;
		OpenIABEventManager.restoreFailedEvent -= OnRestoreFailedEvent;
		
		SceneManager.LoadScene ("Game");
	}
	
	void StartIncrementTotalMoney()
	{
		CustomPlayerPrefs.SetInt ("MONEY", finalMoney);
		// Adds one coin every 0.01 seconds after a 0.2 second wait; with 50 coins and the 100-coin
		// bronze pack, the display steps 51, 52 … 150 and then stops.
		InvokeRepeating ("IncrementTotalMoney", 0.2F, 0.01F);
		ganarMonedasScript.StartAnimation ();
	}
	
	void IncrementTotalMoney()
	{
		// When the display reaches finalMoney, the animation and the repeating call both stop.
		if (finalMoney > money) {
			
			money++;
			moneyText.text = money.ToString ();
		}
		else{
			
			ganarMonedasScript.StopAnimation ();
			CancelInvoke ("IncrementTotalMoney");
		}
	}
	
	void OnPurchaseSuccededEvent(Purchase purchase)
	{
		waitText.gameObject.SetActive (false);
		
		switch (purchase.Sku) {
		case "bronze_money_pack":
			finalMoney = money + 100;
			StartIncrementTotalMoney();
			// Consuming after crediting lets the same pack be bought again.
			OpenIAB.consumeProduct(purchase);
			
			// Bronze and silver return here, so only gold and remove_ads reach the analytics event
			// below.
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
			
		case "remove_ads":
			CustomPlayerPrefs.SetInt("REMOVE_ADS", 1);
			adsMoneyText.text = languageManager.GetTextValue ("purchased");
			break;
		}
		
		Analytics.CustomEvent ("QuickStorePurchase", new Dictionary<string, object> {
			
			{ "item", purchase.Sku }
		});
	}
	
	void OnPurchaseFailedEvent(int i, string str)
	{
		waitText.gameObject.SetActive (false);
	}
	
	void OnRestoreSucceededEvent()
	{
		waitText.gameObject.SetActive (false);
	}
	
	void OnTransactionRestoredEvent(string sku)
	{
		// Only remove_ads changes anything on restore; any other SKU is ignored.
		switch (sku) {
		case "remove_ads":
			CustomPlayerPrefs.SetInt("REMOVE_ADS", 1);
			break;
		}
	}
	
	void OnRestoreFailedEvent(string str)
	{
		waitText.gameObject.SetActive (false);
	}
	
	void OnDisable()
	{
		OpenIABEventManager.purchaseSucceededEvent -= OnPurchaseSuccededEvent;
		OpenIABEventManager.purchaseFailedEvent -= OnPurchaseFailedEvent;
		OpenIABEventManager.restoreSucceededEvent -= OnRestoreSucceededEvent;
		OpenIABEventManager.transactionRestoredEvent -= OnTransactionRestoredEvent;
		OpenIABEventManager.restoreFailedEvent -= OnRestoreFailedEvent;
	}
}
