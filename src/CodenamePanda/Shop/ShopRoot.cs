/*
 * On Awake it creates the ShopContext that sets up the shop's bindings for this GameObject.
 */
using UnityEngine;
using strange.extensions.context.impl;

namespace CodenamePanda.Shop {
	public class ShopRoot : ContextView {
		void Awake() {
			context = new ShopContext(this);
		}
	}
}
