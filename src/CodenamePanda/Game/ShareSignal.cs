using strange.extensions.signal.impl;

namespace CodenamePanda.Game
{
	/// <summary>
	/// Shares the game.
	/// </summary>
	public class ShareSignal : Signal {}
}
