using strange.extensions.signal.impl;

namespace CodenamePanda.Game
{
	/// <summary>
	/// Destroys the level and loads the one at the given path again.
	/// </summary>
	public class RestartGameSignal : Signal<string> {}
}
