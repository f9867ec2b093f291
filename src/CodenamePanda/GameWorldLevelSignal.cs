using strange.extensions.signal.impl;

namespace CodenamePanda
{
	/// <summary>
	/// The level chosen in the menu: the level file, the health and power tiers (0-based) and the
	/// bought boosts (bomb, flame, speed).
	/// </summary>
	public class GameWorldLevelSignal : Signal<string, int, int, bool[]> {}
}
