using strange.extensions.signal.impl;

namespace CodenamePanda
{
	/// <summary>
	/// Places the level marks on the menu map.
	/// </summary>
	public class PlaceLevelMarksSignal : Signal {}
}
