/*
 * Creates the bombs holder under the game-objects root and binds it by name.
 * PrecreatePooledObjectsCommand injects it, and an existing binding prevents a second holder.
 */
using UnityEngine;
using strange.extensions.command.impl;

namespace CodenamePanda.Game
{
	public class CreateBombsHolderCommand : Command
	{
		[Inject(GameElement.GAME_OBJECTS)]
		public GameObject gameObjects { get; set; }

		public override void Execute()
		{
			if(injectionBinder.GetBinding<GameObject>(GameElement.BOMBS_HOLDER) == null)
			{
				GameObject gameObject = new GameObject(GameElement.BOMBS_HOLDER.ToString());
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.parent = gameObjects.transform;
				injectionBinder.Bind<GameObject>().ToValue(gameObject).ToName(GameElement.BOMBS_HOLDER);
			}
		}
	}
}
