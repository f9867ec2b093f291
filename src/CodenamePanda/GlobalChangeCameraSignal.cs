using strange.extensions.signal.impl;

namespace CodenamePanda
{
	/// <summary>
	/// Switches to the next camera view, across contexts.
	/// </summary>
	public class GlobalChangeCameraSignal : Signal {}
}
