/*
 * Converts the stored "world-level" progress string from the common config into the two numbers
 * passed to the view's setLevelMarks when the mediator registers.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using CodenamePanda;

namespace CodenamePanda.Menu{
	public class WorldWrapperMediator : Mediator {

		[Inject]
		public WorldWrapperView view { get; set; }

		[Inject]
		public ICommonConfig commonConfig { get; set; }

		public override void OnRegister()
		{

			string lastLevel = commonConfig.levelCompleted;
			if(string.IsNullOrEmpty(lastLevel))
			{
				// Missing progress is treated as world 0, level 0.
				lastLevel = "0-0";
			}

			// For example, "2-4" becomes setLevelMarks(2, 4). A value without a '-' or with a
			// non-numeric part throws in int.Parse.
			string[] lastLevelData = lastLevel.Split('-');

			view.setLevelMarks(int.Parse(lastLevelData[0]), int.Parse(lastLevelData[1]));

		}
		
		public override void OnRemove()
		{
		}
	}
}
