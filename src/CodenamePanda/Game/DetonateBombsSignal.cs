using strange.extensions.signal.impl;

namespace CodenamePanda.Game
{
	/// <summary>
	/// Detonates the placed bombs at once.
	/// </summary>
	public class DetonateBombsSignal : Signal {}
}
