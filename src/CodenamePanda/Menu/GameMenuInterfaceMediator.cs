using UnityEngine;
using strange.extensions.mediation.impl;

namespace CodenamePanda.Menu
{
	/// <summary>
	/// Loads the scene that a level selector names.
	/// </summary>
	public class GameMenuInterfaceMediator : Mediator
	{
		[Inject]
		public GameMenuInterfaceView view { get; set; }

		public void Load(string subScene)
		{
			Application.LoadLevel(subScene);
		}
	}
}
