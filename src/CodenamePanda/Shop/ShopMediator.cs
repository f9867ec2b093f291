/*
 * Mediator that ShopContext pairs with ShopView. It holds a UI state, a scroll position, a world
 * list and gameActionSignal, and its OnRegister and OnRemove bodies are empty.
 */
using System.Collections.Generic;
using UnityEngine;
using static CodenamePanda.UI.UIView;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using CodenamePanda;

namespace CodenamePanda.Shop {
	public class ShopMediator : Mediator {

		private UIState state;
		
		[Inject] public ShopView view{get; set;}

		private Vector2 scrollPosition;

		private List<World> worlds = new List<World>();

		public Signal<PushButton, object> gameActionSignal = new Signal<PushButton, object>();

		public override void OnRegister()
		{

		}

		public override void OnRemove() {
		
		}
	}
}
