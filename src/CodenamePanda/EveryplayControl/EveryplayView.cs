using strange.extensions.mediation.impl;

namespace CodenamePanda.EveryplayControl
{
	/// <summary>
	/// The Everyplay replay panel; it is shown while displayed is set.
	/// </summary>
	public class EveryplayView : View
	{
		public bool displayed { get; set; }
	}
}
