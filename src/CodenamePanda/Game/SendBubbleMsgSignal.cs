using strange.extensions.signal.impl;

namespace CodenamePanda.Game
{
	/// <summary>
	/// Shows a message in the player's speech bubble.
	/// </summary>
	public class SendBubbleMsgSignal : Signal<string> {}
}
