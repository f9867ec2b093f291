/*
 * Strange command that receives an injected IGameModel before Execute is invoked.
 */
using strange.extensions.command.impl;
using UnityEngine;

namespace CodenamePanda.Menu
{
	public class GameStateChangeCommand : Command
	{
		[Inject]public IGameModel iGameModel{get;set;}

		public GameStateChangeCommand()
		{
		}

		public override void Execute()
		{
		}
	}
}
