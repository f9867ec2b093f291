/*
 * Checks the start chain from MainScene and the language it picks: the device language comes from
 * UNITY_SYSTEM_LANGUAGE, and after three seconds the order of loaded scenes, the loaded language
 * code and the stored language name are compared. A supported language loads its own code, an
 * unsupported one falls back to English and is stored, and a stored language wins over the device
 * language.
 */
using System;
using CodenamePanda.Api;
using SmartLocalization;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class StartChainTests : GameFixture
	{
		[Fact]
		public void MainRootLeadsThroughLogoAndLoadingToTheMenuScenesInTheDeviceLanguage()
		{
			Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", "Slovak");
			Engine.Start("MainScene");
			Engine.Run(3f);

			// Exactly these five scenes in this order; an extra or missing scene fails the test.
			Assert.Equal(new[] { "MainScene", "LogoScene", "LoadingScene", "LevelSelectorScene", "MenuScene" }, loadedScenes);
			Assert.Equal("sk-rSK", LanguageManager.Instance.LoadedLanguage);
			Assert.Equal("Slovak", new LanguageApi().getLanguage());
		}

		[Fact]
		public void AnUnsupportedDeviceLanguageFallsBackToEnglishAndIsStored()
		{
			Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", "Italian");
			Engine.Start("MainScene");
			Engine.Run(3f);

			Assert.Equal("en", LanguageManager.Instance.LoadedLanguage);
			Assert.Equal("English", new LanguageApi().getLanguage());
		}

		[Fact]
		public void AStoredLanguageIsUsedAndNotWrittenBack()
		{
			// Stored before the start, so the chain loads German and leaves the stored name as it
			// was, though the device language is French.
			new LanguageApi().setLanguage("German");
			Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", "French");
			Engine.Start("MainScene");
			Engine.Run(3f);

			Assert.Equal("de", LanguageManager.Instance.LoadedLanguage);
			Assert.Equal("German", new LanguageApi().getLanguage());
		}
	}
}
