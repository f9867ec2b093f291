using strange.extensions.signal.impl;

namespace CodenamePanda
{
	/// <summary>
	/// Turns the player's shield on, across contexts.
	/// </summary>
	public class GlobalSetShieldSignal : Signal {}
}
