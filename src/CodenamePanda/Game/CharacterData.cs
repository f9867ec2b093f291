using UnityEngine;

namespace CodenamePanda.Game
{
	/// <summary>
	/// What a character is created from: its prefab name, whether it is the player or an enemy,
	/// where it stands and its strength.
	/// </summary>
	public class CharacterData
	{
		public string characterName;
		public AiType aiType;
		public Vector3 position;
		public Quaternion rotation;
		public int HP;
		public int Power;
		public int Speed;

		public CharacterData(string characterName, AiType aiType, Vector3 position, Quaternion rotation, int HP, int Power, int Speed)
		{
			this.characterName = characterName;
			this.aiType = aiType;
			this.position = position;
			this.rotation = rotation;
			this.HP = HP;
			this.Power = Power;
			this.Speed = Speed;
		}
	}
}
