/*
 * Instantiates the data view prefab one unit above the origin and adds DataView so the context
 * pairs it with its mediator. It then parents the object under the context root.
 */
using System;
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.context.api;

namespace CodenamePanda.Game
{
	public class CreateDataViewCommand : Command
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
