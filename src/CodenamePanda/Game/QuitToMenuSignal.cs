using strange.extensions.signal.impl;

namespace CodenamePanda.Game
{
	/// <summary>
	/// Destroys the level when the game is left for the menu.
	/// </summary>
	public class QuitToMenuSignal : Signal {}
}
