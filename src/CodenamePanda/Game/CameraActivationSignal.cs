using UnityEngine;
using strange.extensions.signal.impl;

namespace CodenamePanda.Game
{
	/// <summary>
	/// Hands the player to the camera, or null when the level is gone.
	/// </summary>
	public class CameraActivationSignal : Signal<GameObject> {}
}
