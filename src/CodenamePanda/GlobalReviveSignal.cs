using strange.extensions.signal.impl;

namespace CodenamePanda
{
	/// <summary>
	/// Revives the player, across contexts.
	/// </summary>
	public class GlobalReviveSignal : Signal {}
}
