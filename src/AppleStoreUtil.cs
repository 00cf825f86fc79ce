/*
 * Signs in to Game Center through Unity's Social API, reports leaderboard scores and achievement
 * progress, and opens the leaderboard UI. Authenticate must succeed first: every other call checks
 * Social.localUser.authenticated and only logs when the player is not signed in.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;

public class AppleStoreUtil
{
	public static void Authenticate()
	{
		GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
		
		Social.localUser.Authenticate((success) => {
			if (success)
			{
				Debug.Log("Authentication successful");
			}
			else
			{
				Debug.Log("Failed to authenticate");
			}
		});
	}
	
	public static void SetScore(long score, long crashes)
	{
		if (Social.localUser.authenticated)
		{
			// The crash count goes to the "crashes" board only from this success callback, so it
			// is reported only after the high score is accepted.
			Social.ReportScore(score, "high_scores", (success) => {
				if (success)
				{
					SetScoreCrashes(crashes);
				}
				else
					Debug.Log("Failed at set leaderboard score");
			});
		}
		else
			Debug.Log("Failed to authenticate at Set Score");
	}
	
	public static void SetScoreCrashes(long crashes)
	{
		if (Social.localUser.authenticated)
		{
			Social.ReportScore(crashes, "crashes", (success) => {
				if (!success)
					Debug.Log("Failed at set leaderboard score crashes");
			});
		}
		else
			Debug.Log("Failed to authenticate at Set Score Crashes");
	}
	
	public static void SetAchievements(string achievementId, float percentage)
	{
		if (Social.localUser.authenticated)
		{	
			// The empty callback means a failed progress report is not logged.
			Social.ReportProgress(achievementId, percentage, (success) => {
			});
		}
		else
			Debug.Log("Failed to authenticate at Set Achievements");
	}
	
	public static void ShowLeaderboard()
	{
		if (Social.localUser.authenticated)
		{
			Social.ShowLeaderboardUI();
		}
		else
			Debug.Log("Failed to authenticate at Show Leaderboard");
	}
}
