/*
 * Ends the first context's start sequence. It instantiates the game view prefab at the origin
 * under the context root, dispatches the global start with GameWorldLevel's value, and switches
 * the UI to the game state.
 */
using System;
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.context.api;

namespace CodenamePanda.Game
{
	public class GameIndependentStartCommand : Command
	{
		[Inject(ContextKeys.CONTEXT_VIEW)]
		public GameObject contextView { get; set; }

		[Inject]
		public GlobalStartGameSignal globalStartGameSignal { get; set; }

		[Inject]
		public GlobalUIStatusSignal changeUIStateSignal { get; set; }


		public override void Execute()
		{
			GameObject gameView = UnityEngine.Object.Instantiate(CodenamePanda.Api.Singleton<GamePrefabs>.Instance.GameView, Vector3.zero, Quaternion.identity) as GameObject;
			gameView.transform.parent = contextView.transform;

			globalStartGameSignal.Dispatch(CodenamePanda.Api.GameWorldLevel.value);
			changeUIStateSignal.Dispatch(UIState.GAME);
		}
	}
}
