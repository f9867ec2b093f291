using UnityEngine;

namespace CodenamePanda.Api
{
	/// <summary>
	/// The score of the current level run: enemies killed, collectables picked up and the time
	/// taken. The best score of each level is kept in PlayerPrefs.
	/// </summary>
	public static class Score
	{
		public static int enemyCounter;
		public static int enemyMax;
		public static int collectibleCounter;
		public static int score;
		public static string timeString = "";
		public static string enemyString = "";
		public static string collectibleString = "";

		/// <summary>
		/// 100 points an enemy, 50 a collectable, and 10 for each second under five minutes.
		/// </summary>
		public static void calculateScore(float seconds)
		{
			int timeBonus = Mathf.Max(0, 300 - Mathf.FloorToInt(seconds)) * 10;
			score = enemyCounter * 100 + collectibleCounter * 50 + timeBonus;
			timeString = string.Format("{0:00}:{1:00}", Mathf.FloorToInt(seconds) / 60, Mathf.FloorToInt(seconds) % 60);
			enemyString = enemyCounter + "/" + enemyMax;
			collectibleString = collectibleCounter.ToString();
		}

		public static void saveScoreForLevel(string worldLevel)
		{
			if (score > getScoreForLevel(worldLevel))
			{
				PlayerPrefs.SetInt("score" + worldLevel, score);
			}
		}

		public static int getScoreForLevel(string worldLevel)
		{
			return PlayerPrefs.GetInt("score" + worldLevel, 0);
		}
	}
}
