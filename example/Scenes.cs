using UnityEngine;
using CodenamePanda.Main;
using CodenamePanda.Loading;
using CodenamePanda.Shop;

namespace Example
{
	/// <summary>
	/// The scene builders: each creates the objects of its scene that nothing else creates (the
	/// root context views and the scene-placed components) and the objects that the code looks
	/// up by name or tag, wired as the inspector would wire them.
	/// </summary>
	public static class Scenes
	{
		public static void Register()
		{
			Engine.RegisterScene("MainScene", MainScene);
			Engine.RegisterScene("LogoScene", LogoScene);
			Engine.RegisterScene("LoadingScene", LoadingScene);
			Engine.RegisterScene("LevelSelectorScene", () => {});
			Engine.RegisterScene("MenuScene", () => {});
			Engine.RegisterScene("ShopScene", ShopScene);
		}

		private static GameObject Child(GameObject parent, string name)
		{
			GameObject child = new GameObject(name);
			child.transform.SetParent(parent.transform, false);
			return child;
		}

		private static void MainScene()
		{
			GameObject root = new GameObject("MainRoot");
			GameObject camera = Child(root, "Camera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			camera.AddComponent<AudioListener>();
			root.AddComponent<MainRoot>();

			GameObject music = new GameObject("BGM");
			music.tag = "BGM";
			AudioSource source = music.AddComponent<AudioSource>();
			source.clip = Resources.Load<AudioClip>("Music/menu");
			music.AddComponent<bgm>().audioBGM = source;
		}

		private static void LogoScene()
		{
			new GameObject("LogoRoot").AddComponent<LogoRoot>();
		}

		private static void LoadingScene()
		{
			GameObject logo = new GameObject("Logo");
			logo.tag = "logo";
			logo.AddComponent<GUITexture>();
			new GameObject("LoadingLogo").AddComponent<GUITexture>();
			new GameObject("Loading").AddComponent<GUITexture>();
			new GameObject("LoadingRoot").AddComponent<LoadingRoot>();
		}

		private static void ShopScene()
		{
			GameObject root = new GameObject("ShopRoot");
			GameObject camera = Child(root, "Camera");
			camera.AddComponent<Camera>();
			camera.AddComponent<AudioListener>();
			root.AddComponent<ShopRoot>();
		}
	}
}
