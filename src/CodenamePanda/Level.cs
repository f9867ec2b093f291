namespace CodenamePanda
{
	/// <summary>
	/// A level of a world: its name, its file and the limits from the file's initialCounts.
	/// </summary>
	public class Level
	{
		public string name;
		public string file;
		public int maxhp;
		public int maxpower;
		public int wincon;
		public int maxbombs;
		public int maxflames;
		public int maxspeed;
	}
}
