/*
 * Connects the level selector GUI view to the shared configuration, so the view receives the
 * stored music and sound toggles once it is registered.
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
	public class LevelSelectorGUIMediator : Mediator
	{
		public LevelSelectorGUIMediator()
		{

		}
		[Inject]
		public LevelSelectorGUI view {get;set;}
		
		[Inject]
		public ICommonConfig commonConfig { get; set; }
		
		public override void OnRegister() {
			// In StrangeIoC, OnRegister runs after injection, so both view and commonConfig are
			// set by this point.
			view.InitializeValues(commonConfig.musicOn, commonConfig.soundsOn);
		}
		
		public override void OnRemove() {
		}
	}
}
