/*
 * Tests of the menu buttons after a game over: restart, home, share and leaderboard. GameOver
 * reaches the menu, clears the bought object and ends a 7 s run with an enemy hit, returning the
 * shown UI.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	private string GameOver ()
	{
		Menu ();
		PlayerPrefs.SetInt ("PURCHASED_OBJECT", 0);
		return Run ("tap startButton", "wait 7", "hit BallenaEnemigo", "wait 1");
	}

	[Fact]
	public void RestartReloadsIntoANewRunWithARandomOwnedWhaleWhenChosen ()
	{
		GameOver ();
		PlayerPrefs.SetInt ("WHALE_RANDOM", 1);
		// Whales 21 and 22 are owned and random choice is on. The chosen id maps to animator
		// "whale" + (id − 10), so 21 gives "whale11".
		PlayerPrefs.SetString ("WHALES", "21,22");
		string run = Run ("tap startButton", "wait 0.5");
		Assert.Contains ("scoreText: 0", run);
		Assert.Equal (GameState.PLAY, Find<GameControllerScript> ("gameController").GetGameState ());
		int whale = PlayerPrefs.GetInt ("WHALE_SELECTED");
		Assert.Contains (whale, new [] { 21, 22 });
		Assert.Equal ("whale" + (whale - 10), Find<Animator> ("Ballena").runtimeAnimatorController.name);
	}

	[Fact]
	public void HomeShowsTheMenuAndKeepsACountingReward ()
	{
		Assert.Contains ("giftText: Get your free gift!", GameOver ());
		// The gift's coins still count up when home is pressed, and are kept whole.
		Assert.DoesNotContain ("finalScoreText", Run ("tap giftButton", "tap homeButton"));
		Assert.Equal (50, PlayerPrefs.GetInt ("MONEY"));
		// Once home has been used the button is hidden, and the state is back to NONE.
		Assert.Contains ("homeButton is not shown", Run ("tap homeButton"));
		Assert.Equal (GameState.NONE, Find<GameControllerScript> ("gameController").GetGameState ());
	}

	[Fact]
	public void ShareOpensTheProfileBeforeARunAndSharesAPictureWithTheBestScoreAfter ()
	{
		Menu ();
		Run ("tap twitterButton");
		Assert.Contains ("Application.OpenURL: twitter://user?user_id=", Log);
		// Before any run, share opens the profile URL. After a game over it saves TwitterImage.png
		// under the persistent data path and shares it with the best score of 1.
		GameOver ();
		Run ("tap twitterButton");
		string picture = Path.Combine (Application.persistentDataPath, "TwitterImage.png");
		Assert.True (File.Exists (picture));
		Assert.Contains ("FB_Twitter.Share(" + picture + ", My best score is 1 points. Can you beat it? Android https://", Log);
	}

	[Fact]
	public void TheLeaderboardButtonShowsTheLeaderboard ()
	{
		Menu ();
		Run ("tap leaderboardButton");
		Assert.Contains ("Social.ShowLeaderboardUI", Log);
	}
}
