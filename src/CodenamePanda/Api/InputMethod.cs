namespace CodenamePanda.Api
{
	public enum InputMethod
	{
		TOUCH,
		CONTROLLER,
		KEYBOARD,
		MOUSEKEYBOARD,
	}
}
