/*
 * Command that, when executed, looks up the FlowView and LevelSelect children of the injected
 * context-view game object by name.
 */
using strange.extensions.command.impl;
using UnityEngine;

namespace CodenamePanda.Menu
{
	public class MenuStartCommand : Command
	{
		
		[Inject(strange.extensions.context.api.ContextKeys.CONTEXT_VIEW)]
		public GameObject contextView { get; set; }
		
		public MenuStartCommand () {
			
		}
		
		public override void Execute(){
			Transform flowView = contextView.transform.FindChild("FlowView");
			Transform levelSelect = contextView.transform.FindChild("LevelSelect");
		}
	}
}
