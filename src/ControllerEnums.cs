/// <summary>
/// Controller analog axes and buttons, and the four screen sides, each numbered from zero in
/// declaration order.
/// </summary>
public enum ControllerAnalogs
{
	LEFTX = 0,
	LEFTY = 1,
	RIGHTX = 2,
	RIGHTY = 3,
	LEFTTRIGGER = 4,
	RIGHTTRIGGER = 5,
}

public enum ControllerButtons
{
	LAS_BUTTON = 0,
	RAS_BUTTON = 1,
	BUTX = 2,
	BUTY = 3,
	BUTA = 4,
	BUTB = 5,
	UP = 6,
	DOWN = 7,
	LEFT = 8,
	RIGHT = 9,
	LEFTTOP = 10,
	RIGHTTOP = 11,
	PAUSE = 12,
}

public enum SCREEN_SIDE_ENUM
{
	left = 0,
	right = 1,
	top = 2,
	down = 3,
}
