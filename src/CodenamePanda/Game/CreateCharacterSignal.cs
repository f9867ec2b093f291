using strange.extensions.signal.impl;

namespace CodenamePanda.Game
{
	/// <summary>
	/// Creates one character.
	/// </summary>
	public class CreateCharacterSignal : Signal<CharacterData> {}
}
