using strange.extensions.signal.impl;

namespace CodenamePanda.Game
{
	/// <summary>
	/// Places the pickups of the loaded level.
	/// </summary>
	public class PlaceItemsSignal : Signal {}
}
