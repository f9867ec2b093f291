/*
 * Hands the injected player, game and collectables models to the data view once, at registration;
 * removal needs no cleanup because no listeners are added.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace CodenamePanda.Game
{
	public class DataMediator : Mediator
	{
		[Inject] public DataView view { get; set; }
		[Inject] public IPlayerModel playerModel { get; set; }
		[Inject] public IGameModel gameModel { get; set; }
		[Inject] public ICollectablesModel collectablesModel { get; set; }

		public override void OnRegister()
		{
			view.Init(playerModel, gameModel, collectablesModel);
		}

		public override void OnRemove()
		{}
	}
}
