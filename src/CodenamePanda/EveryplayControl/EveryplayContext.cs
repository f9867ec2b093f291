/*
 * Sets up a Strange signal context for Everyplay. StartSignal is bound to EveryplayStartCommand,
 * EveryplayView is given EveryplayMediator, and the game-wide signals are bound as singletons only
 * when this is the first context. Each injection point in that context then receives the same
 * instance of each signal.
 */
using UnityEngine;
using strange.extensions.context.impl;
using strange.extensions.context.api;

namespace CodenamePanda.EveryplayControl
{
	//EveryplayContext is the Strange context where we can create new classes on the fly while not requiring them to be attached as Unity components to game objects.
	
	public class EveryplayContext : SignalContext
	{
		
		public EveryplayContext (MonoBehaviour view) : base(view)
		{
		}

		public EveryplayContext (MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
		{
		}
		
		protected override void mapBindings ()
		{
			base.mapBindings ();
			// Dispatching StartSignal in this context creates and runs an EveryplayStartCommand.
			commandBinder.Bind<StartSignal> ().To<EveryplayStartCommand> ();
			
			//Mediators
			mediationBinder.Bind<EveryplayView> ().To<EveryplayMediator> ();
			// Only the first context to be created binds the global signals, so they are bound
			// once and not again by later contexts.
			if (firstContext == this) {
				//Signals
				injectionBinder.Bind<GlobalStartGameSignal>().ToSingleton();
				injectionBinder.Bind<GlobalQuitToMenuSignal>().ToSingleton();
				injectionBinder.Bind<GlobalPauseGameSignal>().ToSingleton();
				injectionBinder.Bind<GlobalUnpauseGameSignal>().ToSingleton();
				injectionBinder.Bind<GlobalRestartGameSignal>().ToSingleton();
				injectionBinder.Bind<GlobalChangeCameraSignal>().ToSingleton();
				injectionBinder.Bind<GlobalPlaceBombSignal>().ToSingleton();
				injectionBinder.Bind<GlobalDetonateBombsSignal>().ToSingleton();
				injectionBinder.Bind<GlobalDestroyPlayerSignal>().ToSingleton();
				injectionBinder.Bind<GameInputSignal>().ToSingleton();
				injectionBinder.Bind<GlobalSetShieldSignal>().ToSingleton();
				injectionBinder.Bind<GlobalUIStatusSignal>().ToSingleton();
				injectionBinder.Bind<GlobalReviveSignal>().ToSingleton();
				injectionBinder.Bind<GlobalShareSignal>().ToSingleton();
				injectionBinder.Bind<GlobalFocusButtonSignal>().ToSingleton();
			}
			
		}
	}
	
}
