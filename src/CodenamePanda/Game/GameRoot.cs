/*
 * Root view whose Awake creates the GameContext around itself.
 */
using UnityEngine;
using strange.extensions.context.impl;

namespace CodenamePanda.Game
{
	public class GameRoot : ContextView
	{
		public GameRoot()
		{
		}
		
		void Awake()
		{
			context = new GameContext(this);
		}
	}
}
