/*
 * Creates a holder for shields as a child of the game-objects root and binds it by name for
 * injection. When the name is already bound, the command creates nothing.
 */
using UnityEngine;
using strange.extensions.command.impl;

namespace CodenamePanda.Game
{
	public class CreateShieldsHolderCommand : Command
	{
		[Inject(GameElement.GAME_OBJECTS)]
		public GameObject gameObjects { get; set;}
		
		public override void Execute()
		{
			if(injectionBinder.GetBinding<GameObject>(GameElement.SHIELDS_HOLDER) == null)
			{
				GameObject gameObject = new GameObject(GameElement.SHIELDS_HOLDER.ToString());
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.parent = gameObjects.transform;
				injectionBinder.Bind<GameObject>().ToValue(gameObject).ToName(GameElement.SHIELDS_HOLDER);
			}
		}
	}
}
