using strange.extensions.signal.impl;

namespace CodenamePanda.Game
{
	/// <summary>
	/// Resumes the game objects and the game clock.
	/// </summary>
	public class UnpauseGameSignal : Signal {}
}
