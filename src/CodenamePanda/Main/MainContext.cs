/*
 * Sets up the root injection context. StartSignal runs MainStartCommand, two views get mediators,
 * and the models, the routine runner and the global signals are bound as cross-context singletons
 * that later contexts share. After binding, postBindings finds the camera under the context view
 * and binds it under the GAME_CAMERA name for injection.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using CodenamePanda.Game;

namespace CodenamePanda.Main
{
	public class MainContext : SignalContext
	{
		public MainContext(MonoBehaviour view) : base(view){}
		
		public MainContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags){}
		
		protected override void mapBindings()
		{
			base.mapBindings();
			
			commandBinder.Bind<StartSignal>().To<MainStartCommand>();
			
			mediationBinder.Bind<MainView>().To<MainMediator>();
            mediationBinder.Bind<Menu.GameMenuInterfaceView>().To<Menu.GameMenuInterfaceMediator>();
			
			// CrossContext makes each binding visible to other contexts, and ToSingleton hands
			// every injection the same instance, so state such as the player model is shared
			// between contexts.
			injectionBinder.Bind<IGameModel>().To<GameModel>().CrossContext().ToSingleton();
			injectionBinder.Bind<IPlayerModel>().To<PlayerModel>().CrossContext().ToSingleton();
			injectionBinder.Bind<IRoutineRunner>().To<RoutineRunner>().CrossContext().ToSingleton();
			injectionBinder.Bind<ILevelData>().To<LevelData>().CrossContext().ToSingleton();
			injectionBinder.Bind<ICollectablesModel>().To<CollectablesModel>().CrossContext().ToSingleton();
			
			injectionBinder.Bind<GameInputSignal>().CrossContext().ToSingleton();
			injectionBinder.Bind<GlobalStartGameSignal>().CrossContext().ToSingleton();
			injectionBinder.Bind<GlobalQuitToMenuSignal>().CrossContext().ToSingleton();
		  	injectionBinder.Bind<GlobalPauseGameSignal>().CrossContext().ToSingleton();
		  	injectionBinder.Bind<GlobalUnpauseGameSignal>().CrossContext().ToSingleton();
		  	injectionBinder.Bind<GlobalRestartGameSignal>().CrossContext().ToSingleton();
		  	injectionBinder.Bind<GlobalChangeCameraSignal>().CrossContext().ToSingleton();
		  	injectionBinder.Bind<GlobalPlaceBombSignal>().CrossContext().ToSingleton();
			injectionBinder.Bind<GlobalDetonateBombsSignal>().CrossContext().ToSingleton();
			injectionBinder.Bind<GlobalDestroyPlayerSignal>().CrossContext().ToSingleton();
			injectionBinder.Bind<GlobalSetShieldSignal>().CrossContext().ToSingleton();
			injectionBinder.Bind<GlobalUIStatusSignal>().CrossContext().ToSingleton();
		}
		
		protected override void postBindings()
		{
			// Only the first context keeps its audio listener enabled
			if (firstContext != this)
			{
				AudioListener audioListener = (contextView as GameObject).GetComponentInChildren<AudioListener>();
				audioListener.enabled = false;
			}

			Camera gameCamera = (contextView as GameObject).GetComponentInChildren<Camera>();
			// Construction stops here when the context view has no camera below it, since commands
			// and mediators inject the named camera.
			if (gameCamera == null)
			{
				throw new System.Exception("GameContext couldn't find the game camera");
			}
			injectionBinder.Bind<Camera>().ToValue(gameCamera).ToName(CodenamePandaElement.GAME_CAMERA);
		}
	}
}
