/*
 * Creates the NPC holder under the game-objects root and registers it by name for injection. If a
 * binding already exists, the command leaves everything as it is.
 */
using UnityEngine;
using strange.extensions.command.impl;

namespace CodenamePanda.Game
{
	public class CreateNpcHolderCommand : Command
	{
		[Inject(GameElement.GAME_OBJECTS)]
		public GameObject gameObjects { get; set; }
		
		public override void Execute()
		{
			if(injectionBinder.GetBinding<GameObject>(GameElement.NPC_HOLDER) == null)
			{
				GameObject gameObject = new GameObject(GameElement.NPC_HOLDER.ToString());
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.parent = gameObjects.transform;
				injectionBinder.Bind<GameObject>().ToValue(gameObject).ToName(GameElement.NPC_HOLDER);
			}
		}
	}
}
