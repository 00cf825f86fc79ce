/*
 * Tests of what the game-over screen offers a returning player: the timed gift, paid and video
 * continues, coin videos, rating, a new whale and the points to the next level. Returning saves
 * the prefs and restarts so they take effect. GameOverOffering replays runs until the wanted text
 * shows. Controller looks up the game controller each time it is read.
 */
using System;
using OnePF;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OfferTests : GameTest
{
	// A returning player with coins and no object; the gift comes due in 8 h unless it is due now.
	private void Returning (int money, bool giftDue = false)
	{
		Menu ();
		PlayerPrefs.SetInt ("PURCHASED_OBJECT", 0);
		PlayerPrefs.SetInt ("MONEY", money);
		DateTime gift = DateTime.Now.AddHours (8);
		PlayerPrefs.SetInt ("GIFT_YEAR", gift.Year);
		PlayerPrefs.SetInt ("GIFT_MONTH", gift.Month);
		PlayerPrefs.SetInt ("GIFT_DAY", giftDue ? 0 : gift.Day);
		PlayerPrefs.SetInt ("GIFT_HOUR", gift.Hour);
		PlayerPrefs.SetInt ("GIFT_MINUTES", gift.Minute);
		Start ();
		Run ("wait 2");
	}

	// Plays runs to game over until the offer shows; the fixed seed repeats the draws. A run of 7 s passes
	// one enemy, of 60 s ten.
	private string GameOverOffering (string offer, int seconds = 7)
	{
		// Thirty runs bound the search; if the offer never appears, the exception fails the test
		// instead of looping forever.
		for (int i = 0; i < 30; i++)
		{
			string shown = Run ("tap startButton", "wait " + seconds, "hit BallenaEnemigo", "wait 1");
			if (shown.Contains (offer)) return shown;
		}
		throw new Exception ("no game over offered " + offer);
	}

	private GameControllerScript Controller { get { return Find<GameControllerScript> ("gameController"); } }

	[Fact]
	public void TheDueGiftGivesFiftyCoinsAndSchedulesTheNextInEightHours ()
	{
		Returning (0, giftDue: true);
		Assert.Contains ("giftText: Get your free gift!", GameOverOffering ("giftText"));
		// After the gift is taken the text shows the next one eight hours away; the reminder's
		// 28800 s is the same eight hours.
		Assert.Contains ("giftText: Next gift in 8 hours", Run ("tap giftButton"));
		Assert.Contains ("moneyText: 50", Run ("wait 2"));
		Assert.Equal (50, PlayerPrefs.GetInt ("MONEY"));
		Assert.Matches ("LocalNotification 1 every 28800 s: .*: Your free gift is ready!", Log);
		Assert.Contains ("is disabled", Run ("tap giftButton"));
		// By the next game over some time has passed, so the countdown is below eight hours and
		// the gift button stays disabled.
		Assert.Contains ("giftText: Next gift in 7H:5", GameOverOffering ("giftText"));
		Assert.Contains ("is disabled", Run ("tap giftButton"));
	}

	[Fact]
	public void APaidContinueCostsTheScoreRoundedDownAndGoesOnWithTheScore ()
	{
		Returning (25);
		// A 60 s run passes ten enemies for a score of 10, so the continue costs 10 coins: 25
		// leaves 15. One more enemy passed in 6 s then makes 11.
		Assert.Contains ("continueMoneyText: 10", GameOverOffering ("continueMoneyText", 60));
		Run ("tap continueButton", "wait 0.1");
		Assert.Equal (GameState.PLAY, Controller.GetGameState ());
		Assert.Equal (15, PlayerPrefs.GetInt ("MONEY"));
		Assert.Contains ("scoreText: 11", Run ("wait 6"));
	}

	[Fact]
	public void APaidContinueShortOfCoinsOpensTheQuickShop ()
	{
		Returning (5);
		GameOverOffering ("continueMoneyText", 60);
		// With 5 coins the continue opens the quick shop. An unpaid bronze pack shows the wait
		// text, clears it within 1 s and changes neither the coins nor the state.
		Assert.Contains ("waitText: Please wait...", Run ("tap continueButton", "wait 0.1", "tap bronzeButton"));
		Assert.DoesNotContain ("waitText", Run ("wait 1"));
		Assert.Equal (GameState.NONE, Controller.GetGameState ());
		Assert.Equal (5, PlayerPrefs.GetInt ("MONEY"));
		OpenIAB.paid.Add ("bronze_money_pack");
		Run ("tap bronzeButton", "wait 1");
		// Once paid, bronze adds 100 coins, so 5 becomes 105.
		Assert.Equal (105, PlayerPrefs.GetInt ("MONEY"));
		Assert.Contains ("moneyText: 105", Run ("wait 2"));
	}

	[Fact]
	public void AWatchedVideoContinuesTheRunOrGivesTenCoinsAndPausesTheVideos ()
	{
		Returning (0);
		GameOverOffering ("continueVideoText");
		Run ("tap continueVideoButton", "wait 0.1");
		Assert.Equal (GameState.PLAY, Controller.GetGameState ());
		// The continue video sets SHOW_VIDEO_ADS to 1. The test resets it to 0 and restarts before
		// looking for the coin-video offer.
		Assert.Equal (1, PlayerPrefs.GetInt ("SHOW_VIDEO_ADS"));
		Run ("hit BallenaEnemigo", "wait 1");
		PlayerPrefs.SetInt ("SHOW_VIDEO_ADS", 0);
		Start ();
		Run ("wait 2");
		Assert.Contains ("earnCoinsText: Watch a video: +10 coins", GameOverOffering ("earnCoinsText", 20));
		Assert.Contains ("earnCoinsText: +10 coins", Run ("tap earnCoinsButton"));
		Assert.Contains ("moneyText: 10", Run ("wait 1"));
	}

	[Fact]
	public void AppLovinAndVungleRewardMessagesReachTheSameReward ()
	{
		Returning (0);
		Run ("tap startButton", "wait 7", "hit BallenaEnemigo", "wait 1");
		// The two AppLovin events together give the continue reward and put the state back to
		// INIT. The Vungle call reaches the same state after the next game over.
		Controller.gameObject.SendMessage ("onAppLovinEventReceived", "REWARDAPPROVEDINFO");
		Controller.gameObject.SendMessage ("onAppLovinEventReceived", "HIDDENREWARDED");
		Assert.Equal (GameState.INIT, Controller.GetGameState ());
		Run ("wait 0.1", "hit BallenaEnemigo", "wait 1");
		Vungle.playAdWithOptions (null);
		Assert.Equal (GameState.INIT, Controller.GetGameState ());
	}

	[Fact]
	public void RatingOpensTheStoreAndPaysFiftyCoinsOnce ()
	{
		Returning (0);
		GameOverOffering ("rateUsText", 20);
		// Counting the "Analytics GameOver" lines records how many game overs it took to reach the
		// rating offer, so the same number can be replayed after the restart.
		int overs = Log.Split ("Analytics GameOver").Length - 1;
		Run ("tap rateUsButton", "wait 2");
		Assert.Contains ("Application.OpenURL: market://details?id=", Log);
		// Rating pays 50 coins and stores RATE1.2.1 as 1.
		Assert.Equal (50, PlayerPrefs.GetInt ("MONEY"));
		Assert.Equal (1, PlayerPrefs.GetInt ("RATE1.2.1"));
		Assert.Contains ("rateUsText: Thanks!", Run ("wait 1"));

		// The same runs again: the game over that offered the rating offers the coin video instead.
		Start ();
		Run ("wait 2");
		string shown = null;
		for (int i = 0; i < overs; i++) shown = Run ("tap startButton", "wait 20", "hit BallenaEnemigo", "wait 1");
		// The last replayed game over is the one that offered the rating; with rating done, it
		// offers the coin video instead.
		Assert.DoesNotContain ("rateUsText", shown);
		Assert.Contains ("earnCoinsText: Watch a video: +10 coins", shown);
	}

	[Fact]
	public void TheNewWhaleOfferOpensTheWhaleShopAtThatWhale ()
	{
		Returning (150);
		GameOverOffering ("newWhaleText");
		// The offer opens the whale shop at whale 1, priced at 100 coins.
		Assert.Contains ("priceText: 100", Run ("tap newWhaleButton"));
		Assert.Equal (1, Find<ScrollRectSnap_CS> ("panel").GetCurrentWhaleID ());
	}

	[Fact]
	public void ThePointsToTheNextLevelAreShownAfterARun ()
	{
		Returning (0);
		string shown = GameOverOffering ("toLevelUpText");
		// A 7 s run scores 1 at level 1, and level 2 needs 50, so 49 points remain.
		Assert.Contains ("toLevelUpPointsText: 49 points", shown);
		Assert.Contains ("toLevelUpText: Level 2", shown);
	}
}
