using strange.extensions.signal.impl;

namespace CodenamePanda
{
	/// <summary>
	/// Kills the player, across contexts.
	/// </summary>
	public class GlobalDestroyPlayerSignal : Signal {}
}
