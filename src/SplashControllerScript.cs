/*
 * Bootstraps the game from the splash scene and then persists as a single instance: Awake picks
 * the UI language from the system language, keeps the first instance with DontDestroyOnLoad and
 * signs in to the platform game service. Start applies the saved sound setting, seeds first-run
 * preferences and initializes the ad networks, Batch offers and OpenIAB billing. Once billing
 * support is reported, an inventory query fills the static skus list that the shop reads. LoadAd
 * prepares an interstitial on every third call, and ShowAd shows it and rotates through AdMob,
 * AppLovin and Chartboost in turn. Batch rewards reach other scenes through static fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using OnePF;
using GoogleMobileAds.Api;
using ChartboostSDK;
using UnityEngine.SceneManagement;
using SmartLocalization;

public class SplashControllerScript: MonoBehaviour {

	private LanguageManager languageManager;
	public Batch.BatchPlugin BatchPlugin;
	/// <summary>
	/// Set by BatchRedeemAutomaticOffer when an offer grants no-ads or gold; Start clears it on
	/// each launch.
	/// </summary>
	public static bool batchUnlock;
	public static int batchGold;
	public static string batchText;
	public static bool batchNoAds;
	public Sprite[] cartelSprites;
	public Sprite[] mountains1;
	public Sprite[] clouds1;
	public Sprite[] mountains2;
	public Sprite[] clouds2;
	public Sprite[] mountains3;
	public Sprite[] clouds3;
	public Sprite[] mountains4;
	public Sprite[] clouds4;
	public Sprite[] mountains5;
	public Sprite[] clouds5;
	public Sprite[] mountains6;
	public Sprite[] clouds6;
	public Sprite[] mountains7;
	public Sprite[] clouds7;
	public Sprite[] mountains8;
	public Sprite[] clouds8;
	public Sprite[] sunSprite;
	public Sprite[] whaleSprite;
	public RuntimeAnimatorController[] whaleControllers;
	public Sprite[] aletaSprite;
	public Sprite[] colaSprite;
	public Sprite[] complementoSprite;
	private InterstitialAd interstitial;
	private bool showAds;
	private string adMobId;
	private bool showCBAds;
	/// <summary>
	/// The single surviving instance across scene loads; the static DisableAudioListener reaches it
	/// through this field.
	/// </summary>
	public static SplashControllerScript instance = null;
	private enum AdType
	{
		ADMOB,
		APPLOVIN,
		CHARTBOOST
	}
	/// <summary>
	/// Network whose turn comes next in ShowAd; it cycles ADMOB, APPLOVIN, CHARTBOOST and back.
	/// </summary>
	private AdType adType;

	/// <summary>
	/// Filled by OnQueryInventorySucceededEvent and read by ShopControllerScript.Start; null until
	/// that query succeeds.
	/// </summary>
	public static List<SkuDetails> skus;


	void Awake() {

		Application.targetFrameRate = 600;

		languageManager = LanguageManager.Instance;
		
		List<SmartCultureInfo> supportedLanguages = languageManager.GetSupportedLanguages();
		string systemLanguage = Application.systemLanguage.ToString ();
		
		// The system language enum name is compared with each supported culture's English name;
		// with no match the current language stays, and with several matches the last one wins.
		foreach (SmartCultureInfo sci in supportedLanguages)
		{
			if (systemLanguage == sci.englishName)
			{
				languageManager.ChangeLanguage (sci.languageCode);
			}
		}


		// if the instance variable is unset, then set it to THIS object
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad (this.gameObject);
			DontDestroyOnLoad (languageManager);
		}
		// if the instance is already set to something that is NOT this object, destroy ourselves (as it is a useless duplicate that is just eating resources)
		else
		{
			// Destroys only this component, not its game object.
			Destroy (this);
			// The language manager is the singleton that the surviving instance keeps using, so it
			// is destroyed only when it is another one.
			if (languageManager != instance.languageManager) {
				Destroy (languageManager);
			}
		}

		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.tvOS) {
			
			AppleStoreUtil.Authenticate ();
			
		} else if (Application.platform == RuntimePlatform.Android) {
			
			GooglePlayGames.PlayGamesPlatform.Activate();
		}
	}

	void Start() {

		if (CustomPlayerPrefs.GetString ("PLAYER_SOUND").Equals ("SOUND_OFF")) {
						
			AudioListener.volume = 0;
		} else {

			AudioListener.volume = 1;
		}
		
		// FIRST_PLAY reads 0 only when nothing was stored, so the first launch wipes and seeds
		// defaults, and later launches turn the tutorial off.
		if (CustomPlayerPrefs.GetInt ("FIRST_PLAY") == 0) {
			
			Reset();
		}
		else {
			
			CustomPlayerPrefs.SetInt ("TUTORIAL", 0);
		}
		
		int firstObject = CustomPlayerPrefs.GetInt ("FIRST_OBJECT");
		
		// Runs once: on the first launch Reset has just cleared everything, so PURCHASED_OBJECT
		// becomes 3 and FIRST_OBJECT is marked so later launches skip this.
		if (firstObject == 0) {
			
			CustomPlayerPrefs.SetInt ("FIRST_OBJECT", 1);
			CustomPlayerPrefs.SetInt ("PURCHASED_OBJECT", 3);
		}
		
		// Restarting the counter at 0 makes the first LoadAd call of each session prepare an ad.
		CustomPlayerPrefs.SetInt ("SHOW_ADS", 0);
		CustomPlayerPrefs.SetInt ("BATCH_UNLOCK", 0);

		batchUnlock = false;
		
		GooglePlayServicesUtil.Authenticate ();


		Vungle.init("YOUR_VUNGLE_ANDROID_APP_ID", "YOUR_VUNGLE_IOS_APP_ID", string.Empty);
		AppLovin.SetSdkKey ("YOUR_APPLOVIN_SDK_KEY");
		AppLovin.InitializeSdk ();

		// Handlers are attached and SKUs mapped before OpenIAB.init, so they are in place when
		// billing support is reported.
		OpenIABEventManager.billingSupportedEvent += OnBillingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent += OnBillingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent += OnQueryInventorySucceededEvent;
		
		OpenIAB.mapSku("bronze_money_pack", OpenIAB_Android.STORE_GOOGLE, "bronze_money_pack");
		OpenIAB.mapSku("silver_money_pack", OpenIAB_Android.STORE_GOOGLE, "silver_money_pack");
		OpenIAB.mapSku("gold_money_pack", OpenIAB_Android.STORE_GOOGLE, "gold_money_pack");
		OpenIAB.mapSku("remove_ads", OpenIAB_Android.STORE_GOOGLE, "remove_ads");
		Options opt = new Options ();
		opt.checkInventory = true;
		opt.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT;
		opt.availableStoreNames = new string[]{OpenIAB_Android.STORE_GOOGLE};
		opt.prefferedStoreNames = new string[]{OpenIAB_Android.STORE_GOOGLE};
		opt.storeKeys.Add (OpenIAB_Android.STORE_GOOGLE, "YOUR_GOOGLE_PLAY_LICENSE_KEY");
		opt.verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING;
		OpenIAB.init (opt);
		
		BatchPlugin.Push.GCMSenderID = "YOUR_GCM_SENDER_ID";
		BatchPlugin.Unlock.RedeemAutomaticOffer += this.BatchRedeemAutomaticOffer;
		Batch.Config config = new Batch.Config();
		config.IOSAPIKey = "YOUR_BATCH_IOS_API_KEY";
		config.AndroidAPIKey = "YOUR_BATCH_ANDROID_API_KEY";
		BatchPlugin.Push.Setup();
		BatchPlugin.StartPlugin(config);

		if (interstitial != null) {

			interstitial.Destroy ();
		}

		// With ads removed, interstitial stays null; LoadAd checks the same flag and leaves
		// showAds false, so ShowAd never touches it while the flag stays set.
		if (CustomPlayerPrefs.GetInt ("REMOVE_ADS") == 0) {


						adMobId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

						interstitial = new InterstitialAd (adMobId);

						Chartboost.setAutoCacheAds (true);

						adType = AdType.ADMOB;
				}
	}

	void Reset() {
		
		// All saved values are wiped, including money and purchase flags, before the defaults are
		// written.
		CustomPlayerPrefs.DeleteAll ();
		
		CustomPlayerPrefs.SetInt ("FIRST_PLAY", 1);
		CustomPlayerPrefs.SetInt ("TUTORIAL", 1);
		CustomPlayerPrefs.SetFloat ("MULTIPLIER", 1F);
		CustomPlayerPrefs.SetInt ("LEVEL", 1);
		CustomPlayerPrefs.SetString ("WHALES", "0");
		CustomPlayerPrefs.SetString ("NEW_GAME", "NEW_GAME_PLAY");
		CustomPlayerPrefs.SetString ("PLAYER_SOUND", "SOUND_ON");
		CustomPlayerPrefs.SetString ("PLAYER_REMINDERS", "REMINDERS_ON");
	}

	/// <summary>
	/// Queries the four SKUs mapped in Start; the result arrives in OnQueryInventorySucceededEvent.
	/// </summary>
	void OnBillingSupportedEvent() {
		OpenIAB.queryInventory(new string[]{"bronze_money_pack", "silver_money_pack", "gold_money_pack", "remove_ads"});
	}

	void OnBillingNotSupportedEvent(string error)
	{
		Debug.Log("OnBillingNotSupportedEvent: " + error );
	}
	
	void OnQueryInventorySucceededEvent(Inventory inventory) {

		if (inventory != null) {
			
			// A remove_ads purchase found in the store inventory sets the flag again even if local
			// preferences were wiped.
			if (inventory.HasPurchase ("remove_ads")) {
				
				CustomPlayerPrefs.SetInt ("REMOVE_ADS", 1);
			}
			
			skus = inventory.GetAllAvailableSkus();
		}
	}

	/// <summary>
	/// Turns off the listener, camera and CameraSizeScript on the persistent object; does nothing
	/// when no instance exists.
	/// </summary>
	public static void DisableAudioListener() {
		if (instance != null) {
			
			instance.GetComponent<AudioListener>().enabled = false;
			instance.GetComponent<Camera>().enabled = false;
			instance.GetComponent<CameraSizeScript>().enabled = false;
		}
	}
	
	void BatchRedeemAutomaticOffer(Batch.Offer offer)
	{
		
		// Only the NO_ADS feature and the GOLD resource are read, and other references are
		// ignored; a null or empty value leaves batchText empty.
		foreach (Batch.Feature feature in offer.Features)
		{
			
			string reference = feature.Reference;
			
			string value = feature.Value;
			
			switch (reference)
			{
				
				case "NO_ADS":
					
					batchNoAds = true;
					
					if (value != null && value != String.Empty) {
						
						batchText = value;
					}
					else{
						
						batchText = String.Empty;
					}
					
					break;
					
			}
		}
		
		foreach (Batch.Resource resource in offer.Resources)
		{
			
			string reference = resource.Reference;
			
			int quantity = resource.Quantity;

			switch (reference)
			{
				
				case "GOLD":
					
					batchGold = quantity;
					
					break;
			}
		}
		
		// BATCH_UNLOCK is raised only when the offer granted no-ads or a positive amount of gold.
		if (batchNoAds || batchGold > 0) {
			
			CustomPlayerPrefs.SetInt ("BATCH_UNLOCK", 1);
			batchUnlock = true;
		}
	}

	void LoadAd() {

		if (CustomPlayerPrefs.GetInt ("REMOVE_ADS") == 0) {
						
						int showAdsCount = CustomPlayerPrefs.GetInt ("SHOW_ADS");
			
						// SHOW_ADS cycles 0, 1, 2, 0 and an ad is prepared only when it reads 0,
						// so of three calls in a row only the first prepares one.
						showAds = showAdsCount == 0;
			
						if (showAds) {
								switch (adType) {
								case AdType.ADMOB:

										
										// An interstitial that has not loaded is replaced and
										// requested again; a loaded one is kept for ShowAd.
										if (!interstitial.IsLoaded()) {
											
											interstitial.Destroy ();
											interstitial = new InterstitialAd (adMobId);
											
											AdRequest request = new AdRequest.Builder().Build();
											
											interstitial.LoadAd(request);
										}
				
										break;

								case AdType.APPLOVIN:
										if (!AppLovin.HasPreloadedInterstitial () ) {
												
												AppLovin.PreloadInterstitial ();
										}
										
										break;
										
								case AdType.CHARTBOOST:
										
										// Chartboost caches by itself since Start, so here only
										// permission to display is granted through
										// shouldDisplayInterstitial.
										showCBAds = true;
										
										break;
										
								default:
										
										break;
								}
						}
			
						int valor = (showAdsCount == 2) ? 0 : showAdsCount + 1;
						CustomPlayerPrefs.SetInt ("SHOW_ADS", valor);
				} else {

					showAds = false;
				}
	}
	
	/// <summary>
	/// Shows what the previous LoadAd prepared, then calls LoadAd for the next turn; the network
	/// advances whether or not its ad was ready, from AdMob to AppLovin, from AppLovin to
	/// Chartboost and from Chartboost back to AdMob.
	/// </summary>
	public void ShowAd() {
		
		if (showAds) {
			
			switch (adType) {
			
			case AdType.ADMOB:

					if (interstitial.IsLoaded()) {
						
						interstitial.Show();
						adType = AdType.APPLOVIN;

					} else {
						
						adType = AdType.APPLOVIN;
					}
					
					break;

			case AdType.APPLOVIN:
				
				if (AppLovin.HasPreloadedInterstitial() ) {

						AppLovin.ShowInterstitial();
						adType = AdType.CHARTBOOST;
						
					} else {

						adType = AdType.CHARTBOOST;
					}

				break;
				
			case AdType.CHARTBOOST:
				
				Chartboost.showInterstitial (CBLocation.Default);
				adType = AdType.ADMOB;
				
				break;
				
			default:
					
					break;
			}
		}
		
		LoadAd ();
	}
	
	public void StopChartboostAd() {

			// Clears the Chartboost permission unless Chartboost is the network whose turn is
			// next.
			if (adType != AdType.CHARTBOOST) {
					
					showCBAds = false;
			}

	}
	
	/// <summary>
	/// Chartboost calls this before displaying an interstitial, and false blocks the display.
	/// </summary>
	private bool shouldDisplayInterstitial(CBLocation location) {
		
		return showCBAds;
	}


	void OnEnable() {
		
		Chartboost.shouldDisplayInterstitial += shouldDisplayInterstitial;
	}

	void OnDisable() {
        
		Chartboost.shouldDisplayInterstitial -= shouldDisplayInterstitial;
    }
	


}
