using UnityEngine;
using Xunit;

public class LaunchTests : GameTest
{
	[Fact]
	public void FirstStartSeedsTheGameAndGoesIntoTheTutorialRun ()
	{
		Start ();
		Assert.Contains ("scene: Game", Run ("wait 2"));
		Assert.Equal (1, PlayerPrefs.GetInt ("TUTORIAL"));
		Assert.Equal (3, PlayerPrefs.GetInt ("PURCHASED_OBJECT"));
		Assert.Equal ("0", PlayerPrefs.GetString ("WHALES"));
		Assert.Equal (4, SplashControllerScript.skus.Count);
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
		Assert.Equal ("50", Find<UnityEngine.UI.Text> ("toNextLevelText").text);
		Assert.Equal (0, PlayerPrefs.GetInt ("TUTORIAL"));
	}
}
