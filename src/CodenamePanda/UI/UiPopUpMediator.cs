/*
 * Drives the pop-up view from UI state changes and from the view's own buttons. It pauses,
 * unpauses and quits through global signals, and for each state picks the pop-up type and dims the
 * scene light. On win or fail it plays a sound, and on a win it also saves the score, unlocks
 * achievements and posts to the leaderboard. Screens and events are logged to Google Analytics.
 * OnRegister finds the analytics component by the tag "GAv3", initialises the view and subscribes.
 * OnRemove unsubscribes, and OnChangeUIState fetches the analytics component again on every call.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using CodenamePanda.Api;

namespace CodenamePanda.UI
{
	public class UiPopUpMediator : Mediator
	{
		[Inject]
		public UiPopUpView view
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
		public GlobalPauseGameSignal globalPauseGameSignal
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
		public IScreenUtil screenUtil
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
		public ICommonConfig commonConfig
		{
			get;
			set;
		}
		
		/// <summary>
		/// Each win or fail with sound on adds a new AudioSource to the Player object; this field
		/// keeps only the latest one.
		/// </summary>
		private AudioSource audio;
		private GoogleAnalyticsV3 googleAnalytics;

		public override void OnRegister()
		{
			// FindGameObjectWithTag returns null when no active object has the tag, and
			// GetComponent on that null throws.
			GameObject analyticsObject = GameObject.FindGameObjectWithTag("GAv3");
			googleAnalytics = analyticsObject.GetComponent<GoogleAnalyticsV3>();

			view.Init(screenUtil);
			view.gameActionSignal.AddListener(OnGameAction);
			changeUIStateSignal.AddListener(OnChangeUIState);
		}
		
		public override void OnRemove()
		{
			view.gameActionSignal.RemoveListener(OnGameAction);
			changeUIStateSignal.RemoveListener(OnChangeUIState);
		}
		
		private void OnGameAction (UiPopUpView.PushButton button, object obj)
		{
			switch(button)
			{
			case UiPopUpView.PushButton.UNPAUSE_GAME:
				globalUnpauseGameSignal.Dispatch();
				// Unpausing moves the UI to RESUME rather than GAME and hides the pop-up.
				changeUIStateSignal.Dispatch(UIState.RESUME);
				view.SetType(PopUpType.NONE);
			break;
			
			case UiPopUpView.PushButton.PAUSE_GAME:
				// The PAUSE_MENU dispatch comes back through this mediator's own OnChangeUIState,
				// which shows the pause pop-up.
				globalPauseGameSignal.Dispatch();
				changeUIStateSignal.Dispatch(UIState.PAUSE_MENU);
			break;
			
			case UiPopUpView.PushButton.QUIT_TO_MENU:
				// Unity keeps Time.timeScale across scene loads, so it is reset to 1 before
				// leaving. The gold count is logged times 100, so 3 gold is logged as 300. The
				// menu is reached through LoadingScene after LoaderData.scenesToLoad is set.
				Time.timeScale = 1;
				googleAnalytics.LogEvent(GameWorldLevel.currentWorldLevel, "Quit", "Diamond", view.collectablesModel.diamondCollectablesCount);
				googleAnalytics.LogEvent(GameWorldLevel.currentWorldLevel, "Quit", "Gold", view.collectablesModel.goldCollectablesCount * 100);
				googleAnalytics.LogEvent(GameWorldLevel.currentWorldLevel, "Quit", "power", GameWorldLevel.power);
				googleAnalytics.LogEvent(GameWorldLevel.currentWorldLevel, "Quit", "health", GameWorldLevel.hp);
				googleAnalytics.LogEvent(GameWorldLevel.currentWorldLevel, "Quit", "enemieskilled", Score.enemyCounter);
				googleAnalytics.LogEvent(GameWorldLevel.currentWorldLevel, "Quit", "time (s)", (long)Time.timeSinceLevelLoad);
				LoaderData.scenesToLoad = LoaderData.Scenes.MENU;
        		Application.LoadLevel("LoadingScene");
			break;

			default:
			break;
			}	
		}
		
		private void OnChangeUIState(UIState state)
		{
			// Every state first dims the light to 0.01; only the default branch brings it back to
			// 0.7.
			view.gameLight.intensity = 0.01f;
			
			GameObject analyticsObject = GameObject.FindGameObjectWithTag("GAv3");
			googleAnalytics = analyticsObject.GetComponent<GoogleAnalyticsV3>();

			switch(state)
			{
			case UIState.PAUSE_MENU:
				view.SetType(PopUpType.PAUSE);
				googleAnalytics.LogScreen ("Pause Window");
			break;

			case UIState.PAUSE_SHOP:
				// This state dispatches the pause itself, while PAUSE_MENU relies on the
				// PAUSE_GAME button having already paused.
				globalPauseGameSignal.Dispatch();
				view.SetType(PopUpType.PAUSE_SHOP);
				// Focus is sent only for shopOptionNum values below 2.
				if(view.shopOptionNum < 2)
				{
					view.focusButtonSignal.Dispatch(view.shopOptionNum);
				}
			break;
			
			case UIState.LEVEL_COMPLETED:
				UniRate.Instance.LogEvent(false);
			
				if(commonConfig.soundsOn)
				{
					GameObject player = GameObject.FindGameObjectWithTag("Player");
					audio = player.AddComponent<AudioSource>();
					audio.clip = Resources.Load("sounds/039270589-xylophone-arcade-game-level-co") as AudioClip;
					audio.Play();
				}

				// The two parts of currentWorldLevel are combined as 10 × first + second: parts
				// "2" and "3" give 20 + 3 = 23, passed to PostScore with the score. int.Parse
				// throws FormatException if either part is not an integer.
				int worldPart = 10 * int.Parse(WorldLevelExtractor.getWorldLevel(0, GameWorldLevel.currentWorldLevel));
				int levelPart = int.Parse(WorldLevelExtractor.getWorldLevel(1, GameWorldLevel.currentWorldLevel));
				Score.saveScoreForLevel(GameWorldLevel.currentWorldLevel);
				// Achievements depend on exact level strings, "0-0" and "5-1".
				if(GameWorldLevel.currentWorldLevel == "0-0")
				{
					GamesServicesManager.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_FIRST_WON_LEVEL");
				}
				if(GameWorldLevel.currentWorldLevel == "5-1")
				{
					GamesServicesManager.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_WORLD_FIVE_COMPLETED");
				}
				GamesServicesManager.Instance.PostScore(Score.score, worldPart+levelPart);
				
				view.SetType(PopUpType.LEVEL_COMPLETED);
				googleAnalytics.LogScreen ("Winning Window");
				googleAnalytics.LogEvent(GameWorldLevel.currentWorldLevel, "Win", "Diamond", view.collectablesModel.diamondCollectablesCount);
				googleAnalytics.LogEvent(GameWorldLevel.currentWorldLevel, "Win", "Gold", view.collectablesModel.goldCollectablesCount * 100);
				googleAnalytics.LogEvent(GameWorldLevel.currentWorldLevel, "Win", "power", GameWorldLevel.power);
				googleAnalytics.LogEvent(GameWorldLevel.currentWorldLevel, "Win", "health", GameWorldLevel.hp);
				googleAnalytics.LogEvent(GameWorldLevel.currentWorldLevel, "Win", "enemieskilled", Score.enemyCounter);
				googleAnalytics.LogEvent(GameWorldLevel.currentWorldLevel, "Win", "time (s)", (long)Time.timeSinceLevelLoad);
			break;
			
			case UIState.LEVEL_FAILED:
				if(commonConfig.soundsOn)
				{
					GameObject player = GameObject.FindGameObjectWithTag("Player");
					audio = player.AddComponent<AudioSource>();
					audio.clip = Resources.Load("sounds/035532799-level-achievement-game-over-6") as AudioClip;
					audio.Play();
				}
				googleAnalytics.LogEvent(GameWorldLevel.currentWorldLevel, "Fail", "Diamond", view.collectablesModel.diamondCollectablesCount);
				googleAnalytics.LogEvent(GameWorldLevel.currentWorldLevel, "Fail", "Gold", view.collectablesModel.goldCollectablesCount * 100);
				googleAnalytics.LogEvent(GameWorldLevel.currentWorldLevel, "Fail", "power", GameWorldLevel.power);
				googleAnalytics.LogEvent(GameWorldLevel.currentWorldLevel, "Fail", "health", GameWorldLevel.hp);
				googleAnalytics.LogEvent(GameWorldLevel.currentWorldLevel, "Fail", "enemieskilled", Score.enemyCounter);
				googleAnalytics.LogEvent(GameWorldLevel.currentWorldLevel, "Fail", "time (s)", (long)Time.timeSinceLevelLoad);

				
				// The start time is set before SetType so it already holds when the failed pop-up
				// appears.
				view.startTime = Time.time;
				view.SetType(PopUpType.LEVEL_FAILED);
				googleAnalytics.LogScreen ("Failed");
			break;
			
			case UIState.ERROR:
				view.SetType(PopUpType.ERROR);
				googleAnalytics.LogScreen ("Error Window");
			break;
			
			case UIState.SUCCESS:
				view.SetType(PopUpType.SUCCESS);
				googleAnalytics.LogScreen ("Success Window");
			break;
			
			case UIState.TUTORIAL:
				globalPauseGameSignal.Dispatch();
				view.LoadTutorialImages(GameWorldLevel.currentWorldLevel);
				view.SetType(PopUpType.TUTORIAL);
				googleAnalytics.LogScreen ("Tutorial Window");
			break;
			
			// Same as TUTORIAL but without LoadTutorialImages, so the view shows whichever
			// tutorial images it already holds.
			case UIState.TUTORIAL_COLLECTABLE:
				globalPauseGameSignal.Dispatch();
				view.SetType(PopUpType.TUTORIAL);
				googleAnalytics.LogScreen ("Tutorial Window");
			break;

			case UIState.EVERYPLAY:
				view.SetType(PopUpType.EVERYPLAY);
				googleAnalytics.LogScreen ("Everyplay");
			break;
			
			case UIState.HELP:
				globalPauseGameSignal.Dispatch();
				view.SetType(PopUpType.HELP);
				googleAnalytics.LogScreen ("Controller Help Window");
			break;
			
			default:
				// Any state without its own case, such as GAME or RESUME, hides the pop-up and
				// restores the light.
				view.SetType(PopUpType.NONE);
				view.gameLight.intensity = 0.7f;
			break;
			}
		}
	}
}
