using System.Collections.Generic;

namespace CodenamePanda
{
	/// <summary>
	/// The objects of the loaded level.
	/// </summary>
	public class LevelData : ILevelData
	{
		public List<LevelObject> levelObjects { get; set; }
		public string backgroundObject { get; set; }

		public LevelData()
		{
			ResetLevelData();
		}

		public void ResetLevelData()
		{
			levelObjects = new List<LevelObject>();
			backgroundObject = null;
		}
	}
}
