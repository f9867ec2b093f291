namespace CodenamePanda
{
	public enum InputMethod
	{
		TOUCH,
		CONTROLLER,
		KEYBOARD,
		MOUSEKEYBOARD,
	}
}
