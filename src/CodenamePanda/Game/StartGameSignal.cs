using strange.extensions.signal.impl;

namespace CodenamePanda.Game
{
	/// <summary>
	/// Loads the level at the given path in this context.
	/// </summary>
	public class StartGameSignal : Signal<string> {}
}
