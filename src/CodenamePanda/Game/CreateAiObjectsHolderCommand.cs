/*
 * Creates an empty holder for the waypoint network under the game-objects root and binds it by
 * name for injection. If that name is already bound, creation is skipped and the first holder is
 * reused.
 */
using UnityEngine;
using strange.extensions.command.impl;

namespace CodenamePanda.Game
{
	public class CreateAiObjectsHolderCommand : Command
	{
		[Inject(GameElement.GAME_OBJECTS)]
		public GameObject gameObjects { get; set;}

		public override void Execute()
		{
			if(injectionBinder.GetBinding<GameObject>(GameElement.WAYPOINT_NETWORK_HOLDER) == null)
			{
				GameObject gameObject = new GameObject(GameElement.WAYPOINT_NETWORK_HOLDER.ToString());
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.parent = gameObjects.transform;
				injectionBinder.Bind<GameObject>().ToValue(gameObject).ToName(GameElement.WAYPOINT_NETWORK_HOLDER);
			}
		}
	}
}
