using strange.extensions.signal.impl;

namespace CodenamePanda.Game
{
	/// <summary>
	/// Builds the loaded level's objects.
	/// </summary>
	public class ConstructLevelSignal : Signal {}
}
