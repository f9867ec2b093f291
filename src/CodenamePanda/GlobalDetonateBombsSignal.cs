using strange.extensions.signal.impl;

namespace CodenamePanda
{
	/// <summary>
	/// Detonates the placed bombs, across contexts.
	/// </summary>
	public class GlobalDetonateBombsSignal : Signal {}
}
