/*
 * Same steps as the data view command: clones the shared DataView prefab one unit up, attaches
 * DataView for mediation, and places it under the context root.
 */
using System;
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.context.api;

namespace CodenamePanda.Game
{
	public class CreateDebugDataViewCommand : Command
	{
		
		[Inject(ContextKeys.CONTEXT_VIEW)]
		public GameObject contextView { get; set; }
		
		public override void Execute()
		{
			GameObject newView = UnityEngine.Object.Instantiate(CodenamePanda.Api.Singleton<GamePrefabs>.Instance.DataView, Vector3.up, Quaternion.identity) as GameObject;
			
			newView.AddComponent<DataView>();
			
			newView.transform.parent = contextView.transform;
		}
	}
}
