using strange.extensions.signal.impl;

namespace CodenamePanda.Game
{
	/// <summary>
	/// Starts or stops the flashing that tells the shield is ending.
	/// </summary>
	public class ActivateFlashSignal : Signal<bool> {}
}
