/*
 * View that switches to a game scene. Load replaces the current scene with gameScene, adds UIScene
 * on top of it, then dispatches UIState.GAME on the injected UI status signal.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using CodenamePanda.Main;

namespace CodenamePanda.Menu
{
	public class LoadScene : View
	{
		[Inject]
		public GlobalStartGameSignal globalStartGameSignal{ get; set; }
		[Inject]
		public GlobalUIStatusSignal changeUIStateSignal { get; set; }

		public GUIStyle guiStyle;
		private GameMenuInterfaceView gview;

		public LoadScene ()
		{

		}

		public void Load(string gameScene){

			Application.LoadLevel(gameScene);
			// An additive load keeps the game scene's objects alongside the UI scene's.
			Application.LoadLevelAdditive("UIScene");
			changeUIStateSignal.Dispatch(UIState.GAME);
		}

		// Use this for initialization
		void Start () {

		}
		
		// Update is called once per frame
		void Update () {			
		}

	}
}
