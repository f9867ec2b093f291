using strange.extensions.mediation.impl;

namespace CodenamePanda.Menu
{
	/// <summary>
	/// The menu object that level selectors send their "Load" message to.
	/// </summary>
	public class GameMenuInterfaceView : View
	{
	}
}
