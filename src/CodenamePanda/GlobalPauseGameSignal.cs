using strange.extensions.signal.impl;

namespace CodenamePanda
{
	/// <summary>
	/// Pauses the game, across contexts.
	/// </summary>
	public class GlobalPauseGameSignal : Signal {}
}
