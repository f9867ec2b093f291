/*
 * Constant tag strings for the player, four NPC slots, the boss, floor, explosions, breakable and
 * unbreakable cubes, bombs, items and effects; they are exact, case-sensitive strings, and BOSS is
 * in capitals unlike the rest.
 */
namespace CodenamePanda.Api
{
	public static class Tags
	{
		public const string player = "Player";
		public const string npc1 = "NPC1";
		public const string npc2 = "NPC2";
		public const string npc3 = "NPC3";
		public const string npc4 = "NPC4";
		public const string boss = "BOSS";
		public const string floor = "Floor";
		public const string explosion = "Explosion";
		public const string destroyableCube = "DestroyableCube";
		public const string unDestroyableCube = "UnDestroyableCube";
		public const string bomb = "Bomb";
		public const string item = "Item";
		public const string specialEffect = "SpecialEffect";
	}
}
