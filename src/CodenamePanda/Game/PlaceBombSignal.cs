using strange.extensions.signal.impl;

namespace CodenamePanda.Game
{
	/// <summary>
	/// Places a bomb where the player stands.
	/// </summary>
	public class PlaceBombSignal : Signal {}
}
