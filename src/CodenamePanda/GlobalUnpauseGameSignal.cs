using strange.extensions.signal.impl;

namespace CodenamePanda
{
	/// <summary>
	/// Resumes the game, across contexts.
	/// </summary>
	public class GlobalUnpauseGameSignal : Signal {}
}
