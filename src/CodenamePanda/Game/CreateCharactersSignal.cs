using strange.extensions.signal.impl;

namespace CodenamePanda.Game
{
	/// <summary>
	/// Creates the player and the enemies of the loaded level.
	/// </summary>
	public class CreateCharactersSignal : Signal {}
}
