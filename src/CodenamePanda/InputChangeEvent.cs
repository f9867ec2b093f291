namespace CodenamePanda
{
	/// <summary>
	/// Raised when the player switches to another kind of input.
	/// </summary>
	public class InputChangeEvent
	{
		public InputMethod inputMethod;
	}
}
