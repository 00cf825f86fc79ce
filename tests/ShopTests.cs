using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
	[Fact]
	public void WhaleShopSellsAWhaleForItsPriceOnceTheLevelIsReachedAndStartsWithIt ()
	{
		Menu ();
		PlayerPrefs.SetInt ("MONEY", 400);
		Assert.Contains ("scene: Whales", Run ("tap whaleButton"));
		Assert.Contains ("priceText: 100", Run ("swipe left"));
		Assert.Contains ("moneyText: 300", Run ("tap buyButton", "wait 3"));
		Assert.Equal ("0,1", PlayerPrefs.GetString ("WHALES"));
		Assert.Equal (300, PlayerPrefs.GetInt ("MONEY"));

		for (int i = 0; i < 10; i++) Run ("swipe left");
		Assert.Equal (21, Find<ScrollRectSnap_CS> ("panel").GetCurrentWhaleID ());
		Run ("tap buyButton", "wait 1");
		Assert.Equal ("0,1", PlayerPrefs.GetString ("WHALES"));
		Assert.True ((bool) Find<Animator> ("buyButton").parameters ["nomoney"]);

		for (int i = 0; i < 10; i++) Run ("swipe right");
		Assert.Contains ("scene: Game", Run ("tap startButton", "wait 0.2"));
		Assert.Equal (1, PlayerPrefs.GetInt ("WHALE_SELECTED"));
		Assert.Equal ("whale1", Find<Animator> ("Ballena").runtimeAnimatorController.name);
	}
}
