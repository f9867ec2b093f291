/*
 * Names for object holders, pools and single objects in the game scene, and the three input device
 * kinds.
 */
namespace CodenamePanda.Game
{
	public enum GameElement
	{
		GAME_OBJECTS = 0,
		LEVEL_HOLDER = 1,
		PLAYER_HOLDER = 2,
		NPC_HOLDER = 3,
		ITEMS_HOLDER = 4,
		BOMBS_HOLDER = 5,
		SHIELDS_HOLDER = 6,
		SHIELDS_OBJECT = 7,
		SHIELDS_OBJECT_POOL = 8,
		EXPLOSIONS_HOLDER = 9,
		WAYPOINT_NETWORK_HOLDER = 10,
		WAYPOINT_NETWORK = 11,
		BOMB_OBJECT = 12,
		BOMB_EXPLOSION_OBJECT_POOL = 13,
	}

	public enum GameInputType
	{
		KEYBOARD = 0,
		JOYSTICK = 1,
		CONTROLLER = 2,
	}
}
