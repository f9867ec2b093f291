using strange.extensions.signal.impl;

namespace CodenamePanda.Game
{
	/// <summary>
	/// Shows or hides the player's shield.
	/// </summary>
	public class ActivateShieldSignal : Signal<bool> {}
}
