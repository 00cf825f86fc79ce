/*
 * Tests of the tutorial run and the speed-up hint. The tutorial stops time at each marker, waits
 * for the matching swipe, and after its closing texts returns to the menu with TUTORIAL cleared.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialTests : GameTest
{
	[Fact]
	public void TheTutorialTeachesEachSwipeThenReloadsIntoTheMenu ()
	{
		Start ();
		Assert.Contains ("tutorialText: Welcome! Dodge the enemy whales", Run ("wait 2", "wait 3.5"));
		Assert.Contains ("tutorialText: Swipe up to jump", Run ("hit Tutorial1"));
		// Time scale 0 freezes play while the jump prompt waits, and an enemy hit at this point
		// does not end the run.
		Assert.Equal (0f, Time.timeScale);
		Run ("hit BallenaEnemigo");
		Assert.Equal (GameState.PLAY, Find<GameControllerScript> ("gameController").GetGameState ());
		Assert.Contains ("tutorialText: Good!", Run ("swipe up"));
		Assert.Contains ("tutorialText: Swipe down to dive", Run ("wait 1", "hit Tutorial2"));
		Assert.Contains ("tutorialText: Amazing!", Run ("swipe down"));
		Assert.Contains ("tutorialText: Swipe right to speed up", Run ("wait 1", "hit Tutorial3"));
		Assert.Contains ("tutorialText: Awesome!", Run ("swipe right"));
		Assert.Contains ("tutorialText: Every enemy whale you pass is a point, times your multiplier (x1.0)", Run ("wait 2.5"));
		Assert.Contains ("tutorialText: You are ready. Good luck!", Run ("wait 5"));
		string menu = Run ("wait 2");
		Assert.Contains ("maxScoreText: 0", menu);
		Assert.DoesNotContain ("tutorialText", menu);
		Assert.Equal (0, PlayerPrefs.GetInt ("TUTORIAL"));
	}

	[Fact]
	public void APlayerWithABestUnderTwentyGetsTheSpeedUpHintAtFivePoints ()
	{
		Menu ();
		PlayerPrefs.SetInt ("PURCHASED_OBJECT", 0);
		Start ();
		Run ("wait 2", "tap startButton");
		var hand = Find<Animator> ("tutorialHand");
		// Polls up to 120 half-second waits until the hand's animator gets a step parameter. It
		// appears once the score reaches 5, and its value of 3 is checked next.
		for (int i = 0; i < 120 && !hand.parameters.ContainsKey ("step"); i++) Run ("wait 0.5");
		Assert.True (Find<GameControllerScript> ("gameController").GetScore () >= 5);
		Assert.Equal (3, hand.parameters ["step"]);
		Assert.True (hand.gameObject.activeInHierarchy);
	}
}
