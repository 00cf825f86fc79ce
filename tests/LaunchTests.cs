/*
 * Xunit tests drive the game through the GameTest helpers. Start launches the game, optionally on
 * a given platform. Run plays scripted steps such as tap, wait, back, hit and offer, and returns
 * the shown UI as "name: value" lines. The tests then read PlayerPrefs and Log. These cover the
 * first and later launches, store purchases restored at launch, the back button, batch offers and
 * interstitial ads.
 */
using System.Linq;
using OnePF;
using UnityEngine;
using Xunit;

public class LaunchTests : GameTest
{
	[Fact]
	public void FirstStartSeedsTheGameAndGoesIntoTheTutorialRun ()
	{
		Start ();
		Assert.Contains ("scene: Game", Run ("wait 2"));
		// A first launch with empty prefs seeds the tutorial flag 1, object 3 and owned whales
		// "0", and loads all four store products before entering the Game scene.
		Assert.Equal (1, PlayerPrefs.GetInt ("TUTORIAL"));
		Assert.Equal (3, PlayerPrefs.GetInt ("PURCHASED_OBJECT"));
		Assert.Equal ("0", PlayerPrefs.GetString ("WHALES"));
		Assert.Equal (4, SplashControllerScript.skus.Count);
		// The welcome text shows only after a further 3.5 s of the tutorial run.
		Assert.Contains ("tutorialText: Welcome! Dodge the enemy whales", Run ("wait 3.5"));
	}

	[Fact]
	public void SecondStartShowsTheMenuWithTheSavedGame ()
	{
		string menu = Menu ();
		Assert.Contains ("multiplierText: x1.0", menu);
		Assert.Contains ("maxScoreText: 0", menu);
		Assert.Contains ("moneyText: 0", menu);
		Assert.Contains ("levelText: 1", menu);
		// At level 1 the next-level text reads 50; at level 8 it shows "max." instead of a number.
		Assert.Equal ("50", Find<UnityEngine.UI.Text> ("toNextLevelText").text);
		Assert.Equal (0, PlayerPrefs.GetInt ("TUTORIAL"));
		PlayerPrefs.SetInt ("LEVEL", 8);
		Start ();
		Assert.Contains ("levelText: 8", Run ("wait 2"));
		Assert.Equal ("max.", Find<UnityEngine.UI.Text> ("toNextLevelText").text);
	}

	[Fact]
	public void RemoveAdsOwnedAtTheStoreIsSavedAtLaunch ()
	{
		OpenIAB.paid.Add ("remove_ads");
		Start ();
		Run ("wait 0.1");
		// A product already listed as paid at the store sets REMOVE_ADS within 0.1 s of launch,
		// with no shop visit.
		Assert.Equal (1, PlayerPrefs.GetInt ("REMOVE_ADS"));
	}

	[Fact]
	public void BackQuitsOnlyOnASecondPressWithinThreeSecondsAndNotOverTheInfo ()
	{
		Menu ();
		// The first back closes the info panel, and these presses over the info do not request a
		// quit.
		Run ("tap settingsButton", "tap infoButton", "wait 0.1", "back", "back", "wait 0.2");
		Assert.False (Application.quitRequested);
		// The second back comes 3.5 s after the first, outside the three-second window, so it only
		// opens a new window.
		Run ("back", "wait 3.5", "back");
		Assert.False (Application.quitRequested);
		// This back comes 1 s after the previous one, inside the window, so the quit is requested.
		Run ("wait 1", "back");
		Assert.True (Application.quitRequested);
	}

	[Fact]
	public void BatchGoldOfferIsClaimedOnceFromTheMenu ()
	{
		Menu ();
		Start ();
		// The batch command queues a gold offer of 100 coins, and the restarted menu shows it.
		Run ("offer GOLD 100");
		string menu = Run ("wait 2");
		Assert.Contains ("finalScoreText: You got 100 free coins!", menu);
		Assert.Contains ("unlockText: Unlock", menu);
		Assert.Contains ("finalScoreText: Thanks for playing!", Run ("tap unlockButton"));
		Assert.Contains ("moneyText: 100", Run ("wait 2"));
		Assert.Equal (100, PlayerPrefs.GetInt ("MONEY"));
		// After a round trip through the shop the unlock text is gone, so the offer can be claimed
		// only once.
		Assert.DoesNotContain ("unlockText", Run ("tap shopButton", "tap backButton", "wait 0.2"));
	}

	[Fact]
	public void BatchNoAdsOfferRemovesTheAds ()
	{
		Menu ();
		Start ();
		Run ("offer NO_ADS Enjoy!");
		Assert.Contains ("finalScoreText: No more ads! Enjoy!", Run ("wait 2"));
		Run ("tap unlockButton");
		Assert.Equal (1, PlayerPrefs.GetInt ("REMOVE_ADS"));
	}

	[Fact]
	public void InterstitialsLoadOnceInThreeGameOversAndRotateAdMobAppLovinChartboost ()
	{
		Menu ();
		PlayerPrefs.SetInt ("PURCHASED_OBJECT", 0);
		for (int i = 0; i < 8; i++) Run ("tap startButton", "wait 0.5", "hit BallenaEnemigo", "wait 1");
		// Only log lines containing "interstitial" are kept, in order, so the expected list fixes
		// which network loads and shows an ad across the eight game overs.
		string[] ads = Log.Split ('\n').Where (l => l.Contains ("interstitial")).ToArray ();
		Assert.Equal (new [] { "AdMob: interstitial destroyed", "AdMob: interstitial loaded", "AdMob: interstitial shown", "AppLovin: interstitial loaded", "AppLovin: interstitial shown", "Chartboost: interstitial shown" }, ads);
	}

	[Fact]
	public void NoInterstitialWithAdsRemoved ()
	{
		Menu ();
		PlayerPrefs.SetInt ("PURCHASED_OBJECT", 0);
		PlayerPrefs.SetInt ("REMOVE_ADS", 1);
		for (int i = 0; i < 3; i++) Run ("tap startButton", "wait 0.5", "hit BallenaEnemigo", "wait 1");
		// With REMOVE_ADS set, three game overs log no interstitial line at all.
		Assert.DoesNotContain ("interstitial", Log);
	}

	[Fact]
	public void OnIPhoneGameCenterSignsInAndTheCrashCountFollowsTheScoreReport ()
	{
		Start (RuntimePlatform.IPhonePlayer);
		Run ("wait 2");
		Start (RuntimePlatform.IPhonePlayer);
		PlayerPrefs.SetInt ("PURCHASED_OBJECT", 0);
		Run ("wait 2", "tap startButton", "wait 0.5", "hit BallenaEnemigo", "wait 1");
		Assert.Contains ("GameCenter: achievement banner on", Log);
		// The crash count of 1 must come directly after the score report of 0 in the log.
		Assert.Contains ("Social.ReportScore high_scores: 0\nSocial.ReportScore crashes: 1", Log);
	}
}
