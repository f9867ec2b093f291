using CodenamePanda.Api;
using UnityEngine;

namespace CodenamePanda.Game
{
	/// <summary>
	/// The prefabs of the game scene that the start commands instantiate.
	/// </summary>
	public class GamePrefabs : Singleton<GamePrefabs>
	{
		public GameObject GameView;
		public GameObject DataView;
	}
}
