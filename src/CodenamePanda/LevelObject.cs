using UnityEngine;

namespace CodenamePanda
{
	/// <summary>
	/// One object of a level file: its prefab name, place, category and stats.
	/// </summary>
	public class LevelObject
	{
		public string objectName;
		public Vector3 position;
		public Quaternion rotation;
		public LevelObjectCategory category;
		public int HP;
		public int Power;
		public int Speed;

		public LevelObject(string type, Vector3 position, Quaternion orientation, LevelObjectCategory category, int points, int maxPoints, int speed)
		{
			this.objectName = type;
			this.position = position;
			this.rotation = orientation;
			this.category = category;
			this.HP = points;
			this.Power = maxPoints;
			this.Speed = speed;
		}
	}
}
