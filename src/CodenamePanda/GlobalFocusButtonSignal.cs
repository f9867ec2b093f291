using strange.extensions.signal.impl;

namespace CodenamePanda
{
	/// <summary>
	/// Moves the pad focus to a button, across contexts.
	/// </summary>
	public class GlobalFocusButtonSignal : Signal<int> {}
}
