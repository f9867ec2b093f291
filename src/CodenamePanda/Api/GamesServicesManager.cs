using GooglePlayGames;
using UnityEngine;

namespace CodenamePanda.Api
{
	/// <summary>
	/// Sign-in, achievements and leaderboards of the games service. Everything but signing in
	/// needs a signed-in player; without one the calls do nothing.
	/// </summary>
	public class GamesServicesManager : Singleton<GamesServicesManager>
	{
		/// <summary>An achievement id with the count of steps it takes.</summary>
		public class Achievement
		{
			public readonly string id;
			public readonly int steps;

			public Achievement(string id, int steps)
			{
				this.id = id;
				this.steps = steps;
			}
		}

		public class Achievements : GameIds.Achievements {}

		public bool Authenticated
		{
			get { return PlayGamesPlatform.Instance != null && PlayGamesPlatform.Instance.IsAuthenticated(); }
		}

		public string PlayerName
		{
			get { return Authenticated ? PlayGamesPlatform.Instance.PlayerName : string.Empty; }
		}

		/// <summary>The signed-in player's picture; none while signed out.</summary>
		public Texture2D PlayerImage
		{
			get { return Authenticated ? PlayGamesPlatform.Instance.PlayerImage : null; }
		}

		public void Authenticate()
		{
			PlayGamesPlatform.Activate().Authenticate();
		}

		public void SignOut()
		{
			if (Authenticated)
				PlayGamesPlatform.Instance.SignOut();
		}

		public void ShowAchievementsUI()
		{
			if (Authenticated)
				PlayGamesPlatform.Instance.ShowAchievementsUI();
		}

		public void ShowLeaderboardUI()
		{
			if (Authenticated)
				PlayGamesPlatform.Instance.ShowLeaderboardUI();
		}

		public void UnlockAchievement(string id)
		{
			IncrementAchievement(id, 1);
		}

		public void IncrementAchievement(Achievement achievement, int steps)
		{
			IncrementAchievement(achievement.id, steps);
		}

		public void IncrementAchievement(string id, int steps)
		{
			if (Authenticated)
				PlayGamesPlatform.Instance.IncrementAchievement(id, steps);
		}

		public void FlushAchievements(bool immediate)
		{
		}

		public void PostScore(long score, int leaderboard)
		{
			if (Authenticated)
				PlayGamesPlatform.Instance.ReportScore(score, leaderboard.ToString());
		}
	}
}
