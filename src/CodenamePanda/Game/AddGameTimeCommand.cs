/*
 * Attaches a GameTime component to the context's root object, and runs first in the start
 * sequences.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.context.api;

namespace CodenamePanda.Game
{
	public class AddGameTimeCommand : Command
	{
		[Inject(ContextKeys.CONTEXT_VIEW)]
		public GameObject contextView { get; set; }

		public override void Execute()
		{
			contextView.AddComponent<GameTime>();
		}
	}
}
