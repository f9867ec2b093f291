using strange.extensions.signal.impl;

namespace CodenamePanda
{
	/// <summary>
	/// Leaves the level for the menu, across contexts.
	/// </summary>
	public class GlobalQuitToMenuSignal : Signal {}
}
