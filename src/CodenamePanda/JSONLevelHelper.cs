using System;

namespace CodenamePanda
{
	public static class JSONLevelHelper
	{
		/// <summary>The category of a level item, written in the level files as the enum's name.</summary>
		public static LevelObjectCategory GetCategory(string category)
		{
			return (LevelObjectCategory)Enum.Parse(typeof(LevelObjectCategory), category);
		}
	}
}
