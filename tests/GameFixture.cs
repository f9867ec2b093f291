using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using CodenamePanda;
using CodenamePanda.Api;
using strange.extensions.context.impl;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// A fresh start of the player for each test: an empty data folder, the example's scene
	/// builders, the scene loads recorded.
	/// </summary>
	public abstract class GameFixture : IDisposable
	{
		protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "cp-tests-" + Guid.NewGuid().ToString("N"));
		protected readonly List<string> loadedScenes = new List<string>();

		protected GameFixture()
		{
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataPath);
			Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", null);
			Debug.toConsole = Environment.GetEnvironmentVariable("TEST_LOG") == "1";
			Engine.Reset();
			Context.firstContext = null;
			// The game's static choice of level starts afresh, as at a launch of the player.
			GameWorldLevel.power = 1;
			GameWorldLevel.hp = 3;
			Example.Scenes.Register();
			Engine.SceneLoaded += OnSceneLoaded;
		}

		protected T Get<T>()
		{
			return ((MVCSContext)Context.firstContext).injectionBinder.GetInstance<T>();
		}

		/// <summary>Starts the player and taps to start, as a new player reaches the map.</summary>
		protected ICommonConfig StartMenu()
		{
			Engine.Start("MainScene");
			Engine.Run(5f);
			Click(new Vector2(600, 400));
			return Get<ICommonConfig>();
		}

		protected void StartLevel(string path, params bool[] boosts)
		{
			Engine.Start("MainScene");
			Engine.Run(5f);
			GameWorldLevel.value = path;
			GameWorldLevel.currentWorldLevel = "0-1";
			GameWorldLevel.increasedPowerups = boosts.Length == 3 ? boosts : new bool[3];
			LoaderData.scenesToLoad = LoaderData.Scenes.GAME;
			Application.LoadLevel("LoadingScene");
			Engine.Run(3f);
		}

		protected static Transform Holder(string name)
		{
			return GameObject.Find("GAME_OBJECTS").transform.Find(name);
		}

		protected static void ClickOn(string text)
		{
			Click(GUI.Screen.First(d => d.text != null && d.text.Contains(text)).rect.center);
		}

		protected static void Click(Vector2 point)
		{
			Input.SetMouse(point);
			Press(KeyCode.Mouse0);
			Engine.Step();
		}

		protected static void Press(KeyCode key)
		{
			Input.SetKey(key, true);
			Engine.Step();
			Input.SetKey(key, false);
			Engine.Step();
		}

		private void OnSceneLoaded(string name, bool additive)
		{
			loadedScenes.Add(name);
		}

		public void Dispose()
		{
			Engine.SceneLoaded -= OnSceneLoaded;
			Engine.Reset();
			if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
		}
	}
}
