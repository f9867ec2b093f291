using strange.extensions.signal.impl;

namespace CodenamePanda
{
	/// <summary>
	/// Dispatched once when a context launches.
	/// </summary>
	public class StartSignal : Signal {}
}
