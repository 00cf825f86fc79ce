// Stand-in for Google Play Games: activating it and showing a leaderboard are logged; scores and
// achievements go through UnityEngine.Social, whose stand-in signs the local user in.
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform ();
		public static void Activate () { Debug.Log ("PlayGames: activated"); }
		public void ShowLeaderboardUI (string leaderboardId) { Debug.Log ("PlayGames: leaderboard " + leaderboardId); }
	}
}
