using UnityEngine;
using strange.extensions.signal.impl;

namespace CodenamePanda.Game
{
	/// <summary>
	/// Adds a position to the waypoint network once the explosion there is over.
	/// </summary>
	public class CreateWaypointAtPositionSignal : Signal<Vector3> {}
}
