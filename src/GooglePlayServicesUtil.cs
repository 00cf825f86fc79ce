using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Google Play Games helpers beside AppleStoreUtil; once the Play Games platform is activated, scores,
/// achievements and the default leaderboard go through Social as AppleStoreUtil's do.
/// </summary>
public class GooglePlayServicesUtil
{
	public static void Authenticate()
	{
		Social.localUser.Authenticate((success) => Debug.Log(success ? "Authentication successful" : "Failed to authenticate"));
	}

	public static void SetScore(long score, long crashes)
	{
		AppleStoreUtil.SetScore(score, crashes);
	}

	public static void SetAchievements(string achievementId, float percentage)
	{
		AppleStoreUtil.SetAchievements(achievementId, percentage);
	}

	public static void ShowLeaderboard()
	{
		AppleStoreUtil.ShowLeaderboard();
	}

	public static void ShowLeaderboard(string leaderboardId)
	{
		if (Social.localUser.authenticated)
		{
			PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardId);
		}
		else
			Debug.Log("Failed to authenticate at Show Leaderboard");
	}

	public static void ShowAchievements()
	{
		if (Social.localUser.authenticated)
		{
			Social.ShowAchievementsUI();
		}
		else
			Debug.Log("Failed to authenticate at Show Achievements");
	}
}
