/*
 * Tests of the settings and info panels: sound and reminder toggles saved to PlayerPrefs, the
 * tutorial and rate buttons, the info panel's leaderboard and achievements buttons, and deleting
 * all data. Each test starts from the menu.
 */
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
	[Fact]
	public void SoundOffIsSavedAndSilencesTheNextStart ()
	{
		Menu ();
		Assert.Contains ("exitText: Sound off", Run ("tap settingsButton", "tap soundButton"));
		Assert.Equal (0f, AudioListener.volume);
		Assert.Equal ("SOUND_OFF", PlayerPrefs.GetString ("PLAYER_SOUND"));
		Start ();
		// After the restart the volume is 0 again, restored from PLAYER_SOUND.
		Run ("wait 0.1");
		Assert.Equal (0f, AudioListener.volume);
		Assert.Contains ("exitText: Sound on", Run ("wait 2", "tap settingsButton", "tap soundButton"));
		Assert.Equal (1f, AudioListener.volume);
	}

	[Fact]
	public void RemindersOffCancelsTheGiftReminder ()
	{
		Menu ();
		Assert.Contains ("exitText: Reminders off", Run ("tap settingsButton", "tap remindersButton"));
		// Turning reminders off cancels notification 1, the id the gift reminder is scheduled
		// under.
		Assert.Contains ("LocalNotification 1 cancelled", Log);
		Assert.Equal ("REMINDERS_OFF", PlayerPrefs.GetString ("PLAYER_REMINDERS"));
		Assert.Contains ("exitText: Reminders on", Run ("tap remindersButton"));
	}

	[Fact]
	public void TheTutorialButtonReloadsIntoTheTutorialRunAndRateOpensTheStore ()
	{
		Menu ();
		Run ("tap settingsButton", "tap rateButton");
		Assert.Contains ("Application.OpenURL: market://details?id=", Log);
		Assert.Contains ("tutorialText: Welcome!", Run ("tap tutorialButton", "wait 3.5"));
	}

	[Fact]
	public void TheInfoHidesTheMenuAndTheOfferAndBackBringsThemBack ()
	{
		Menu ();
		PlayerPrefs.SetInt ("PURCHASED_OBJECT", 0);
		Assert.Contains ("giftText", Run ("tap startButton", "wait 1", "hit BallenaEnemigo", "wait 1"));
		string info = Run ("tap settingsButton", "tap infoButton");
		Assert.Contains ("developedByText: Developed with Unity", info);
		Assert.DoesNotContain ("giftText", info);
		Assert.DoesNotContain ("maxScoreText", info);
		// Run's output and Log are joined, so the leaderboard line is found in either one.
		Assert.Contains ("PlayGames: leaderboard YOUR_SECOND_LEADERBOARD_ID", Run ("tap leaderboard2Button") + Log);
		Run ("tap achievementsButton");
		Assert.Contains ("Social.ShowAchievementsUI", Log);
		// Back from the info brings back the offer and the menu texts and hides the info text.
		string menu = Run ("back", "wait 0.2");
		Assert.Contains ("giftText: Get your free gift!", menu);
		Assert.Contains ("maxScoreText: 0", menu);
		Assert.DoesNotContain ("developedByText", menu);
	}

	[Fact]
	public void DeletingTheDataAsksThenStartsAgainAsAFirstLaunch ()
	{
		Menu ();
		PlayerPrefs.SetInt ("MONEY", 300);
		Assert.Contains ("deleteText: Delete all your data?", Run ("tap settingsButton", "tap infoButton", "tap deleteButton"));
		// Answering no closes the question and keeps the data. Yes returns to Splash, and the next
		// start is a first launch with the tutorial on and no coins.
		Assert.DoesNotContain ("deleteText", Run ("tap deleteNoButton"));
		Assert.Equal (300, PlayerPrefs.GetInt ("MONEY"));
		Assert.Contains ("scene: Splash", Run ("tap deleteButton", "tap deleteYesButton"));
		Assert.Contains ("scene: Game", Run ("wait 2"));
		Assert.Equal (0, PlayerPrefs.GetInt ("MONEY"));
		Assert.Equal (1, PlayerPrefs.GetInt ("TUTORIAL"));
		Assert.Contains ("tutorialText: Welcome!", Run ("wait 3.5"));
	}
}
