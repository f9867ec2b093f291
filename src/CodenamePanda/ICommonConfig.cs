/*
 * Read-write configuration covering resource locations and name suffixes for prefabs and
 * characters, bomb timings and pre-created object counts, level size and time limits, the player's
 * gold and diamonds, a levelCompleted string, music, sound and language preferences, the world
 * list and a winning condition code. Every member has a setter, so any holder of the interface can
 * change it.
 */
using System.Collections.Generic;

namespace CodenamePanda
{
	public interface ICommonConfig
	{
		string prefabsLocation { get; set; }
		string itemsLocation { get; set; }
		string collectablesLocation { get; set; }
		string characterLocationNPC { get; set; }
		string characterLocationPlayer { get; set; }
		string lightSuffix { get; set; }
		string npcSuffix { get; set; }
		string playerSuffix { get; set; }
		float bombExplosionDuration { get; set; }
		float bombDetonationTime { get; set; }
		int precreatedBombsCount { get; set; }
		int precreatedExplosionsCount { get; set; }
		int levelWidth { get; set; }
		int levelHeight { get; set; }
		float timeAfterDeadCharactersDisappear { get; set; }
		float defaultLevelTimeSeconds { get; set; }
		float timelimitaddItemValue { get; set; }
		string levelCompleted { get; set; }
		int playerGold { get; set; }
		int playerDiamonds { get; set; }
		bool musicOn { get; set; }
		bool soundsOn { get; set; }
		string languagePreference { get; set; }
		List<World> worlds { get; set; }
		string bombObject { get; set; }
		string bombExplosionObject { get; set; }
		int winningCondition { get; set; }
	}
}
