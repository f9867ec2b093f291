/*
 * Level contents: an object list, a background object name and a reset method.
 */
using System.Collections.Generic;

namespace CodenamePanda
{
	public interface ILevelData
	{
		List<LevelObject> levelObjects { get; set; }
		string backgroundObject { get; set; }

		void ResetLevelData();
	}
}
