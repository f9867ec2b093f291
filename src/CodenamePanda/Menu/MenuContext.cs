/*
 * Builds the menu's injection context. It maps signals to commands and view types to mediators,
 * and, only when this is the first context created, the singletons it shares with later contexts.
 * postBindings then adapts the scene to the device by turning off the context's audio listener and
 * stripping shadows and tagged effects. Finally it registers the menu camera under a name so that
 * mediators and commands can inject it.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.command.api;
using strange.extensions.command.impl;

namespace CodenamePanda.Menu
{
	public class MenuContext : SignalContext
	{

		public MenuContext(MonoBehaviour view) : base(view)
		{

		}

		public MenuContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
		{

		}

		protected override void mapBindings()
		{
			// Runs the base mapping first so that its bindings are in place before the
			// menu-specific ones are added.
			base.mapBindings ();

			// Commands
			commandBinder.Bind<StartSignal>().To<MenuStartCommand>();
			commandBinder.Bind<PlaceLevelMarksSignal>().To<PlaceLevelMarksCommand>();

			// Mediation Bindings
			mediationBinder.Bind<GameMenuInterfaceView>().To<GameMenuInterfaceMediator>();
			mediationBinder.Bind<LevelSelectorView>().To<LevelSelectorMediator>();
			mediationBinder.Bind<WorldWrapperView>().To<WorldWrapperMediator>();
			mediationBinder.Bind<LevelSelectorGUI>().To<LevelSelectorGUIMediator>();
			mediationBinder.Bind<EveryplayControl.EveryplayView>().To<EveryplayControl.EveryplayMediator>();

			// Shared bindings for both MenuContext and GameContext
			if(Context.firstContext == this)
			{
				// Models
				injectionBinder.Bind<ICommonConfig>().To<CommonConfig>().CrossContext().ToSingleton();
				// Each model here is a cross-context singleton: the first context creates it, and
				// later contexts resolve the same instance. That is why this block runs only when
				// this context is first.
				injectionBinder.Bind<IGameModel>().To<GameModel>().CrossContext().ToSingleton();
				injectionBinder.Bind<IPlayerModel>().To<PlayerModel>().CrossContext().ToSingleton();
				injectionBinder.Bind<IRoutineRunner>().To<RoutineRunner>().CrossContext().ToSingleton();
				injectionBinder.Bind<ILevelData>().To<LevelData>().CrossContext().ToSingleton();
				injectionBinder.Bind<ICollectablesModel>().To<CollectablesModel>().CrossContext().ToSingleton();

				// Signal bindings
				injectionBinder.Bind<GameInputSignal>().CrossContext().ToSingleton();
				// The global signals are shared instances, so a dispatch in one context reaches
				// listeners bound in another.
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
				// IScreenUtil, like GameWorldLevelSignal below, has no CrossContext, so only this
				// context's injector resolves it.
				injectionBinder.Bind<IScreenUtil>().To<ScreenUtil>().ToSingleton();
				injectionBinder.Bind<GlobalUIStatusSignal>().CrossContext().ToSingleton();
				injectionBinder.Bind<GameWorldLevelSignal>().ToSingleton();
			}
		}

		protected override void postBindings ()
		{
			// The AudioListener under the context view is turned off on every device, before any
			// device checks.
			AudioListener audioListener = (contextView as GameObject).GetComponentInChildren<AudioListener>();
			audioListener.enabled = false;
			
			// Reduced-effects path: every light loses its shadows and every object tagged
			// SpecialEffect is deactivated. This is skipped if the GPU reports as an NVIDIA Tegra
			// or the device identifier is one of the four listed.
			if (!(SystemInfo.graphicsDeviceVendor == "NVIDIA Corporation" && SystemInfo.graphicsDeviceName == "NVIDIA Tegra") 
			    && !(SystemInfo.deviceUniqueIdentifier == "b30f361970512b02c07c0b6159583a91") 
			    && !(SystemInfo.deviceUniqueIdentifier == "d0f8c88883cdf014c5cb252cbaf61da2")
			    && !(SystemInfo.deviceUniqueIdentifier == "1b021fc52e8d898e40f44deb913491978da37430")
			    && !(SystemInfo.deviceUniqueIdentifier == "a7d031b6b2d0802d530a44c4c6b40406"))
			{
				// Remove shadows
				Light[] lights = Object.FindObjectsOfType<Light>();
				foreach (Light light in lights)
				{
					light.shadows = LightShadows.None;
				}
				
				// Remove particle systems
				GameObject[] specialEffects = GameObject.FindGameObjectsWithTag("SpecialEffect");
				foreach(GameObject specialEffect in specialEffects)
				{
					// Turn off all special effects
					specialEffect.SetActive(false);
				}
			}
			
			// Google ADT-1 gets a separate check that removes shadows only, so tagged effects stay
			// active unless the branch above already turned them off.
			if (SystemInfo.deviceModel == "Google ADT-1")
			{
				// Remove shadows
				Light[] lights = Object.FindObjectsOfType<Light>();
				foreach (Light light in lights)
				{
					light.shadows = LightShadows.None;
				}
			}
			
			// The named binding below is the only way the menu camera becomes injectable, so a
			// missing camera stops startup here.
			Camera camera = (contextView as GameObject).GetComponentInChildren<Camera>();
			if(camera == null)
			{
				throw new System.Exception("GameContext couldn't find the game camera");
			}
			// Consumers must request the MENU_CAMERA name; an unnamed Camera injection does not
			// match this binding.
			injectionBinder.Bind<Camera>().ToValue(camera).ToName(CodenamePandaElement.MENU_CAMERA);
		}
	}
}
