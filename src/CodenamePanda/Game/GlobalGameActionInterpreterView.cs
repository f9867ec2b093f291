using strange.extensions.mediation.impl;

namespace CodenamePanda.Game
{
	/// <summary>
	/// Marks where the game context hears the cross-context game actions (see its mediator).
	/// </summary>
	public class GlobalGameActionInterpreterView : View
	{
	}
}
