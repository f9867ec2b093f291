/*
 * Creates the game-objects root under the context view and binds it by name. Every holder command
 * injects this root, so it must run before them. An existing binding is reused.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.context.api;

namespace CodenamePanda.Game
{
	public class CreateGameObjectsCommand : Command
	{
		[Inject(ContextKeys.CONTEXT_VIEW)]
		public GameObject contextView { get; set; }
		
		public override void Execute()
		{
			if(injectionBinder.GetBinding<GameObject>(GameElement.GAME_OBJECTS) == null)
			{
				GameObject gameObject = new GameObject(GameElement.GAME_OBJECTS.ToString());
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.parent = contextView.transform;
				injectionBinder.Bind<GameObject>().ToValue(gameObject).ToName(GameElement.GAME_OBJECTS);
			}
		}
	}
}
