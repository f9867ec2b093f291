/*
 * The input kinds InputVariant picks between: gamepad, touch, mouse and keyboard.
 */
namespace CodenamePanda
{
	public enum InputMethod
	{
		TOUCH,
		CONTROLLER,
		MOUSEKEYBOARD,
	}
}
