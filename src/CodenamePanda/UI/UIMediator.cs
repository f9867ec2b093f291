/*
 * Links UIView's button signal to the global game signals and handles the Facebook share and
 * Everyplay buttons. OnRegister gives the view the configured worlds and subscribes three
 * listeners, which OnRemove unsubscribes. Each game-flow button first dispatches its global signal
 * and then a UIState change. OnChangeUIState passes that change back to the view through SetState.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using Facebook;
using System.Collections;

namespace CodenamePanda.UI
{
	public class UIMediator : Mediator
	{
		[Inject]
		public GlobalStartGameSignal globalStartGameSignal
		{
			get;
			set;
		}

		[Inject]
		public GlobalUnpauseGameSignal globalUnpauseGameSignal
		{
			get;
			set;
		}
		
		[Inject]
		public GlobalRestartGameSignal globalRestartGameSignal
		{
			get;
			set;
		}
		
		[Inject]
		public GlobalQuitToMenuSignal globalQuitToMenuSignal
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
		
		[Inject]
		public UIView view
		{
			get;
			set;
		}
		
		[Inject]
		public ICommonConfig commonConfig
		{
			get;
			set;
		}
		
		[Inject]
		public IGameModel gameModel
		{
			get;
			set;
		}

		[Inject]
		public GameStatusSignal gameStatusSignal
		{
			get;
			set;
		}

		private bool everyplayRecording = false;
		
		public override void OnRegister()
		{	
			view.SetWorlds(commonConfig.worlds);
			
			view.gameActionSignal.AddListener(OnGameAction);
			changeUIStateSignal.AddListener(OnChangeUIState);
			gameStatusSignal.AddListener(OnItemCount);
		}

		public void OnItemCount( gameItem item, int count)
		{
			switch (item)
			{
				case gameItem.Power: break;
				case gameItem.Flame: break;
				case gameItem.Bomb: break;
				case gameItem.Speed: break;
				case gameItem.Gold: break;
				case gameItem.Diamond: break;
			}
		}
		
		public override void OnRemove()
		{
			view.gameActionSignal.RemoveListener(OnGameAction);
			changeUIStateSignal.RemoveListener(OnChangeUIState);
			gameStatusSignal.RemoveListener(OnItemCount);
		}
		
		private void OnGameAction (UIView.PushButton button, object obj)
		{
			switch(button)
			{
				case UIView.PushButton.START_GAME:
					// The `as` cast yields null when obj is not a string, and that null is
					// dispatched as the level path.
					string levelPath = obj as string;
					globalStartGameSignal.Dispatch(levelPath);
					changeUIStateSignal.Dispatch(UIState.GAME);

				break;
				
				case UIView.PushButton.UNPAUSE_GAME:
					globalUnpauseGameSignal.Dispatch();
					changeUIStateSignal.Dispatch(UIState.GAME);
				break;
				
				case UIView.PushButton.RESTART_GAME:
					// Restart takes no payload from the button and reloads the path stored in
					// gameModel.loadedLevelPath.
					globalRestartGameSignal.Dispatch(gameModel.loadedLevelPath);
					changeUIStateSignal.Dispatch(UIState.GAME);
				break;
				
				case UIView.PushButton.QUIT_TO_MENU:
					globalQuitToMenuSignal.Dispatch();
					changeUIStateSignal.Dispatch(UIState.MENU);
				break;
				
				case UIView.PushButton.FB_SHARE:
					callFB();
				break;
				
				case UIView.PushButton.EVERYPLAY:
					callEveryplay();
				break;
			}
		}

		private void OnChangeUIState(UIState state)
		{
			view.SetState(state);
		}
		
		private void callFB()
		{
			// A successful login only leads to OnLoggedIn logging the user ID, so the screenshot
			// is taken on the next share press.
			if(!FB.IsLoggedIn)
			{
				FB.Login("email,publish_actions", LoginCallback);
			}
			else
			{
				StartCoroutine(TakeScreenshot());
			}	
		}
		
		private void LoginCallback(FBResult result)
		{
			FbDebug.Log("LoginCallback");
				
			if (FB.IsLoggedIn)
			{
				OnLoggedIn();
			}
		}
		
		private void OnLoggedIn() {
			FbDebug.Log("Logged in. ID: " + FB.UserId);
		}
		
		/// <summary>
		/// WaitForEndOfFrame lets the frame finish rendering before ReadPixels copies the whole
		/// screen into an RGB24 texture without mipmaps. The texture is destroyed once PNG-encoded,
		/// and the bytes go to the Graph API's me/photos in the form field "image".
		/// </summary>
		private IEnumerator TakeScreenshot()
		{
		    yield return new WaitForEndOfFrame();
		
		    var width = Screen.width;
		    var height = Screen.height;
		    var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		    // Read screen contents into the texture
		    tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		    tex.Apply();
		    byte[] screenshot = tex.EncodeToPNG();
		    Destroy(tex);
		
		    var wwwForm = new WWWForm();
		    wwwForm.AddBinaryData("image", screenshot, "InteractiveConsole.png");
		
		    FB.API("me/photos", Facebook.HttpMethod.POST, null, wwwForm);
		}

		private void callEveryplay()
		{
			// Toggles recording: the first press starts it and the next press stops it.
			if (Everyplay.IsRecording())
			{
				Everyplay.StopRecording();
			}
			else if (!Everyplay.IsRecording())
			{
				Everyplay.StartRecording();
			}
		}
	}
}
