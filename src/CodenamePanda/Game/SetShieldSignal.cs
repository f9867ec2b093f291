using strange.extensions.signal.impl;

namespace CodenamePanda.Game
{
	/// <summary>
	/// Turns the player's shield on.
	/// </summary>
	public class SetShieldSignal : Signal {}
}
