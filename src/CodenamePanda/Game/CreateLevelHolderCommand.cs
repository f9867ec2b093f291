/*
 * Creates the level holder as a child of the game-objects root and binds it by name for injection.
 * A prior binding under that name skips creation entirely.
 */
using UnityEngine;
using strange.extensions.command.impl;

namespace CodenamePanda.Game
{
	public class CreateLevelHolderCommand : Command
	{
		[Inject(GameElement.GAME_OBJECTS)]
		public GameObject gameObjects { get; set; }
		
		public override void Execute()
		{
			if(injectionBinder.GetBinding<GameObject>(GameElement.LEVEL_HOLDER) == null)
			{
				GameObject gameObject = new GameObject(GameElement.LEVEL_HOLDER.ToString());			
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.parent = gameObjects.transform;
				injectionBinder.Bind<GameObject>().ToValue(gameObject).ToName(GameElement.LEVEL_HOLDER);
			}
		}
	}
}
