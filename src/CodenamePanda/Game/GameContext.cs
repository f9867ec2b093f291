/*
 * Configures the game's injection context: it maps signals to commands, views to mediators, and
 * interfaces to implementations. Whether this is the first context decides much of it. The first
 * context runs the standalone start sequence and owns the cross-context models and global signals.
 * A later context reuses those and only switches the UI to the game state. postBindings must find
 * a camera under the context view, and it sets up both GameObject pools from the common config
 * before the base class continues.
 */
using System;
using UnityEngine;
using strange.extensions.context.impl;
using strange.extensions.signal.api;
using CodenamePanda.Api;
using strange.extensions.pool.api;
using strange.extensions.pool.impl;

namespace CodenamePanda.Game
{
	public class GameContext : SignalContext
	{
		public GameContext(MonoBehaviour view) : base(view)
		{
		}
		
		public GameContext(MonoBehaviour view, strange.extensions.context.api.ContextStartupFlags flags) : base(view, flags)
		{
		}
		
		protected override void mapBindings()
		{
			base.mapBindings();
			
			// The first context starts the game itself, so its sequence ends by creating the game
			// view and dispatching the global start. InSequence runs the commands one after
			// another, and Once unbinds them after the first dispatch.
			if(Context.firstContext == this)
			{
				// Order matters: the root must exist before the holders that parent to it. The
				// bombs and explosions holders must exist before the pooling command that injects
				// them.
				commandBinder.Bind<StartSignal>()
					.To<AddGameTimeCommand>()
					.To<CreateGameObjectsCommand>()
					.To<CreateLevelHolderCommand>()
					.To<CreatePlayerHolderCommand>()
					.To<CreateNpcHolderCommand>()
					.To<CreateAiObjectsHolderCommand>()
					.To<CreateItemsHolderCommand>()
					.To<CreateBombsHolderCommand>()
					.To<CreateExplosionsHolderCommand>()
					.To<CreateDataViewCommand>()
					.To<PrecreatePooledObjectsCommand>()
					.To<GameIndependentStartCommand>()
					.InSequence()
					.Once();
			}
			else
			{
				// A later context is bound without InSequence. It ends with
				// GameModuleStartCommand, which only switches the UI state and does not create the
				// game view.
				commandBinder.Bind<StartSignal>()
					.To<AddGameTimeCommand>()
					.To<CreateGameObjectsCommand>()
					.To<CreateLevelHolderCommand>()
					.To<CreatePlayerHolderCommand>()
					.To<CreateNpcHolderCommand>()
					.To<CreateAiObjectsHolderCommand>()
					.To<CreateItemsHolderCommand>()
					.To<CreateBombsHolderCommand>()
					.To<CreateExplosionsHolderCommand>()
					.To<CreateDataViewCommand>()
					.To<PrecreatePooledObjectsCommand>()
					.To<GameModuleStartCommand>()
					.Once();
			}

			commandBinder.Bind<StartGameSignal>().To<LoadLevelCommand>().InSequence();
			commandBinder.Bind<QuitToMenuSignal>().To<DestroyLevelCommand>();
			commandBinder.Bind<PauseGameSignal>().To<GamePausedCommand>();
			commandBinder.Bind<UnpauseGameSignal>().To<GameUnpausedCommand>();
			// Restart destroys the current level and then loads it again, in that order.
			commandBinder.Bind<RestartGameSignal>().To<DestroyLevelCommand>().To<LoadLevelCommand>().InSequence();
			commandBinder.Bind<CreateWaypointNetworkSignal>().To<CreateWaypointNetworkCommand>();
			commandBinder.Bind<CreateCharactersSignal>().To<CreateCharactersCommand>();
			commandBinder.Bind<CreateCharacterSignal>().To<CreateCharacterCommand>();
			commandBinder.Bind<ConstructLevelSignal>().To<ConstructLevelCommand>();
			commandBinder.Bind<PlaceItemsSignal>().To<PlaceItemsCommand>();
			commandBinder.Bind<PlaceBombSignal>().To<PlaceBombCommand>();
			// Pooled reuses command instances for explosions instead of building a new one on each
			// dispatch.
			commandBinder.Bind<CreateExplosionSignal>().To<CreateExplosionCommand>().Pooled();
			commandBinder.Bind<CreateWaypointAtPositionSignal>().To<CreateWaypointAtPositionCommand>();
			commandBinder.Bind<SetShieldSignal>().To<SetShieldCommand>();

			// When a view of a bound type registers with this context, its mediator is created and
			// attached.
			mediationBinder.Bind<GameView>().To<GameMediator>();
			mediationBinder.Bind<DataView>().To<DataMediator>();
			mediationBinder.Bind<PlayerMovementView>().To<PlayerMovementMediator>();
			mediationBinder.Bind<PlayerShieldView>().To<PlayerShieldMediator>();
			mediationBinder.Bind<PlayerColliderTriggerView>().To<PlayerColliderTriggerMediator>();
			mediationBinder.Bind<AIMovementView>().To<AIMovementMediator>();
			mediationBinder.Bind<CameraView>().To<CameraMediator>();
			mediationBinder.Bind<BombView>().To<BombMediator>();
			mediationBinder.Bind<DestroyableCubeView>().To<DestroyableCubeMediator>();
			mediationBinder.Bind<GlobalGameActionInterpreterView>().To<GlobalGameActionInterpreterMediator>();
			mediationBinder.Bind<WaypointNetworkView>().To<WaypointNetworkMediator>();

			mediationBinder.Bind<CollectableView>().To<CollectableMediator>();
			mediationBinder.Bind<PlayerFlashView>().To<PlayerFlashMediator>();
			// The views of the UIScene, which register with this context.
			mediationBinder.Bind<UI.UiPopUpView>().To<UI.UiPopUpMediator>();
			mediationBinder.Bind<UI.TouchControlsView>().To<UI.TouchControlsMediator>();
			mediationBinder.Bind<UI.UILayoutView>().To<UI.UILayoutMediator>();

			
			if(Context.firstContext == this)
			{
				// Cross-context singletons are bound only in the first context. Later contexts
				// resolve them from it.
				injectionBinder.Bind<ICommonConfig>().To<CommonConfig>().CrossContext().ToSingleton();
			}

			if(Context.firstContext == this)
			{
				injectionBinder.Bind<IGameModel>().To<GameModel>().ToSingleton().CrossContext();
				injectionBinder.Bind<IPlayerModel>().To<PlayerModel>().ToSingleton().CrossContext();
			}
			
			if(Context.firstContext == this)
			{
				// These are bound only in the first context and without CrossContext, so a later
				// context does not receive them from this binding.
				injectionBinder.Bind<IRoutineRunner>().To<RoutineRunner>().ToSingleton();
				injectionBinder.Bind<ILevelData>().To<LevelData>().ToSingleton();
			}
			
			if(Context.firstContext == this)
			{
				injectionBinder.Bind<ICollectablesModel>().To<CollectablesModel>().CrossContext().ToSingleton();
			}
			
			// Three input implementations share the IInput type and are told apart by
			// GameInputType name.
			injectionBinder.Bind<IInput>().To<KeyboardInput>().ToName(GameInputType.KEYBOARD).ToSingleton();
			injectionBinder.Bind<IInput>().To<JoystickInput>().ToName(GameInputType.JOYSTICK).ToSingleton();
			injectionBinder.Bind<IInput>().To<ControllerInput>().ToName(GameInputType.CONTROLLER).ToSingleton();
			injectionBinder.Bind<IScreenUtil>().To<ScreenUtil>().ToSingleton();
			injectionBinder.Bind<ILoadLevelService>().To<LoadLevelService>().ToSingleton();
			injectionBinder.Bind<IPathFinder>().To<AStarPathFinder>().ToSingleton();
			injectionBinder.Bind<ICoroutineHelper>().To<CoroutineHelper>().ToSingleton();
			// Without ToSingleton, each injection of IMovementControl gets a new MovementControl.
			injectionBinder.Bind<IMovementControl>().To<MovementControl>();
			
			if(Context.firstContext == this)
			{
				// Global signals are cross-context singletons, so a dispatch in one context
				// reaches listeners in another.
				injectionBinder.Bind<GlobalStartGameSignal>().CrossContext().ToSingleton();
				injectionBinder.Bind<GlobalQuitToMenuSignal>().CrossContext().ToSingleton();
				injectionBinder.Bind<GlobalPauseGameSignal>().CrossContext().ToSingleton();
				injectionBinder.Bind<GlobalUnpauseGameSignal>().CrossContext().ToSingleton();
				injectionBinder.Bind<GlobalRestartGameSignal>().CrossContext().ToSingleton();
				injectionBinder.Bind<GlobalChangeCameraSignal>().CrossContext().ToSingleton();
				injectionBinder.Bind<GlobalPlaceBombSignal>().CrossContext().ToSingleton();
				injectionBinder.Bind<GlobalDetonateBombsSignal>().CrossContext().ToSingleton();
				injectionBinder.Bind<GlobalDestroyPlayerSignal>().CrossContext().ToSingleton();
				injectionBinder.Bind<GameInputSignal>().CrossContext().ToSingleton();
				injectionBinder.Bind<GlobalSetShieldSignal>().CrossContext().ToSingleton();

				injectionBinder.Bind<GlobalUIStatusSignal>().CrossContext().ToSingleton();
				injectionBinder.Bind<GlobalReviveSignal>().CrossContext().ToSingleton();
				injectionBinder.Bind<GlobalShareSignal>().CrossContext().ToSingleton();
				injectionBinder.Bind<GlobalFocusButtonSignal>().CrossContext().ToSingleton();
			}

			// Bound cross-context in every context, not only the first.
			injectionBinder.Bind<GameStatusSignal>().CrossContext().ToSingleton();

			// These signals are singletons local to this context.
			injectionBinder.Bind<CameraActivationSignal>().ToSingleton();
			injectionBinder.Bind<DetonateBombsSignal>().ToSingleton();
			injectionBinder.Bind<ActivateShieldSignal>().ToSingleton();
			injectionBinder.Bind<ActivateFlashSignal>().ToSingleton();
			injectionBinder.Bind<SendBubbleMsgSignal>().ToSingleton();


			injectionBinder.Bind<ShowCompletedSignal>().ToSingleton();
			injectionBinder.Bind<ShareSignal>().ToSingleton();
			
			//InfliteBombs
			injectionBinder.Bind<IPool<GameObject>>().To<Pool<GameObject>>().ToSingleton().ToName(GameElement.BOMB_OBJECT);
			
			//Explosions
			injectionBinder.Bind<IPool<GameObject>>().To<Pool<GameObject>>().ToSingleton().ToName(GameElement.BOMB_EXPLOSION_OBJECT_POOL);
		}
		
		protected override void postBindings()
		{
			// contextView is stored as an object and must be cast. GetComponentInChildren also
			// checks the root object itself.
			Camera gameCamera = (contextView as GameObject).GetComponentInChildren<Camera>();

			// Without a camera the context stops with an exception instead of binding null.
			if(gameCamera == null)
			{
				throw new Exception("GameContext couldn't find the game camera");
			}

			injectionBinder.Bind<Camera>().ToValue(gameCamera).ToName(CodenamePandaElement.GAME_CAMERA);

			// Read here because both pools need prefab names and the resource folder from the
			// common config.
			ICommonConfig commonConfigModel = injectionBinder.GetInstance<ICommonConfig>();

			//InfliteBombs
			IPool<GameObject> bombObjectPool = injectionBinder.GetInstance<IPool<GameObject>>(GameElement.BOMB_OBJECT);
			// The provider loads the prefab from the items location joined with the prefab name.
			// INCREMENT inflation grows the pool by one instance whenever it runs out.
			bombObjectPool.instanceProvider = new ResourceInstanceProvider(commonConfigModel.bombObject, (commonConfigModel.itemsLocation + commonConfigModel.bombObject));
			bombObjectPool.inflationType = strange.extensions.pool.api.PoolInflationType.INCREMENT;

			IPool<GameObject> bombExplosionObjectPool = injectionBinder.GetInstance<IPool<GameObject>>(GameElement.BOMB_EXPLOSION_OBJECT_POOL);
			bombExplosionObjectPool.instanceProvider = new ResourceInstanceProvider(commonConfigModel.bombExplosionObject, (commonConfigModel.itemsLocation + commonConfigModel.bombExplosionObject));
			bombExplosionObjectPool.inflationType = strange.extensions.pool.api.PoolInflationType.INCREMENT;

			// Called last so the camera binding and configured pools exist before the base class
			// proceeds.
			base.postBindings();
		}
	}
}
