namespace CodenamePanda
{
	/// <summary>
	/// Holds the path of the level that is loaded.
	/// </summary>
	public class GameModel : IGameModel
	{
		public string loadedLevelPath { get; set; }
	}
}
