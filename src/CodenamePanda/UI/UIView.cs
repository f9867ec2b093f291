/*
 * Draws a small immediate-mode menu whose buttons depend on the current UIState. The state arrives
 * through SetState, and UIMediator calls it on each GlobalUIStatusSignal. Button clicks become
 * PushButton values on gameActionSignal, which UIMediator turns into global game signals. The Quit
 * button in MENU exits the application directly, with no signal.
 */
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace CodenamePanda.UI
{
	/// <summary>
	/// Draws the immediate-mode GUI for menu and pause states and reports button presses through
	/// gameActionSignal.
	/// </summary>
	public class UIView : View
	{
		private Texture2D likeButton;
		private Texture2D likeButtonPressed;
	
		/// <summary>
		/// Written only by SetState; OnGUI reads it on every call to choose which buttons to draw.
		/// </summary>
		private UIState state;
				
		/// <summary>
		/// Kept in a field so the scroll view keeps its offset from one OnGUI call to the next.
		/// </summary>
		private Vector2 scrollPosition;
		
		/// <summary>
		/// Holds whatever list SetWorlds assigns. Until then it is empty, so RenderWorldMenu draws
		/// only an empty scroll view.
		/// </summary>
		private List<World> worlds = new List<World>();
		
		public enum ScreenState
		{
			MENU,
			GAME,
			PAUSE_MENU
		}
		
		public enum PushButton
		{
			START_GAME,
			RESTART_GAME,
			PAUSE_GAME,
			UNPAUSE_GAME,
			QUIT_TO_MENU,
			FB_SHARE,
			EVERYPLAY
		}
		
		public Signal<PushButton, object> gameActionSignal = new Signal<PushButton, object>();

		[Inject]
		public IScreenUtil screenUtil
		{
			get;
			set;
		}
		
		[Inject]
		public GlobalUIStatusSignal changeUIStateSignal
		{
			get;
			set;
		}

		private void OnGUI()
		{
			switch(state)
			{
			case UIState.MENU:
				if(GUI.Button(screenUtil.GetScreenRect(0.85f, 0.0f, 0.15f, 0.1f), "Quit"))
					Application.Quit();
				break;
			case UIState.GAME:
				break;
				
			case UIState.PAUSE_MENU:
				// These pause buttons send a null payload; UIMediator's handlers for them never
				// read obj.
				if(GUI.Button(screenUtil.GetScreenRect(0.85f, 0.0f, 0.15f, 0.1f), "Resume Game"))
					gameActionSignal.Dispatch(PushButton.UNPAUSE_GAME, null);
				if(GUI.Button(screenUtil.GetScreenRect(0.85f, 0.1f, 0.15f, 0.1f), "Restart Game"))
					gameActionSignal.Dispatch(PushButton.RESTART_GAME, null);
				if(GUI.Button(screenUtil.GetScreenRect(0.85f, 0.2f, 0.15f, 0.1f), "Quit To Menu"))
					gameActionSignal.Dispatch(PushButton.QUIT_TO_MENU, null);
				break;
			// RESUME is transient: the next OnGUI call moves it to GAME.
			case UIState.RESUME:
				changeUIStateSignal.Dispatch(UIState.GAME);
			break;	
			
			default:
				break;
			}
		}
			
		public void SetState(UIState state)
		{
			this.state = state;
		}
		
		/// <summary>
		/// Stores the caller's list reference itself, so later changes to that list show in the
		/// menu.
		/// </summary>
		public void SetWorlds(List<World> worlds)
		{
			this.worlds = worlds;
		}
		
		private void RenderWorldMenu(int id)
		{
			scrollPosition = GUILayout.BeginScrollView(scrollPosition);
			foreach(var w in worlds)
			{
				GUILayout.Label(w.name);
				foreach(var l in w.levels)
				{
					if(GUILayout.Button(l.name))
					{
						// Level path is built as folder/file, the same form START_GAME passes on.
						gameActionSignal.Dispatch(PushButton.START_GAME, w.folder + "/" + l.file);
					}
				}
			}
			
			GUILayout.EndScrollView();
		}
		
		/// <summary>
		/// Passes the string through unchanged, without the folder/file joining that
		/// RenderWorldMenu does.
		/// </summary>
		private void RenderWorld(string world)
		{
			gameActionSignal.Dispatch(PushButton.START_GAME, world);
		}
	}
}
