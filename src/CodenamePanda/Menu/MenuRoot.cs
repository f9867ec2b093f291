/*
 * Scene entry point that creates the menu context in Start, which triggers all of the binding
 * above.
 */
using UnityEngine;
using strange.extensions.context.impl;

namespace CodenamePanda.Menu
{
	public class MenuRoot : ContextView
	{
		public MenuRoot()
		{

		}

		void Start() {
			context = new MenuContext(this);
		}

	}
}
