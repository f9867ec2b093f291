using strange.extensions.signal.impl;

namespace CodenamePanda
{
	/// <summary>
	/// Restarts the level at the given path, across contexts.
	/// </summary>
	public class GlobalRestartGameSignal : Signal<string> {}
}
