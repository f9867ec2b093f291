/*
 * Sets up the shop's StrangeIoC context. It binds StartSignal to ShopStartCommand, pairs ShopView
 * with ShopMediator, and shares a single ICommonConfig across contexts. After binding, it provides
 * the game camera under a name.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using CodenamePanda;

namespace CodenamePanda.Shop {
	public class ShopContext : SignalContext {
		
		public ShopContext(MonoBehaviour view) : base(view) {
		}

		public ShopContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags) {
		}
		
		protected override void mapBindings() {
			
			base.mapBindings();
			commandBinder.Bind<StartSignal>().To<ShopStartCommand>();
			mediationBinder.Bind<ShopView>().To<ShopMediator>();

			// Only the first context creates the cross-context CommonConfig singleton; later
			// contexts use that same instance.
			if(firstContext == this){
				injectionBinder.Bind<ICommonConfig>().To<CommonConfig>().CrossContext().ToSingleton();
			}
			
			injectionBinder.Bind<GameStatusSignal>().ToSingleton();
		}
		
		override protected void postBindings()	{
			// Contexts other than the first disable their AudioListener, so only one listener
			// stays active in the scene.
			if(firstContext != this){
				AudioListener audioListener   = (contextView as GameObject).GetComponentInChildren(typeof(AudioListener)) as AudioListener;
				audioListener.enabled = false;
			}
			Camera gameCam   = (contextView as GameObject).GetComponentInChildren<Camera>();
			if (gameCam == null)
				throw new System.Exception("GameContext couldn't find the game camera");
			// The camera is bound before base.postBindings runs, under the name
			// CodenamePandaElement.GAME_CAMERA. A context view without a camera throws instead.
			injectionBinder.Bind<Camera>().ToValue(gameCam).ToName(CodenamePandaElement.GAME_CAMERA);
			
			base.postBindings();
		}
	}
}
