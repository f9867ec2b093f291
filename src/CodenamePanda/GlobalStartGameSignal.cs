using strange.extensions.signal.impl;

namespace CodenamePanda
{
	/// <summary>
	/// Starts the level at the given path, across contexts.
	/// </summary>
	public class GlobalStartGameSignal : Signal<string> {}
}
