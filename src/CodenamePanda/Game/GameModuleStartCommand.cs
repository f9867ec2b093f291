/*
 * Only switches the UI to the game state; a later context runs it in place of starting the game.
 */
using UnityEngine;
using strange.extensions.command.impl;

namespace CodenamePanda.Game
{
	public class GameModuleStartCommand : Command
	{
		[Inject]
		public GlobalUIStatusSignal changeUIStateSignal {get; set;}

		public override void Execute()
		{
			changeUIStateSignal.Dispatch(UIState.GAME);
		}
	}
}
