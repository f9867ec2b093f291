using UnityEngine;
using strange.extensions.signal.impl;

namespace CodenamePanda.Game
{
	/// <summary>
	/// Creates an explosion at a position; the flag tells whether it plays the sound.
	/// </summary>
	public class CreateExplosionSignal : Signal<Vector3, bool> {}
}
