/*
 * Command that instantiates ten LevelMark prefabs from the configured prefabs location. It spaces
 * them evenly along the line from start to end and turns each one to face the end point.
 */
using strange.extensions.command.impl;
using UnityEngine;

namespace CodenamePanda.Menu
{
	public class PlaceLevelMarksCommand : Command
	{
		[Inject]
		public ILevelData levelData { get; set; }
		[Inject]
		public ICommonConfig commonConfig { get; set; }

		public override void Execute()
		{
			setLevelMark();
		}

		private void setLevelMark() {
			Vector3 start = new Vector3 (), end = new Vector3 ();
			
			int segments = 10;
			
			
			for (int i = 0; i < segments; i++) {
				GameObject levelMark = MonoBehaviour.Instantiate(GetGameObjectFromResources (commonConfig.prefabsLocation + "LevelMark")) as GameObject;
				// The t value i/(segments-1) runs from 0 to 1 inclusive: 0, 1/9, …, 1, so the
				// first and last marks sit exactly on start and end.
				levelMark.transform.position = Vector3.Lerp(start, end, i * 1.0f / (segments - 1));
				levelMark.transform.LookAt(end);
			}
		}

		private GameObject GetGameObjectFromResources (string path){
			GameObject prefab = Resources.Load (path) as GameObject;
			if (prefab == null){
				// A missing prefab throws on the first iteration, before any mark is created.
				throw new System.ArgumentException("Object could not be loaded. Path: " + path, "path");
			}
			return prefab;
		}
	}
}
