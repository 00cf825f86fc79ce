/*
 * Tests of play within a run: scoring, level up and game over, coins, swipes and pause, pickups,
 * and the shield and double-score objects. RunStarted sets the best score and the bought object,
 * restarts, starts a run and returns the UI after 0.5 s. State reads the controller's game state.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunTests : GameTest
{
	private string RunStarted (int maxScore = 0, int purchasedObject = 0)
	{
		Menu ();
		PlayerPrefs.SetInt ("MAX_SCORE", maxScore);
		PlayerPrefs.SetInt ("PURCHASED_OBJECT", purchasedObject);
		Start ();
		return Run ("wait 2", "tap startButton", "wait 0.5");
	}

	private GameState State { get { return Find<GameControllerScript> ("gameController").GetGameState (); } }

	[Fact]
	public void PassedEnemiesScoreTimesTheMultiplierLevelUpAndAHitEndsTheRun ()
	{
		Menu ();
		PlayerPrefs.SetFloat ("MULTIPLIER", 10f);
		PlayerPrefs.SetInt ("PURCHASED_OBJECT", 0);
		Start ();
		// With multiplier 10 each passed enemy is worth 10. One enemy in 6.5 s makes 10, and after
		// 24 more seconds 50 reaches level 2.
		Assert.Contains ("scoreText: 0", Run ("wait 2", "tap startButton", "wait 0.5"));
		Assert.Contains ("scoreText: 10", Run ("wait 6.5"));
		string levelUp = Run ("wait 24");
		Assert.Contains ("scoreText: 50", levelUp);
		Assert.Contains ("newLevelText: Level 2", levelUp);
		Assert.Contains ("levelUpText: 2", levelUp);
		Assert.Equal (2, PlayerPrefs.GetInt ("LEVEL"));
		Assert.Equal ((Color) new Color32 (197, 225, 165, 255), Find<SpriteRenderer> ("floor").color);

		Run ("hit BallenaEnemigo");
		// The hit sets LOSE at once. The game-over screen shows after 1 s and saves a best score
		// of 50 and one crash.
		Assert.Equal (GameState.LOSE, State);
		string over = Run ("wait 1");
		Assert.Contains ("finalScoreText: New record: 50!", over);
		Assert.Equal (50, PlayerPrefs.GetInt ("MAX_SCORE"));
		Assert.Equal (1, PlayerPrefs.GetInt ("MAX_CRASHES"));
		Assert.Contains ("Social.ReportScore high_scores: 50", Log);
		Assert.Contains ("Social.ReportProgress ACHIEVEMENT_ID_SCORE_50: 100", Log);
	}

	[Fact]
	public void AShownCoinIsCollectedOnceAndSavedAtGameOver ()
	{
		RunStarted ();
		var coin = Find<SpriteRenderer> ("monedaScript");
		// Polls up to 100 half-second waits until a coin's renderer is shown.
		for (int i = 0; i < 100 && !coin.enabled; i++) Run ("wait 0.5");
		Assert.Contains ("moneyText: 1", Run ("hit monedaScript"));
		// The collected coin has no collider left, so a second hit cannot count it again.
		Assert.Contains ("no collider", Run ("hit monedaScript"));
		Run ("hit BallenaEnemigo", "wait 1");
		Assert.Equal (1, PlayerPrefs.GetInt ("MONEY"));
	}

	[Fact]
	public void SwipesJumpDiveAndSpeedUpButPauseHoldsTimeAndSwipes ()
	{
		RunStarted ();
		var whale = Find<Animator> ("Ballena");
		Run ("swipe up");
		Assert.True (whale.parameters.ContainsKey ("saltar") || whale.parameters.ContainsKey ("saltar2"));
		Run ("swipe down");
		Assert.True (whale.parameters.ContainsKey ("bucear") || whale.parameters.ContainsKey ("bucear2"));
		// While paused, a right swipe sets no speed-up, and the enemy keeps the same x through 1
		// s.
		Run ("tap pauseButton", "swipe right");
		Assert.False (whale.parameters.ContainsKey ("acelerar"));
		float x = Find<Transform> ("BallenaEnemigo").position.x;
		Run ("wait 1");
		Assert.Equal (x, Find<Transform> ("BallenaEnemigo").position.x);
		Run ("tap pauseButton", "swipe right");
		Assert.True (whale.GetCurrentAnimatorStateInfo (0).IsName ("BallenaAcelerarAnimator"));
		Assert.NotEqual (x, Find<Transform> ("BallenaEnemigo").position.x);
	}

	[Fact]
	public void APickupIsTakenOnlyWhileSpeedingUpAndEndsAfterTenTicks ()
	{
		RunStarted (maxScore: 50);
		var pickup = Find<Collider2D> ("bonusScript");
		for (int i = 0; i < 100 && !pickup.enabled; i++) Run ("wait 0.25");
		Run ("hit bonusScript");
		// A hit without speeding up leaves the pickup in place. After a right swipe it is taken
		// and starts a 10 s bonus: 5 s remain after 5 s, and 6 s later the bonus is gone with type
		// NONE.
		Assert.True (pickup.enabled);
		Assert.Contains ("bonusTimeText: 10s", Run ("swipe right", "hit bonusScript"));
		Assert.Contains ("bonusTimeText: 5s", Run ("wait 5"));
		Assert.DoesNotContain ("bonusTimeText", Run ("wait 6"));
		Assert.Equal (BonusType.NONE, Find<BonusScript> ("bonusScript").bonus);
	}

	[Fact]
	public void TheBoughtShieldStartsTheRunAndTakesTheFirstHit ()
	{
		RunStarted (purchasedObject: 3);
		Assert.True (Find<Transform> ("Burbuja").gameObject.activeSelf);
		// The shield (object 3) absorbs the first hit: play goes on and the bubble turns off, so
		// the second hit loses.
		Run ("hit BallenaEnemigo", "wait 1.5");
		Assert.Equal (GameState.PLAY, State);
		Assert.False (Find<Transform> ("Burbuja").gameObject.activeSelf);
		Run ("hit BallenaEnemigo");
		Assert.Equal (GameState.LOSE, State);
	}

	[Fact]
	public void TheBoughtMultiplierDoublesTheScoreForTenTicks ()
	{
		Assert.Contains ("bonusTimeText: 10s", RunStarted (purchasedObject: 1));
		// Object 1 doubles scoring, so the enemy passed at about 7 s counts 2. The next one, past
		// the ten ticks, counts 1, for a total of 3.
		Assert.Contains ("scoreText: 2", Run ("wait 6.5"));
		Assert.Contains ("scoreText: 3", Run ("wait 6"));
	}

	[Fact]
	public void AContinueAfterALoseEndsARunningDoubleScore ()
	{
		RunStarted (purchasedObject: 1);
		Run ("hit BallenaEnemigo", "wait 1");
		// The Vungle call grants the continue, and the running double score ends, so the next
		// enemy counts only 1.
		Vungle.playAdWithOptions (null);
		Assert.DoesNotContain ("bonusTimeText", Run ("wait 0.1"));
		Assert.Contains ("scoreText: 1", Run ("wait 6.5"));
	}
}
