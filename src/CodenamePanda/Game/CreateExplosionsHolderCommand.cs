/*
 * Makes the parent object for pooled explosions beneath the game-objects root and registers it
 * under its name. PrecreatePooledObjectsCommand injects it, so this must run first, and an
 * existing binding prevents a duplicate.
 */
using UnityEngine;
using strange.extensions.command.impl;
using CodenamePanda.Api;

namespace CodenamePanda.Game
{
	public class CreateExplosionsHolderCommand : Command
	{
		[Inject(GameElement.GAME_OBJECTS)]
		public GameObject gameObjects { get; set; }
		
		public override void Execute()
		{
			if(injectionBinder.GetBinding<GameObject>(GameElement.EXPLOSIONS_HOLDER) == null)
			{
				GameObject gameObject = new GameObject(GameElement.EXPLOSIONS_HOLDER.ToString());
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.parent = gameObjects.transform;
				injectionBinder.Bind<GameObject>().ToValue(gameObject).ToName(GameElement.EXPLOSIONS_HOLDER);
			}
		}
	}
}
