using strange.extensions.signal.impl;

namespace CodenamePanda
{
	/// <summary>
	/// Shares the game, across contexts.
	/// </summary>
	public class GlobalShareSignal : Signal {}
}
