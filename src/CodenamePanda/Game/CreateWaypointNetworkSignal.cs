using strange.extensions.signal.impl;

namespace CodenamePanda.Game
{
	/// <summary>
	/// Builds the waypoint network from the free floor.
	/// </summary>
	public class CreateWaypointNetworkSignal : Signal {}
}
