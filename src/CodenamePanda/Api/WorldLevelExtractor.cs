namespace CodenamePanda.Api
{
	/// <summary>
	/// Reads one part of a "world-level" string: part 0 is the world, part 1 the level.
	/// </summary>
	public static class WorldLevelExtractor
	{
		public static string getWorldLevel(int part, string worldLevel)
		{
			string[] parts = worldLevel.Split('-');
			return part < parts.Length ? parts[part] : "";
		}
	}
}
