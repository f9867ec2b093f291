/*
 * Builds every scene of the game in code: Register hands Engine a builder for each scene name, and
 * Program calls it before Engine.Start("MainScene"). Each builder creates GameObjects, adds the
 * components the game's scripts expect, and fills their inspector fields with new objects, tags
 * and names, so that lookups by name or tag find them. Small helpers share the work: Child parents
 * a new object, Component and Button add a component on a new child, Art fills empty texture
 * fields, HudButton builds touch buttons, and SetField writes non-public fields by reflection.
 */
using UnityEngine;
using CodenamePanda;
using CodenamePanda.Api;
using CodenamePanda.Main;
using CodenamePanda.Loading;
using CodenamePanda.Shop;
using CodenamePanda.Menu;
using CodenamePanda.EveryplayControl;
using CodenamePanda.Game;
using CodenamePanda.UI;
using Jalvivio.UI;
using UnityEngine.EventSystems;
using UnityEngine.UI;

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
			// Register has to run before Engine.Start, because Main starts MainScene by name right
			// after this call.
			Engine.RegisterScene("MainScene", MainScene);
			Engine.RegisterScene("LogoScene", LogoScene);
			Engine.RegisterScene("LoadingScene", LoadingScene);
			Engine.RegisterScene("LevelSelectorScene", LevelSelectorScene);
			Engine.RegisterScene("MenuScene", MenuScene);
			Engine.RegisterScene("GameScene", GameScene);
			Engine.RegisterScene("UIScene", UIScene);
			// Two scene names share one builder, which creates no objects and goes straight on to
			// the loading scene with the game queued.
			Engine.RegisterScene("StoryboardScene", StoryOrBossFightScene);
			Engine.RegisterScene("BossFightScene", StoryOrBossFightScene);
			Engine.RegisterScene("ShopScene", ShopScene);
		}

		/// <summary>
		/// Passing false to SetParent keeps the child's local transform as it is, so a new child
		/// sits exactly at its parent's position.
		/// </summary>
		private static GameObject Child(GameObject parent, string name)
		{
			GameObject child = new GameObject(name);
			child.transform.SetParent(parent.transform, false);
			return child;
		}

		/// <summary>The scene's camera under its root; the main one is tagged so.</summary>
		private static GameObject CameraObject(GameObject root, bool main = true)
		{
			GameObject camera = Child(root, "Camera");
			// Only the main camera gets the MainCamera tag, which Camera.main relies on; ShopScene
			// passes false, so its camera is left untagged.
			if (main) camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			camera.AddComponent<AudioListener>();
			return camera;
		}

		private static void MainScene()
		{
			GameObject root = new GameObject("MainRoot");
			CameraObject(root);
			root.AddComponent<MainRoot>();

			GameObject music = new GameObject("BGM");
			music.tag = "BGM";
			AudioSource source = music.AddComponent<AudioSource>();
			source.clip = Resources.Load<AudioClip>("Music/menu");
			// The bgm component is given the same AudioSource that holds the clip loaded from
			// Resources at Music/menu.
			music.AddComponent<bgm>().audioBGM = source;

			// The analytics plugin's object is kept across scenes.
			GameObject analytics = new GameObject("GAv3") { tag = "GAv3" };
			analytics.AddComponent<GoogleAnalyticsV3>();
			Object.DontDestroyOnLoad(analytics);

			GameObject everyplay = new GameObject("EveryplayObj") { tag = "EveryplayObj" };
			everyplay.AddComponent<EveryplayRoot>();
			Component<EveryplayView>(everyplay, "EveryplayView");
			new GameObject("Notifications").AddComponent<NotificationWrapper>().daysToRun = 3;
		}

		private static void LogoScene()
		{
			new GameObject("LogoRoot").AddComponent<LogoRoot>();
		}

		private static void LoadingScene()
		{
			GameObject logo = new GameObject("Logo");
			// Logo carries the "logo" tag, which the logo child in MenuScene also gets; the other
			// two texture objects have only their names.
			logo.tag = "logo";
			logo.AddComponent<GUITexture>();
			new GameObject("LoadingLogo").AddComponent<GUITexture>();
			new GameObject("Loading").AddComponent<GUITexture>();
			new GameObject("LoadingRoot").AddComponent<LoadingRoot>();
		}

		/// <summary>Stands in for the storyboard and boss-fight scenes, whose art is not here: hands on to the chosen level.</summary>
		private static void StoryOrBossFightScene()
		{
			// scenesToLoad is set before the load call, so it already holds GAME when the loading
			// scene is built.
			LoaderData.scenesToLoad = LoaderData.Scenes.GAME;
			Application.LoadLevel(Scene.loadingScene);
		}

		/// <summary>Blank textures, named after their fields, for the art that the inspector sets.</summary>
		private static T Art<T>(T component) where T : Component
		{
			// GetFields with no flags returns only public fields, and only those visible on T, the
			// static type; a Texture2D field still null gets a new texture named after the field,
			// and fields that are already set are left alone.
			foreach (System.Reflection.FieldInfo field in typeof(T).GetFields())
				if (field.FieldType == typeof(Texture2D) && field.GetValue(component) == null) field.SetValue(component, new Texture2D { name = field.Name });
			return component;
		}

		private static T Component<T>(GameObject parent, string name) where T : Component
		{
			// The component goes on a new child named name, never on parent itself.
			return Child(parent, name).AddComponent<T>();
		}

		private static Button Button(GameObject parent, string name, params UnityEngine.Events.UnityAction[] onClick)
		{
			Button button = Component<Button>(parent, name);
			// Listeners are added in argument order, and onClick invokes them in that order, so in
			// the popup PlusPower runs before UpdatePrice.
			foreach (UnityEngine.Events.UnityAction action in onClick) button.onClick.AddListener(action);
			return button;
		}

		/// <summary>The world map with its level marks, the side panel and the preparation popup.</summary>
		private static void LevelSelectorScene()
		{
			GameObject root = new GameObject("MenuRoot");
			GameObject camera = CameraObject(root);
			// The map camera starts raised and set back, and the popup's Close button later
			// fetches its SmoothMousePan through Camera.main.
			camera.transform.position = new Vector3(0, 10, -5);
			camera.AddComponent<SmoothMousePan>();
			root.AddComponent<MenuRoot>();
			// Program.Tap builds its pointer data from EventSystem.current, so this scene creates
			// the event system.
			new GameObject("EventSystem").AddComponent<EventSystem>();
			new GameObject("Arrow");

			GameObject selector = Child(root, "LevelSelector");
			selector.tag = "LevelSelector";
			selector.AddComponent<CodenamePanda.GoogleMobileAdsView>();
			// Art fills the side panel's empty texture fields, and the panel is then given its map
			// button and Map button.
			LevelSelectorGUI sidePanel = Art(Component<LevelSelectorGUI>(selector, "SidePanel"));
			sidePanel.ui = Component<UIControllerScript>(selector, "MapButton");
			sidePanel.ui.button = Component<Button>(selector, "Map");

			PreparationPopup popup = PreparationPopupObject(selector, sidePanel);
			Material unlocked = new Material { name = "unlocked" };
			// Five worlds of ten marks make 50 level marks, each named from its indices; world 1,
			// level 3 is "Level1-3".
			for (int w = 0; w < 5; w++)
			{
				WorldWrapperView world = Component<WorldWrapperView>(selector, "World" + w);
				world.WorldID = w;
				world.unlockedMaterial = unlocked;
				for (int l = 0; l < 10; l++)
				{
					GameObject mark = Child(world.gameObject, "Level" + w + "-" + l);
					mark.tag = "LEVEL_MARK";
					// x alternates between 0 and 1, and z grows by 10 per world plus 1 per level;
					// world 2, level 3 sits at (1, 0, 23).
					mark.transform.position = new Vector3(l % 2, 0, w * 10 + l);
					mark.AddComponent<MeshRenderer>();
					// With the collider disabled, Program.Tap on a mark skips its click handlers
					// and mouse messages, and only a frame runs.
					mark.AddComponent<BoxCollider>().enabled = false;
					LevelSelectorView view = mark.AddComponent<LevelSelectorView>();
					view.enabled = false;
					view.WorldID = w;
					view.levelID = l;
					view.preparationPopup = popup;
					// Only world 0 gets tutorial views: level 1 with forHealth true and level 3
					// with false.
					if (w == 0 && (l == 1 || l == 3)) Art(mark.AddComponent<MenuTutorialView>()).forHealth = l == 1;
					// The single Unlocker is created once, at world 0, level 0, and points at
					// world 0's view.
					if (w == 0 && l == 0)
					{
						GameObject unlocker = Child(selector, "Unlocker");
						unlocker.AddComponent<BoxCollider>();
						unlocker.AddComponent<MeshRenderer>();
						Art(unlocker.AddComponent<UnlockerView>()).worldView = world;
					}
				}
			}
		}

		private static PreparationPopup PreparationPopupObject(GameObject parent, LevelSelectorGUI sidePanel)
		{
			GameObject popupObject = Child(parent, "PreparationPopup");
			// The popup starts hidden; every level mark holds a reference to it.
			popupObject.SetActive(false);
			popupObject.AddComponent<AudioSource>();
			PreparationPopup popup = popupObject.AddComponent<PreparationPopup>();
			// otherPopups is empty rather than null, and the two arrays of four are filled with
			// Heart0 to Heart3 and Power0 to Power3.
			popup.otherPopups = new GameObject[0];
			popup.hearts = new Image[4];
			popup.powers = new Image[4];
			for (int i = 0; i < 4; i++)
			{
				popup.hearts[i] = Component<Image>(popupObject, "Heart" + i);
				popup.powers[i] = Component<Image>(popupObject, "Power" + i);
			}
			popup.HeartEmpty = new Sprite { name = "HeartEmpty" };
			popup.HeartFull = new Sprite { name = "HeartFull" };
			popup.PowerEmpty = new Sprite { name = "PowerEmpty" };
			popup.PowerFull = new Sprite { name = "PowerFull" };
			popup.levelName = Component<Text>(popupObject, "LevelName");
			popup.priceGold = Component<Text>(popupObject, "PriceGold");
			popup.priceGold.gameObject.AddComponent<Animator>();
			popup.priceDiamonds = Component<Text>(popupObject, "PriceDiamonds");
			popup.priceDiamonds.gameObject.AddComponent<Animator>();
			popup.plusOneBombToggle = Component<Toggle>(popupObject, "PlusOneBomb");
			// Each toggle copies its new state into the matching flag and then reprices, so
			// flipping PlusOneBomb through Program.Tap sets plusOneBomb and calls UpdatePrice.
			popup.plusOneBombToggle.onValueChanged.AddListener(on => { popup.plusOneBomb = on; popup.UpdatePrice(); });
			popup.plusOneFlameToggle = Component<Toggle>(popupObject, "PlusOneFlame");
			popup.plusOneFlameToggle.onValueChanged.AddListener(on => { popup.plusOneFlame = on; popup.UpdatePrice(); });
			popup.plusOneSpeedToggle = Component<Toggle>(popupObject, "PlusOneSpeed");
			popup.plusOneSpeedToggle.onValueChanged.AddListener(on => { popup.plusOneSpeed = on; popup.UpdatePrice(); });
			// Both power buttons also refresh the side panel's helper after repricing, while the
			// health buttons only reprice.
			Button(popupObject, "PlusPower", popup.PlusPower, popup.UpdatePrice, () => popup.UpdateHelper(sidePanel));
			Button(popupObject, "MinusPower", popup.MinusPower, popup.UpdatePrice, () => popup.UpdateHelper(sidePanel));
			Button(popupObject, "PlusHealth", popup.PlusHealth, popup.UpdatePrice);
			Button(popupObject, "MinusHealth", popup.MinusHealth, popup.UpdatePrice);
			// playButton holds the button's GameObject, not the Button component.
			popup.playButton = Button(popupObject, "Play", popup.Play).gameObject;
			Button(popupObject, "Shop", popup.OpenShop);
			// Close finds SmoothMousePan through Camera.main, which depends on this scene's camera
			// being tagged MainCamera, and then closes the side panel's overview.
			Button(popupObject, "Close", () => popup.Close(Camera.main.GetComponent<SmoothMousePan>()), () => sidePanel.CloseOverview());
			return popup;
		}

		/// <summary>The game's root with its camera, and the prefabs that the start commands instantiate.</summary>
		private static void GameScene()
		{
			GamePrefabs prefabs = new GameObject("GamePrefabs").AddComponent<GamePrefabs>();
			// Both prefabs are templates built by Engine from factories, not objects placed in the
			// scene.
			prefabs.GameView = Engine.BuildTemplate(() => new GameObject("GameView", typeof(GameView), typeof(GlobalGameActionInterpreterView)));
			prefabs.DataView = Engine.BuildTemplate(() => new GameObject("DataView", typeof(GUIText), typeof(GameStatusPanel)));
			GameObject root = new GameObject("GameRoot");
			CameraObject(root).AddComponent<CameraView>();
			root.AddComponent<GameRoot>();
			new GameObject("Directional Light").AddComponent<Light>();
			GameObject explosion = new GameObject("ExplosionObj") { tag = "ExplosionObj" };
			// The seven effect components are added to the one tagged explosion object in list
			// order.
			foreach (System.Type effect in new[] { typeof(Detonator), typeof(DetonatorSound), typeof(DetonatorCloudRing), typeof(DetonatorSmoke), typeof(DetonatorSparks), typeof(DetonatorLight), typeof(DetonatorFireball) })
				explosion.AddComponent(effect);
		}

		/// <summary>The in-game interface over the game: the popups and the touch HUD.</summary>
		private static void UIScene()
		{
			new GameObject("ShieldCooldown").AddComponent<CircularProgress>();
			Art(new GameObject("PopUps").AddComponent<UiPopUpView>());

			TouchControlsView hud = new GameObject("TouchControls").AddComponent<TouchControlsView>();
			Child(hud.gameObject, "BG");
			// This object has no components and only carries its tag.
			new GameObject("Everyplay") { tag = "EveryplayButton" };
			hud.pauseButton = HudButton(hud, "PauseButton", GameView.PushButton.PAUSE_GAME);
			hud.changeCameraButton = HudButton(hud, "ChangeCameraButton", GameView.PushButton.CHANGE_CAMERA_VIEW);
			hud.plantBombButton = HudButton(hud, "PlantBombButton", GameView.PushButton.PLACE_BOMB);
			hud.detonateBombsButton = HudButton(hud, "DetonateBombsButton", GameView.PushButton.DETONATE_BOMBS);
			hud.shieldButton = HudButton(hud, "ShieldButton", GameView.PushButton.SETSHIELD);
			// A null action leaves hasAction false; HudButton shows how the action is set.
			hud.tntButton = HudButton(hud, "TntButton", null);
			hud.fbButton = HudButton(hud, "FacebookButton", GameView.PushButton.FB_SHARE);
			hud.everyplayButton = HudButton(hud, "EveryplayButton", null);
			hud.emptyButton = HudButton(hud, "EmptyButton", null);
			hud.arrowButton = HudButton(hud, "ArrowButton", null);
			hud.specialsPanel = Component<SpecialsSelectorView>(hud.gameObject, "SpecialsPanel");
			// The three selectors are children of the specials panel, which is turned off only
			// after they are made.
			hud.detonatorSelector = HudButton(hud.specialsPanel, "DetonatorSelector", null);
			hud.shieldSelector = HudButton(hud.specialsPanel, "ShieldSelector", null);
			hud.tntSelector = HudButton(hud.specialsPanel, "TntSelector", null);
			hud.specialsPanel.gameObject.SetActive(false);

			UILayoutView layout = new GameObject("Layout").AddComponent<UILayoutView>();
			// The layout's button lists are empty arrays, not null.
			layout.hideButtons = new Image[0];
			layout.disableButtons = new CanvasGroup[0];
			layout.resizeButtons = new RectTransform[0];
			layout.joystick = Child(layout.gameObject, "Joystick");
			// The joystick area is the 260 by 260 rectangle whose corner is at (40, 420).
			layout.joystick.AddComponent<JoystickShowHideView>().area = new Rect(40, 420, 260, 260);
			layout.pausePopup = Component<RectTransform>(layout.gameObject, "PausePopup");
			layout.hintsController = Child(layout.gameObject, "HintsController");
			layout.hintsKeyboard = Child(layout.gameObject, "HintsKeyboard");
		}

		/// <summary>A HUD button: tapped through its collider, coloured through its renderer.</summary>
		private static TouchButtonView HudButton(Component parent, string name, GameView.PushButton? action)
		{
			TouchButtonView button = Component<TouchButtonView>(parent.gameObject, name);
			button.gameObject.AddComponent<BoxCollider>();
			button.gameObject.AddComponent<MeshRenderer>();
			// A null action gives hasAction false and the enum's default value; PLACE_BOMB gives
			// hasAction true and action PLACE_BOMB.
			button.hasAction = action.HasValue;
			button.action = action.GetValueOrDefault();
			return button;
		}

		/// <summary>The tap-to-start cover over the menu.</summary>
		private static void MenuScene()
		{
			GameObject cover = new GameObject("MenuContext");
			cover.AddComponent<MenuTaptoStart>();
			cover.AddComponent<Localize>();
			// The tag goes on the logo child, not on the cover object.
			Child(cover, "Logo").AddComponent<MeshRenderer>().tag = "logo";
			Art(cover.AddComponent<ButtonEffect_clickable>());
		}

		/// <summary>The shop over the menu: its root with the camera, and the shop with its packs and pages.</summary>
		private static void ShopScene()
		{
			GameObject root = new GameObject("ShopRoot");
			// false leaves this camera untagged, so Camera.main does not pick it.
			CameraObject(root, false);
			GameObject shop = Child(root, "Shop");
			ShopView view = Art(shop.AddComponent<ShopView>());
			// The three packs are non-public fields, so they are written by their exact names;
			// with a wrong name, GetField returns null and the SetValue call throws
			// NullReferenceException.
			SetField(view, "_playerDiamondPack", shop.AddComponent<DiamondPack>());
			SetField(view, "_playerGoldPack", shop.AddComponent<GoldPack>());
			SetField(view, "_playerAdfree", shop.AddComponent<Adfree>());
			Pager pager = shop.AddComponent<Pager>();
			pager.loadingCircle = Child(shop, "Loading");
			pager.left = Button(shop, "PageLeft", pager.Left).gameObject;
			pager.right = Button(shop, "PageRight", pager.Right).gameObject;
			pager.pages = new[] { Child(shop, "Page1"), Child(shop, "Page2") };
			// toSelects and pages are the same array, so both hold Page1 and Page2.
			pager.toSelects = pager.pages;
			pager.closeButton = Child(shop, "Close");
			root.AddComponent<ShopRoot>();
		}

		/// <summary>Sets a field that the inspector shows though it is not public.</summary>
		private static void SetField(object target, string name, object value)
		{
			// Only non-public instance fields are searched, and a private field declared on a base
			// class of the runtime type is not found.
			target.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(target, value);
		}
	}
}
