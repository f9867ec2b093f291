/*
 * Creates the player holder beneath the game-objects root and binds it by name for injection. An
 * existing binding under that name means no second holder is made.
 */
using UnityEngine;
using strange.extensions.command.impl;

namespace CodenamePanda.Game
{
	public class CreatePlayerHolderCommand : Command
	{
		[Inject(GameElement.GAME_OBJECTS)]
		public GameObject gameObjects { get; set; }

		public override void Execute()
		{
			if(injectionBinder.GetBinding<GameObject>(GameElement.PLAYER_HOLDER) == null)
			{
				GameObject gameObject = new GameObject(GameElement.PLAYER_HOLDER.ToString());
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.parent = gameObjects.transform;
				injectionBinder.Bind<GameObject>().ToValue(gameObject).ToName(GameElement.PLAYER_HOLDER);
			}
		}
	}
}
