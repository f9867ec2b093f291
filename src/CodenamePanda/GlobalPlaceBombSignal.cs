using strange.extensions.signal.impl;

namespace CodenamePanda
{
	/// <summary>
	/// Places a bomb at the player, across contexts.
	/// </summary>
	public class GlobalPlaceBombSignal : Signal {}
}
