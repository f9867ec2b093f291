/*
 * Strange view that survives scene loads and holds the screen state, the world list and a
 * background-music reference, alongside an injected start signal, game camera and config.
 * RenderWorldMenu draws an IMGUI button for each level and reports a click through
 * gameActionSignal.
 */
using UnityEngine;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace CodenamePanda.Main {
	public class MainView : View {

		public enum ScreenState {MENU, GAME, PAUSE_MENU};
		public enum PushButton {START_GAME, RESTART_GAME, UNPAUSE_GAME, QUIT_TO_MENU};

		[Inject]
		public GlobalStartGameSignal globalStartGameSignal { get; set; }
		
		[Inject(CodenamePandaElement.GAME_CAMERA)]
		public Camera gameCamera { get; set; }
		
		[Inject]
		public ICommonConfig commonConfig { get; set; }
		
		public Signal<PushButton, object> gameActionSignal = new Signal<PushButton, object>();

		/// <summary>
		/// Starts in GAME until SetState changes it.
		/// </summary>
		private ScreenState state = ScreenState.GAME;
		private List<World> worlds = new List<World>();
		public bgm bgm;

		public void Init() {
		}
		
		/// <summary>
		/// Stores the caller's list reference, so later changes to that list are seen here.
		/// </summary>
		public void SetWorlds(List<World> worlds) {
			this.worlds = worlds;

		}
		
		public void SetState(ScreenState state) {
			this.state = state;
		}

		/// <summary>
		/// Draws a button per level; the one pressed dispatches START_GAME with the world folder and
		/// the level file as the argument.
		/// </summary>
		public void RenderWorldMenu(List<World> worlds, int id) {
			foreach(World w in worlds) {
				foreach(Level level in w.levels) {
					// GUILayout.Button returns true only during the event in which it is clicked,
					// so each click dispatches once; world folder "w1" and file "l3" give "w1/l3".
					if(GUILayout.Button(level.name))
						gameActionSignal.Dispatch(PushButton.START_GAME, w.folder + "/" + level.file);
				}
			}

			// Closes a scroll view this method never opens, so the caller must call
			// GUILayout.BeginScrollView first, inside OnGUI.
			GUILayout.EndScrollView();
		}
		
		
		private void Awake() {
			DontDestroyOnLoad(transform.gameObject);
		}
		
	}

}
