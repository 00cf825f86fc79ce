/*
 * Tests of the whale shop, coin packs, remove-ads and the object shop. Purchases go through
 * OpenIAB.paid, which a test fills with the SKUs treated as paid; a paid consumable is removed
 * from it once consumed.
 */
using System.Collections.Generic;
using OnePF;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	[Fact]
	public void WhaleShopSellsAWhaleForItsPriceOnceTheLevelIsReachedAndStartsWithIt ()
	{
		Menu ();
		PlayerPrefs.SetInt ("MONEY", 400);
		Assert.Contains ("scene: Whales", Run ("tap whaleButton"));
		// One swipe left moves from the owned whale 0 to whale 1 at 100 coins. Buying it leaves
		// 300 coins and adds 1 to WHALES.
		Assert.Contains ("priceText: 100", Run ("swipe left"));
		Assert.Contains ("moneyText: 300", Run ("tap buyButton", "wait 3"));
		Assert.Equal ("0,1", PlayerPrefs.GetString ("WHALES"));
		Assert.Equal (300, PlayerPrefs.GetInt ("MONEY"));

		for (int i = 0; i < 10; i++) Run ("swipe left");
		// Ten more swipes reach whale id 21. Buying it fails, WHALES stays "0,1" and the button
		// gets nomoney.
		Assert.Equal (21, Find<ScrollRectSnap_CS> ("panel").GetCurrentWhaleID ());
		Run ("tap buyButton", "wait 1");
		Assert.Equal ("0,1", PlayerPrefs.GetString ("WHALES"));
		Assert.True ((bool) Find<Animator> ("buyButton").parameters ["nomoney"]);

		for (int i = 0; i < 10; i++) Run ("swipe right");
		// Back at whale 1, start selects it and loads the animator whale1.
		Assert.Contains ("scene: Game", Run ("tap startButton", "wait 0.2"));
		Assert.Equal (1, PlayerPrefs.GetInt ("WHALE_SELECTED"));
		Assert.Equal ("whale1", Find<Animator> ("Ballena").runtimeAnimatorController.name);
	}

	[Fact]
	public void CoinPacksPaidAreAddedAndConsumedUnpaidOnesChangeNothing ()
	{
		Menu ();
		PlayerPrefs.SetInt ("MONEY", 20);
		Assert.Contains ("bronzeMoneyText: 0.99", Run ("tap shopButton"));
		Assert.Contains ("waitText: Please wait...", Run ("tap bronzeButton"));
		Assert.DoesNotContain ("waitText", Run ("wait 1"));
		// An unpaid bronze tap shows the wait text, then changes nothing.
		Assert.Equal (20, PlayerPrefs.GetInt ("MONEY"));
		OpenIAB.paid.Add ("silver_money_pack");
		Run ("tap silverButton", "wait 1");
		// Paid silver adds 300, so 20 becomes 320, and the purchase is consumed, which empties
		// paid.
		Assert.Equal (320, PlayerPrefs.GetInt ("MONEY"));
		Assert.Contains ("moneyText: 320", Run ("wait 4"));
		Assert.Empty (OpenIAB.paid);
		Assert.Contains ("scene: Game", Run ("tap backButton", "wait 0.2"));
	}

	[Fact]
	public void RemoveAdsPaidIsSaved ()
	{
		Menu ();
		OpenIAB.paid.Add ("remove_ads");
		Run ("tap shopButton", "tap adsButton");
		Assert.Contains ("adsMoneyText: Purchased", Run ("wait 1"));
		Assert.Equal (1, PlayerPrefs.GetInt ("REMOVE_ADS"));
		Assert.Contains ("scene: Game", Run ("back", "wait 0.2"));
	}

	[Fact]
	public void WithoutAllFourProductsTheShopSellsNothing ()
	{
		Menu ();
		SplashControllerScript.skus = new List<SkuDetails> { new SkuDetails { Sku = "bronze_money_pack", Price = "0.99" } };
		// With only one SKU in skus, bronze is not interactable, so the shop needs all four
		// products.
		Assert.Contains ("bronzeButton is not interactable", Run ("tap shopButton", "tap bronzeButton"));
	}

	[Fact]
	public void ObjectsSwitchFreelyOnceOneIsOwnedAndTheFirstCostsTwentyCoins ()
	{
		Menu ();
		string shop = Run ("tap objectsButton");
		// Object 3, the shield, is owned from the first launch, so switching to the multiplier
		// (object 1) costs nothing and money stays 0.
		Assert.Contains ("shieldText: Purchased", shop);
		Assert.Contains ("multiplierText: Purchase", shop);
		Assert.Contains ("tutorialText: Your object is used at the start of every run", shop);
		Assert.Contains ("multiplierText: Purchased", Run ("tap multiplierButton"));
		Assert.Equal (1, PlayerPrefs.GetInt ("PURCHASED_OBJECT"));
		Assert.Equal (0, PlayerPrefs.GetInt ("MONEY"));
		Assert.Contains ("scene: Game", Run ("back", "wait 0.2"));

		PlayerPrefs.SetInt ("PURCHASED_OBJECT", 0);
		// With no object and no coins, the invisible button (object 2) opens the Shop scene
		// instead. With 25 coins it costs 20, leaving 5.
		Assert.Contains ("scene: Shop", Run ("tap objectsButton", "tap invisibleButton", "wait 0.2"));
		PlayerPrefs.SetInt ("MONEY", 25);
		Run ("tap backButton", "wait 0.2", "tap objectsButton", "tap invisibleButton");
		Assert.Equal (2, PlayerPrefs.GetInt ("PURCHASED_OBJECT"));
		Assert.Equal (5, PlayerPrefs.GetInt ("MONEY"));
		Assert.Contains ("moneyText: 5", Run ("wait 1"));
	}
}
