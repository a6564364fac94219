// Stand-in for the game's Google Play Games wrappers (Cross.GooglePlayGamesManager, Cross.GooglePlayGamesInitialize): never logged in; achievement checks print a line.
using UnityEngine;

namespace Cross
{
	public static class GooglePlayGamesManager
	{
		public static bool IsLoggedIn
		{
			get { return false; }
		}

		public static void ShowAchievementsUI()
		{
			Debug.Log("GooglePlayGames: achievements (not logged in)");
		}
	}

	public static class GooglePlayGamesInitialize
	{
		public static void CheckAchieveStroke()
		{
			Debug.Log("GooglePlayGames: check stroke achievements (not logged in)");
		}

		public static void CheckAchieveEat()
		{
			Debug.Log("GooglePlayGames: check eat achievements (not logged in)");
		}
	}
}
