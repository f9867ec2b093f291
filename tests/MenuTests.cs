/*
 * Checks the level-selector menu: which level marks are unlocked, the level popup with its tiers
 * and price, tutorials, settings, the quit dialog and buying the level unlock. Each test starts
 * with StartMenu, and OpenMarks opens marks as saved progress would by calling every
 * WorldWrapperView and stepping one frame. Stored money and flags are read from config.db and
 * decrypted with AnoCrypt before comparing.
 */
using System.Linq;
using CodenamePanda;
using CodenamePanda.Api;
using CodenamePanda.Menu;
using Jalvivio.Security;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class MenuTests : GameFixture
	{
		/// <summary>Opens the marks up to a level as a save with that progress does; they start the next frame.</summary>
		private static void OpenMarks(int world, int level)
		{
			foreach (WorldWrapperView wrapper in Object.FindObjectsOfType<WorldWrapperView>()) wrapper.setLevelMarks(world, level);
			Engine.Step();
		}

		private static bool Unlocked(string mark)
		{
			// GameObject.Find returns null for a name with no object, so a mistyped mark ends in a
			// NullReferenceException rather than a failed assert.
			return GameObject.Find(mark).GetComponent<LevelSelectorView>().isUnlocked;
		}

		[Fact]
		public void TapToStartShowsTheMapWithTheFirstLevelOpenAndTheSidePanel()
		{
			StartMenu();
			// Once StartMenu returns, MenuContext is gone, and only the first mark, Level0-0, is
			// open.
			Assert.Null(GameObject.Find("MenuContext"));
			Assert.True(Unlocked("Level0-0"));
			Assert.False(Unlocked("Level0-1"));
			string screen = GUI.ScreenText();
			Assert.Contains("[quitButton]", screen);
			Assert.Contains("[settingsButton]", screen);
		}

		[Fact]
		public void TheMarksUpToTheProgressUnlockAndWorldThreeLevelZeroCountsAsTheEndOfWorldTwo()
		{
			StartMenu();
			// Progress (3, 0) opens every mark up to Level2-9 and earlier worlds such as Level1-5,
			// while Level3-0 stays locked.
			OpenMarks(3, 0);
			Assert.True(Unlocked("Level2-9"));
			Assert.True(Unlocked("Level1-5"));
			Assert.False(Unlocked("Level3-0"));
		}

		[Fact]
		public void PlayIsRefusedWithoutTheGoldAndPaysSavesAndHandsTheLevelOnWithIt()
		{
			ICommonConfig config = StartMenu();
			Example.Program.Tap("Level0-0");
			Example.Program.Tap("PlusPower");
			Example.Program.Tap("PlusHealth");
			Example.Program.Tap("PlusOneFlame");
			// With these three tiers chosen on Level0-0, the popup shows a gold price of 200.
			Assert.Equal("200", GameObject.Find("PriceGold").GetComponent<UnityEngine.UI.Text>().text);
			Example.Program.Tap("Play");
			// Skip(3) leaves out the LoadingScene of the start chain, so any LoadingScene after it
			// would mean the refused play went through.
			Assert.DoesNotContain("LoadingScene", loadedScenes.Skip(3));

			// With 250 gold and 1 diamond the play goes through, and the saved player row
			// afterwards holds 50 gold and 0 diamonds.
			config.playerGold = 250;
			config.playerDiamonds = 1;
			Example.Program.Tap("Play");
			Assert.Equal("LoadingScene", loadedScenes.Last());
			Assert.Equal("worlds/bamboo/level01", GameWorldLevel.value);
			Assert.Equal(new[] { false, true, false }, GameWorldLevel.increasedPowerups);
			Assert.Equal(5, GameWorldLevel.hp);
			DataRow player = new SqliteDatabase("config.db").ExecuteQuery("SELECT gold, diamond FROM player").Rows[0];
			Assert.Equal("50", new AnoCrypt().Decrypt((string)player["gold"]));
			Assert.Equal("0", new AnoCrypt().Decrypt((string)player["diamond"]));
		}

		[Fact]
		public void TheSidePanelShowsTheBestScoreAndTheEnemiesOfTheChosenLevel()
		{
			// The best score is read from the PlayerPrefs key "score" plus the level name; it is
			// set before StartMenu so the side panel reads it.
			PlayerPrefs.SetInt("score0-2", 1234);
			StartMenu();
			OpenMarks(0, 2);
			Example.Program.Tap("Level0-2");
			string screen = GUI.ScreenText();
			Assert.Contains(" 1234[Menu/trophy]", screen);
			Assert.Contains("[Menu/images/helper/npc/ninja1]", screen);
		}

		[Fact]
		public void APlayAfterAClosedPopupStartsAtTheTiersChosenLast()
		{
			StartMenu();
			OpenMarks(0, 4);
			Example.Program.Tap("Level0-2");
			Example.Program.Tap("PlusPower");
			Example.Program.Tap("PlusPower");
			Example.Program.Tap("PlusHealth");
			// The tiers chosen on Level0-2 survive Close and apply to the next play from Level0-4:
			// power 1 and hp 3.
			Example.Program.Tap("Close");
			Example.Program.Tap("Level0-4");
			Example.Program.Tap("Play");
			Assert.Equal("LoadingScene", loadedScenes.Last());
			Assert.Equal(1, GameWorldLevel.power);
			Assert.Equal(3, GameWorldLevel.hp);
		}

		[Fact]
		public void ThePadClosesTheMenuTutorialAndLeavesTheMapUsable()
		{
			StartMenu();
			OpenMarks(0, 3);
			Example.Program.Tap("Level0-3");
			// While the tutorial popup is open, the mark's collider stays disabled so the map
			// cannot be tapped through it.
			Assert.False(GameObject.Find("Level0-3").collider.enabled);
			Input.SetJoystickNames("Gamepad");
			// With a pad named, JoystickButton0 closes the tutorial, enables the collider again
			// and clears childPopupShown.
			Press(KeyCode.JoystickButton0);
			Assert.True(GameObject.Find("Level0-3").collider.enabled);
			Assert.False(Object.FindObjectOfType<LevelSelectorGUI>().childPopupShown);
		}

		[Fact]
		public void TheSecondLevelShowsTheHealthTutorialOnceAndBlocksTheMapMeanwhile()
		{
			StartMenu();
			OpenMarks(0, 1);
			Example.Program.Tap("Level0-1");
			Assert.True(Object.FindObjectOfType<LevelSelectorGUI>().childPopupShown);
			Assert.False(GameObject.Find("Level0-1").collider.enabled);
			// The row is written as soon as the tutorial shows, so calling Open again returns
			// false.
			DataRow health = new SqliteDatabase("config.db").ExecuteQuery("SELECT wasShown FROM tutorials WHERE level = 'health'").Rows[0];
			Assert.Equal(1, health["wasShown"]);
			Assert.False(GameObject.Find("Level0-1").GetComponent<MenuTutorialView>().Open());
		}

		[Fact]
		public void TheSettingsPopupStoresMusicSoundAndLanguage()
		{
			StartMenu();
			ClickOn("[settingsButton]");
			ClickOn("Music [x]");
			// Once German is chosen, the close button shows its German label, so it is clicked by
			// that text.
			ClickOn("German");
			ClickOn("Schließen");
			DataRow settings = new SqliteDatabase("config.db").ExecuteQuery("SELECT * FROM settings").Rows[0];
			Assert.Equal(0, settings["musicOn"]);
			Assert.Equal(1, settings["soundsOn"]);
			Assert.Equal("German", settings["language"]);
			Assert.DoesNotContain("Schließen", GUI.ScreenText());
		}

		[Fact]
		public void EscapeOpensTheQuitDialogAndNoClosesIt()
		{
			StartMenu();
			Press(KeyCode.Escape);
			Assert.Contains("wanttoquit", GUI.ScreenText());
			ClickOn("No");
			Assert.DoesNotContain("wanttoquit", GUI.ScreenText());

			Input.SetJoystickNames("Gamepad");
			// With a pad named, Escape opens the dialog and JoystickButton0 dismisses it, leaving
			// the Level0-0 mark clickable again.
			Press(KeyCode.Escape);
			Press(KeyCode.JoystickButton0);
			Assert.DoesNotContain("wanttoquit", GUI.ScreenText());
			Assert.True(GameObject.Find("Level0-0").collider.enabled);
		}

		[Fact]
		public void TheLevelUnlockStaysLockedUnpaidAndOpensWhenTheStoreAnswersPaid()
		{
			StartMenu();
			UnlockerView unlocker = Object.FindObjectOfType<UnlockerView>();
			unlocker.purchaseProduct("level_unlock");
			// After an unpaid purchase, the Unlocker collider is still enabled, so the unlock is
			// still on offer.
			Assert.True(GameObject.Find("Unlocker").collider.enabled);

			OnePF.OpenIAB.answerPaid = true;
			try { unlocker.purchaseProduct("level_unlock"); } finally { OnePF.OpenIAB.answerPaid = false; }
			Assert.False(GameObject.Find("Unlocker").collider.enabled);
			DataRow player = new SqliteDatabase("config.db").ExecuteQuery("SELECT levelsUnlocked FROM player").Rows[0];
			// A paid unlock disables the Unlocker and saves levelsUnlocked as the encrypted text
			// "YES".
			Assert.Equal("YES", new AnoCrypt().Decrypt((string)player["levelsUnlocked"]));
		}
	}
}
