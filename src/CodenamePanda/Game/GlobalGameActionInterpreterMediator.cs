/*
 * Bridges the cross-context Global signals to this context's own command signals. On registration
 * each global signal gets the matching local Dispatch as a listener, and on removal the same
 * method groups are unhooked, so a removed mediator forwards nothing. Arguments pass through
 * unchanged: a path given to GlobalRestartGameSignal reaches RestartGameSignal as it is.
 */
using CodenamePanda.Api;
using strange.extensions.mediation.impl;

namespace CodenamePanda.Game
{
	/// <summary>
	/// Hands the cross-context game actions on to this context's command signals. The start that
	/// the context's own start sequence asked for before this mediator existed is handed on when
	/// it registers.
	/// </summary>
	public class GlobalGameActionInterpreterMediator : Mediator
	{
		[Inject] public GlobalGameActionInterpreterView view { get; set; }
		[Inject] public IGameModel gameModel { get; set; }
		[Inject] public GlobalStartGameSignal globalStartGameSignal { get; set; }
		[Inject] public GlobalRestartGameSignal globalRestartGameSignal { get; set; }
		[Inject] public GlobalQuitToMenuSignal globalQuitToMenuSignal { get; set; }
		[Inject] public GlobalPauseGameSignal globalPauseGameSignal { get; set; }
		[Inject] public GlobalUnpauseGameSignal globalUnpauseGameSignal { get; set; }
		[Inject] public GlobalPlaceBombSignal globalPlaceBombSignal { get; set; }
		[Inject] public GlobalDetonateBombsSignal globalDetonateBombsSignal { get; set; }
		[Inject] public GlobalSetShieldSignal globalSetShieldSignal { get; set; }
		[Inject] public StartGameSignal startGameSignal { get; set; }
		[Inject] public RestartGameSignal restartGameSignal { get; set; }
		[Inject] public QuitToMenuSignal quitToMenuSignal { get; set; }
		[Inject] public PauseGameSignal pauseGameSignal { get; set; }
		[Inject] public UnpauseGameSignal unpauseGameSignal { get; set; }
		[Inject] public PlaceBombSignal placeBombSignal { get; set; }
		[Inject] public DetonateBombsSignal detonateBombsSignal { get; set; }
		[Inject] public SetShieldSignal setShieldSignal { get; set; }

		public override void OnRegister()
		{
			// The pairs are one to one. Adding a global action means a line here and a matching
			// RemoveListener in OnRemove; otherwise the listener outlives the mediator.
			globalStartGameSignal.AddListener(startGameSignal.Dispatch);
			globalRestartGameSignal.AddListener(restartGameSignal.Dispatch);
			globalQuitToMenuSignal.AddListener(quitToMenuSignal.Dispatch);
			globalPauseGameSignal.AddListener(pauseGameSignal.Dispatch);
			globalUnpauseGameSignal.AddListener(unpauseGameSignal.Dispatch);
			globalPlaceBombSignal.AddListener(placeBombSignal.Dispatch);
			globalDetonateBombsSignal.AddListener(detonateBombsSignal.Dispatch);
			globalSetShieldSignal.AddListener(setShieldSignal.Dispatch);
			// With a null or empty loadedLevelPath, the start is dispatched here with
			// GameWorldLevel.value. With any other path, OnRegister dispatches no start.
			if (string.IsNullOrEmpty(gameModel.loadedLevelPath))
				startGameSignal.Dispatch(GameWorldLevel.value);
		}

		public override void OnRemove()
		{
			// Delegates made from the same Dispatch method group on the same signal instance
			// compare equal, so each RemoveListener undoes its pairing from OnRegister.
			globalStartGameSignal.RemoveListener(startGameSignal.Dispatch);
			globalRestartGameSignal.RemoveListener(restartGameSignal.Dispatch);
			globalQuitToMenuSignal.RemoveListener(quitToMenuSignal.Dispatch);
			globalPauseGameSignal.RemoveListener(pauseGameSignal.Dispatch);
			globalUnpauseGameSignal.RemoveListener(unpauseGameSignal.Dispatch);
			globalPlaceBombSignal.RemoveListener(placeBombSignal.Dispatch);
			globalDetonateBombsSignal.RemoveListener(detonateBombsSignal.Dispatch);
			globalSetShieldSignal.RemoveListener(setShieldSignal.Dispatch);
		}
	}
}
