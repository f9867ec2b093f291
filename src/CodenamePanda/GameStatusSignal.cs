using strange.extensions.signal.impl;

namespace CodenamePanda
{
	/// <summary>
	/// Carries an item of the status panel and its count.
	/// </summary>
	public class GameStatusSignal : Signal<gameItem, int> {}
}
