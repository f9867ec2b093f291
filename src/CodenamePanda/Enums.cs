/*
 * Game-wide enums for AI type, cameras, collectable and shop item kinds, input events, languages,
 * level object categories, facing, pop-ups, screen anchors and UI states. CollectableType and
 * gameItem number their shared kinds differently (Gold is 7 in one and 5 in the other), so a value
 * cannot be cast from one to the other without mapping.
 */
namespace CodenamePanda
{
	public enum AiType
	{
		PLAYER = 0,
		NPC = 1,
	}

	public enum CodenamePandaElement
	{
		GAME_CAMERA = 0,
		MENU_CAMERA = 1,
	}

	public enum CollectableType
	{
		SHIELD_ITEM = 0,
		BOMB_ITEM = 1,
		SPEED_ITEM = 2,
		POWER_ITEM = 3,
		TIMELIMITADD_ITEM = 4,
		DIAMOND_ITEM = 5,
		DETONATOR_ITEM = 6,
		GOLD_ITEM = 7,
		TNT_ITEM = 8,
		FLAME_ITEM = 9,
	}

	/// <summary>
	/// Each value is a distinct power of two, so one int can carry several at once; for example,
	/// MOVE_LEFT | PLANT_BOMB is 17.
	/// </summary>
	public enum GameInputEvent
	{
		NONE = 0,
		MOVE_LEFT = 1,
		MOVE_RIGHT = 2,
		MOVE_UP = 4,
		MOVE_DOWN = 8,
		PLANT_BOMB = 16,
	}

	public enum Language
	{
		ENGLISH = 0,
		CHINESE = 1,
		JAPANESE = 2,
		SLOVAK = 3,
		GERMAN = 4,
		SPANISH = 5,
		FRENCH = 6,
		PORTUGUESE = 7,
	}

	public enum LevelObjectCategory
	{
		FLOOR = 0,
		DESTROYABLE_WALL = 1,
		UNDESTROYABLE_WALL = 2,
		CHARACTER = 3,
		PICKABLE_ITEM = 4,
	}

	public enum Orientation
	{
		N = 0,
		S = 1,
		W = 2,
		E = 3,
	}

	public enum PopUpType
	{
		TUTORIAL = 0,
		LEVEL_SELECT = 1,
		SETTINGS = 2,
		PAUSE = 3,
		PAUSE_SHOP = 4,
		LEVEL_COMPLETED = 5,
		LEVEL_FAILED = 6,
		ERROR = 7,
		SUCCESS = 8,
		NONE = 9,
		SHARE = 10,
		EVERYPLAY = 11,
		HELP = 12,
	}

	public enum ScreenAnchor
	{
		LEFT = 0,
		RIGHT = 1,
		TOP = 2,
		BOTTOM = 3,
		CENTER_VERTICAL = 4,
		CENTER_HORIZONTAL = 5,
	}

	public enum UIState
	{
		MENU = 0,
		GAME = 1,
		PAUSE_MENU = 2,
		RESUME = 3,
		RESTART = 4,
		QUIT = 5,
		LEVEL_COMPLETED = 6,
		LEVEL_FAILED = 7,
		ERROR = 8,
		SUCCESS = 9,
		PAUSE_SHOP = 10,
		TUTORIAL = 11,
		TUTORIAL_COLLECTABLE = 12,
		SHARE = 13,
		EVERYPLAY = 14,
		HELP = 15,
	}

	public enum gameItem
	{
		Power = 0,
		Flame = 1,
		Bomb = 2,
		Shield = 3,
		Speed = 4,
		Gold = 5,
		Diamond = 6,
	}
}
