/*
 * Drives a started level through its HUD, pause menu, pause shop, result screens and tutorials by
 * taps, clicks and key presses, then checks time scale, screen text, loaded scenes and rows in
 * config.db. Most tests call Play first, which starts the level and subscribes the shared states
 * list to GlobalUIStatusSignal, so UI states dispatched afterwards are recorded in order. Paid
 * store answers and a ready video are switched on through static flags inside try/finally, so the
 * flags are false again when the test ends.
 */
using System.Collections.Generic;
using System.Linq;
using CodenamePanda;
using CodenamePanda.Api;
using CodenamePanda.Game;
using OnePF;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

namespace Tests
{
	public class InGameUiTests : GameFixture
	{
		/// <summary>
		/// Filled by the listener that Play adds; holds each UIState dispatched after the level
		/// started, in dispatch order, so tests can check Contains or Last.
		/// </summary>
		private readonly List<UIState> states = new List<UIState>();

		private void Play()
		{
			StartLevel("worlds/bamboo/level02");
			// The listener is added after StartLevel, so states dispatched while the level loads
			// are not recorded.
			Get<GlobalUIStatusSignal>().AddListener(states.Add);
		}

		[Fact]
		public void TheHudButtonsReachTheGame()
		{
			Play();
			Example.Program.Tap("PlantBombButton");
			Assert.Equal(1, Holder("BOMBS_HOLDER").GetActiveChildCount());
			Example.Program.Tap("PauseButton");
			// A paused game shows as a time scale of 0; Continue, closing a menu or a revival sets
			// it back to 1.
			Assert.Equal(0, Time.timeScale);
			Assert.Contains(UIState.PAUSE_MENU, states);
		}

		[Fact]
		public void ThePauseMenuSavesTheSoundChoiceAndContinues()
		{
			Play();
			Example.Program.Tap("PauseButton");
			ClickOn(" [x]");
			ClickOn("Continue");
			Assert.Equal(1, Time.timeScale);
			Assert.DoesNotContain("Continue", GUI.ScreenText());
			// The sound choice is checked both in the first settings row and in the injected
			// config, so the click must reach both.
			DataRow settings = new SqliteDatabase("config.db").ExecuteQuery("SELECT * FROM settings").Rows[0];
			Assert.Equal("0", settings["soundsOn"].ToString());
			Assert.False(Get<ICommonConfig>().soundsOn);
		}

		[Fact]
		public void PadBOpensThePauseMenuAndTheNextBClosesIt()
		{
			Play();
			Input.SetJoystickNames("Gamepad");
			Press(KeyCode.JoystickButton1);
			// The menu text is read only after half a second of frames, while the second press is
			// checked right away.
			Engine.Run(0.5f);
			Assert.Contains("Continue", GUI.ScreenText());
			Press(KeyCode.JoystickButton1);
			Assert.DoesNotContain("Continue", GUI.ScreenText());
			Assert.Equal(1, Time.timeScale);
		}

		[Fact]
		public void APadPluggedInDuringPlayShowsTheControllerHints()
		{
			Play();
			Assert.Null(GameObject.Find("HintsController"));
			Input.SetJoystickNames("Gamepad");
			// A single frame after a joystick name appears is enough for the hints object to
			// exist.
			Engine.Step();
			Assert.NotNull(GameObject.Find("HintsController"));
		}

		[Fact]
		public void TheFirstShieldPickedUpShowsItsTutorialOnce()
		{
			Play();
			Transform shield = Holder("ITEMS_HOLDER").Cast<Transform>().First(t => t.name == "shield_item(Clone)");
			// The explosion at the shield's tile comes first; after a second the player is moved
			// onto that tile to collect it.
			Get<CreateExplosionSignal>().Dispatch(shield.position, false);
			Engine.Run(1f);
			Holder("PLAYER_HOLDER").GetChild(0).position = shield.position;
			Engine.Run(0.5f);
			Assert.Equal(UIState.TUTORIAL_COLLECTABLE, states.Last());
			Assert.Equal(0, Time.timeScale);
			DataRow tutorial = new SqliteDatabase("config.db").ExecuteQuery("SELECT wasShown FROM tutorials WHERE level = 'shield'").Rows[0];
			// A wasShown of 1 in the tutorials row for 'shield' is what the name says keeps the
			// tutorial from showing twice.
			Assert.Equal(1, tutorial["wasShown"]);
		}

		[Fact]
		public void QuittingFromThePauseMenuGoesBackToTheMenu()
		{
			Play();
			Example.Program.Tap("PauseButton");
			ClickOn("Quit");
			Assert.Contains("wanttoquit", GUI.ScreenText());
			// While the quit question is open, UIScene is still the last scene loaded, so asking
			// alone does not leave the level.
			Assert.Equal("UIScene", loadedScenes.Last());
			ClickOn("Yes");
			Engine.Run(2f);
			Assert.Equal("LevelSelectorScene", loadedScenes.Last());
		}

		[Fact]
		public void TheArrowOpensThePauseShopWherePurchasesAnswerUnpaidOrPaidAndEscapeClosesIt()
		{
			Play();
			Example.Program.Tap("ArrowButton");
			Assert.Equal(UIState.PAUSE_SHOP, states.Last());
			Assert.Equal(0, Time.timeScale);
			ClickOn("shield");
			Assert.Equal(0, Get<ICollectablesModel>().shieldCollectablesCount);

			OpenIAB.answerPaid = true;
			// The finally resets answerPaid even when the click throws, so no later test gets a
			// paid answer.
			try { ClickOn("shield"); } finally { OpenIAB.answerPaid = false; }
			Assert.Equal(1, Get<ICollectablesModel>().shieldCollectablesCount);
			// The level started as worlds/bamboo/level02 is stored under the key '0-1', both here
			// and in Score below.
			DataRow items = new SqliteDatabase("config.db").ExecuteQuery("SELECT * FROM items WHERE level = '0-1'").Rows[0];
			Assert.Equal(1, items["shield"]);

			Press(KeyCode.Escape);
			Engine.Step();
			Assert.Equal(1, Time.timeScale);
			Assert.DoesNotContain("shield", GUI.ScreenText());
		}

		[Fact]
		public void TheCompletedLevelShowsTheScoreAndNextGoesToTheMenu()
		{
			Play();
			Get<ShowCompletedSignal>().Dispatch(string.Empty);
			Engine.Run(3f);
			Assert.Contains("[Localization/en/HeroPanda.youwin]", GUI.ScreenText());
			// The score must appear as a Label whose text equals Score.score, and the same value
			// must be saved for '0-1'.
			Assert.Contains(GUI.Screen, d => d.kind == "Label" && d.text == Score.score.ToString());
			Assert.True(Score.score > 0);
			Assert.Equal(Score.score, Score.getScoreForLevel("0-1"));
			ClickOn("Next");
			Engine.Run(2f);
			Assert.Equal("LevelSelectorScene", loadedScenes.Last());
		}

		[Fact]
		public void TheFailedLevelOffersARevivalForEightSecondsThenGoesToTheMenu()
		{
			Play();
			// The count is taken now so that after 7 seconds no new scene is found, while by 10
			// seconds the level selector has loaded.
			int scenes = loadedScenes.Count;
			Get<GlobalUIStatusSignal>().Dispatch(UIState.LEVEL_FAILED);
			Engine.Run(7f);
			Assert.Contains("[Localization/en/HeroPanda.youdied]", GUI.ScreenText());
			Assert.Equal(scenes, loadedScenes.Count);
			Engine.Run(3f);
			Assert.Equal("LevelSelectorScene", loadedScenes.Last());
		}

		[Fact]
		public void AWatchedVideoRevivesThePlayer()
		{
			Play();
			// The hp is set to 0 first so the revival visibly restores it; readyForTests lets the
			// resurrect button play the video.
			GameWorldLevel.hp = 0;
			Advertisement.readyForTests = true;
			try
			{
				Get<GlobalUIStatusSignal>().Dispatch(UIState.LEVEL_FAILED);
				Engine.Step();
				ClickOn("resurrect");
			}
			finally { Advertisement.readyForTests = false; }
			// A revival sets hp to the full HP of IPlayerModel.
			Assert.Equal(Get<IPlayerModel>().HP, GameWorldLevel.hp);
			Assert.Equal(1, Time.timeScale);
		}
	
		[Fact]
		public void TheFirstLevelShowsItsTutorialOnceAndPausesTheGame()
		{
			// The level is reached through the menu here, not through Play, so the last two loaded
			// scenes are GameScene and then UIScene.
			StartMenu();
			Example.Program.Tap("Level0-0");
			Example.Program.Tap("Play");
			Engine.Run(3f);
			Assert.Equal(new[] { "GameScene", "UIScene" }, loadedScenes.Skip(loadedScenes.Count - 2));
			Assert.Equal("worlds/bamboo/level01", GameWorldLevel.value);
			// A time scale of 0 with wasShown set shows that the tutorial opened and paused the
			// game.
			Assert.Equal(0, Time.timeScale);
			DataRow tutorial = new SqliteDatabase("config.db").ExecuteQuery("SELECT wasShown FROM tutorials WHERE level = '0-0'").Rows[0];
			Assert.Equal(1, tutorial["wasShown"]);
		}

		[Fact]
		public void OnATouchDeviceTheLayoutShowsTheJoystick()
		{
			Play();
			// With the fixture's default input, the joystick view is enabled and the HintsKeyboard
			// object under Layout is inactive.
			Assert.True(GameObject.Find("Joystick").GetComponent<CodenamePanda.UI.JoystickShowHideView>().enabled);
			Assert.False(GameObject.Find("Layout").transform.Find("HintsKeyboard").gameObject.activeSelf);
		}
	}
}
