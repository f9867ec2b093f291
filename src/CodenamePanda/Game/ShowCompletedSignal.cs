using strange.extensions.signal.impl;

namespace CodenamePanda.Game
{
	/// <summary>
	/// Tells that the level's goal is reached.
	/// </summary>
	public class ShowCompletedSignal : Signal<string> {}
}
