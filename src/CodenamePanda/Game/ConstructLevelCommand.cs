using System.Linq;
using CodenamePanda.Api;
using strange.extensions.command.impl;
using UnityEngine;

namespace CodenamePanda.Game
{
	/// <summary>
	/// Builds the loaded level under the level holder: one level object holding the background,
	/// the floor tiles and the walls, each from the prefab of its name, at its position. The
	/// destroyable walls get their hit points and count the caged panda kids.
	/// </summary>
	public class ConstructLevelCommand : Command
	{
		[Inject(GameElement.LEVEL_HOLDER)]
		public GameObject levelHolder { get; set; }

		[Inject]
		public ILevelData levelData { get; set; }

		[Inject]
		public ICommonConfig commonConfig { get; set; }

		public override void Execute()
		{
			GameObject level = new GameObject("LEVEL");
			level.transform.parent = levelHolder.transform;
			if (!string.IsNullOrEmpty(levelData.backgroundObject))
				Build(levelData.backgroundObject, Vector3.zero, Quaternion.identity, level);

			GameWorldLevel.pandaKidCounter = 0;
			LevelObjectCategory[] built = { LevelObjectCategory.FLOOR, LevelObjectCategory.DESTROYABLE_WALL, LevelObjectCategory.UNDESTROYABLE_WALL };
			foreach (LevelObject levelObject in levelData.levelObjects.Where(l => built.Contains(l.category)))
			{
				GameObject part = Build(levelObject.objectName, levelObject.position, levelObject.rotation, level);
				if (levelObject.category != LevelObjectCategory.DESTROYABLE_WALL)
					continue;
				DestroyableCubeView cube = part.GetComponent<DestroyableCubeView>() ?? part.AddComponent<DestroyableCubeView>();
				cube.HP = levelObject.HP;
				cube.Power = levelObject.Power;
				cube.Speed = levelObject.Speed;
				if (part.name.Equals("cube_des_kid(Clone)"))
					GameWorldLevel.pandaKidCounter++;
			}
		}

		private GameObject Build(string name, Vector3 position, Quaternion rotation, GameObject level)
		{
			GameObject prefab = Resources.Load(commonConfig.prefabsLocation + name) as GameObject;
			GameObject part = Object.Instantiate(prefab, position, rotation) as GameObject;
			part.transform.parent = level.transform;
			return part;
		}
	}
}
