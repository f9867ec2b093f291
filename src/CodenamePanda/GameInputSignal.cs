using strange.extensions.signal.impl;

namespace CodenamePanda
{
	/// <summary>
	/// Carries the GameInputEvent flags of the on-screen controls.
	/// </summary>
	public class GameInputSignal : Signal<int> {}
}
