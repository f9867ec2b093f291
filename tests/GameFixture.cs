using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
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
			Debug.toConsole = false;
			Engine.Reset();
			Context.firstContext = null;
			Example.Scenes.Register();
			Engine.SceneLoaded += OnSceneLoaded;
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
