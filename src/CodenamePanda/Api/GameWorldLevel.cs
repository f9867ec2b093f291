using Assets.CodenamePanda.Scripts.API;

namespace CodenamePanda.Api
{
	/// <summary>
	/// The level chosen for the current run and what the preparation bought for it.
	/// </summary>
	public static class GameWorldLevel
	{
		/// <summary>Path of the level file, "folder/file".</summary>
		public static string value;
		/// <summary>World and level index, "W-L".</summary>
		public static string currentWorldLevel = "0-0";
		public static World currentWorld;
		public static Level currentLevel;
		public static int hp = 3;
		public static int power = 1;
		public static int wincon;
		public static int enemyCounter;
		public static int pandaKidCounter;
		/// <summary>The bought boosts: bomb, flame, speed.</summary>
		public static bool[] increasedPowerups = new bool[3];
		public static bool showad;
		/// <summary>The reward of a watched video, to be shown in the menu.</summary>
		public static int videoPrize;
		public static Currency videoPrizeCurrency;
		public static bool showVideoPrize;
	}
}
