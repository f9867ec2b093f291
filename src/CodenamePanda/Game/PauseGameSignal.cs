using strange.extensions.signal.impl;

namespace CodenamePanda.Game
{
	/// <summary>
	/// Pauses the game objects and the game clock.
	/// </summary>
	public class PauseGameSignal : Signal {}
}
