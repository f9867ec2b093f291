namespace CodenamePanda
{
	/// <summary>
	/// Tells the loading scene which scenes to load next.
	/// </summary>
	public static class LoaderData
	{
		public enum Scenes { MENU, GAME, FIRST_LOADING, STORYBOARD, BOSSFIGHT }

		public static Scenes scenesToLoad;
	}
}
