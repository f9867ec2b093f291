/*
 * Adds an items holder beneath the game-objects root and binds it by name for injection. When that
 * name is already bound, nothing new is created.
 */
using UnityEngine;
using strange.extensions.command.impl;

namespace CodenamePanda.Game
{
	public class CreateItemsHolderCommand : Command
	{
		[Inject(GameElement.GAME_OBJECTS)]
		public GameObject gameObjects { get; set; }
		
		public override void Execute()
		{
			if(injectionBinder.GetBinding<GameObject>(GameElement.ITEMS_HOLDER) == null)
			{
				GameObject gameObject = new GameObject(GameElement.ITEMS_HOLDER.ToString());
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.parent = gameObjects.transform;
				injectionBinder.Bind<GameObject>().ToValue(gameObject).ToName(GameElement.ITEMS_HOLDER);
			}
		}
	}
}
