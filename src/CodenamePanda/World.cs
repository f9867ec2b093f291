using System.Collections.Generic;

namespace CodenamePanda
{
	/// <summary>
	/// A world of the map: its name, the folder of its level files and its levels.
	/// </summary>
	public class World
	{
		public string name;
		public string folder;
		public List<Level> levels = new List<Level>();
	}
}
