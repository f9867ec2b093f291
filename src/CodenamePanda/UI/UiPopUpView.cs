/*
 * Draws the in-game popups with Unity's immediate-mode GUI: pause, the shop shown during pause,
 * win, fail, tutorials, controller help and quit confirmation. The layout is scaled from a
 * 1280x800 reference, and player choices leave through gameActionSignal, changeUIStateSignal,
 * reviveSignal and focusButtonSignal. Each OnGUI call refreshes localized titles, syncs music with
 * musicOn and polls the pad. It then switches on type to a window function and, when a pad is
 * connected, to a handleControllerInput method; that method moves the integer option indices the
 * window functions read to choose focus. Purchases go through OpenIAB: Start initialises it,
 * billingSupportedEvent queries inventory, and purchaseSucceededEvent grants items, logs analytics
 * and records them per level in config.db. Start also restores items from that database and shows
 * a tutorial on a level's first visit.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;
using Jalvivio.Security;
using System;
using System.Collections.Generic;
using System.Globalization;
using CodenamePanda.UI;
using CodenamePanda.Api;
using CodenamePanda.EveryplayControl;
using CodenamePanda.Main;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

using SmartLocalization;



namespace CodenamePanda.UI
{
	public class UiPopUpView : View
	{
		/// <summary>
		/// Actions sent through gameActionSignal; every Dispatch in this class passes null as the
		/// object argument, and only UNPAUSE_GAME, PAUSE_GAME and QUIT_TO_MENU are sent from here.
		/// </summary>
		public enum PushButton
		{
			START_GAME = 0,
			RESTART_GAME = 1,
			PAUSE_GAME = 2,
			UNPAUSE_GAME = 3,
			QUIT_TO_MENU = 4,
			CHANGE_CAMERA_VIEW = 5,
			PLACE_BOMB = 6,
			DETONATE_BOMBS = 7,
			SETSHIELD = 8
			
		}
		
		//Names for buttons. To set focus on them
		private enum ButtonNames {
			/// <summary>
			/// Each member's ToString() is used both in GUI.SetNextControlName and in
			/// GUI.FocusControl, so renaming a member keeps both ends matching automatically.
			/// </summary>
			CONTINUE,
			EXIT,
			REALLY_CONTINUE,
			REALLY_EXIT,
			SHOP1,
			SHOP2,
			SHOP3,
			RESCUE,
			NORESCUE,
			HELP
		}
		
		/// <summary>
		/// These strings serve twice: as store product ids handed to OpenIAB, and as column names
		/// of the items table (Start reads row[SKU_DETONATOR], updateItem builds column names from
		/// them); SKU_RESCUE is only ever bought, never written to items.
		/// </summary>
		private const string SKU_DETONATOR = "detonator";
		private const string SKU_SHIELD = "shield";
		private const string SKU_TNT = "tnt";
		private const string SKU_RESCUE = "rescue";
		
		
		
		/// <summary>
		/// Chooses which window OnGUI draws; set through SetType, and NONE draws nothing apart from
		/// the optional quit modal.
		/// </summary>
		public PopUpType type = PopUpType.NONE;
		public Signal<PushButton, object> gameActionSignal = new Signal<PushButton, object>();
		
		/// <summary>
		/// The fail window's revive countdown is measured from this; Init sets it to Time.time, so
		/// if it is stale when the fail popup appears the window quits to menu on its first call.
		/// </summary>
		public float startTime = 0;
		/// <summary>
		/// Length of the revive countdown in seconds; 4 seconds after startTime the progress is 0.5
		/// and the timer bar covers half of the rescue button.
		/// </summary>
		private float ableToReviveDuration = 8f;
		
		/// <summary>
		/// Pad selection in the pause shop: 0 and 1 are the detonator and shield selector buttons
		/// found in the scene, 2, 3 and 4 are the SHOP1, SHOP2 and SHOP3 buttons (detonator,
		/// shield, TNT) drawn by DoPauseShopWindow.
		/// </summary>
		public int shopOptionNum = 0;
		/// <summary>
		/// Pad selection in the pause window: 0 sound toggle, 1 music toggle, 2 quit, 3 continue, 4
		/// help; handleControllerInputPause moves it as a small grid with 0 and 1 above 2 and 3,
		/// and 4 to the right of 1.
		/// </summary>
		public int pauseOptionNum = 3;
		/// <summary>
		/// Pad selection in the quit confirmation: 0 is the yes button (REALLY_EXIT), 1 the no
		/// button (REALLY_CONTINUE); starting at 1 means a stray A press does not leave the level.
		/// </summary>
		public int reallyQuitOptionNum = 1;
		/// <summary>
		/// Pad selection in the fail window: 0 is "no thanks", 1 the rescue button, which is
		/// selected first.
		/// </summary>
		public int failOptionNum = 1;
		
		/// <summary>
		/// Real time of the last accepted stick or d-pad step; steps arriving within 0.25 s are
		/// ignored so a held stick moves once per quarter second, and real time is used because
		/// Time.timeScale can be 0 while these windows are open.
		/// </summary>
		private float scrollTime = 0f;
		
		private bool soundOn = true;
		private bool musicOn = true;
		
		private GUISkin UIskin;
		/// <summary>
		/// Reference resolution for every Rect in this class; layouts multiply these, for example
		/// 0.4*1280 = 512 px from the left, and OnGUI hands both values to GUISizer.BeginGUI.
		/// </summary>
		private float referenceWidth = 1280f;
		private float referenceHeight = 800f;
		
		public Texture2D pauseBackground;
		public Texture2D buttonContinue;
		public Texture2D buttonContinuePressed;
		public Texture2D buttonContinueFocused;
		public Texture2D buttonQuit;
		public Texture2D buttonQuitPressed;
		public Texture2D buttonQuitFocused;
		public Texture2D pauseTitle;
		public Texture2D failBackground;
		public Texture2D timerImage;
		public Texture2D failTitle;
		public Texture2D successBackground;
		public Texture2D errorBackground;
		public Texture2D successTitle;
		public Texture2D errorTitle;
		public Texture2D winBackground;
		public Texture2D winTitle;
		public Texture2D buttonNext;
		public Texture2D buttonNextPressed;
		
		public Texture2D time;
		public Texture2D enemies;
		public Texture2D collectibles;
		public Texture2D trophy;
		
		public Texture2D shopTNT;
		public Texture2D shopDetonator;
		public Texture2D shopShield;
		public Texture2D shopTNTFocused;
		public Texture2D shopDetonatorFocused;
		public Texture2D shopShieldFocused;
		
		public Texture2D buttonEmptyPlus;
		
		
		public Texture2D exitTitle;
		public Texture2D exitBackground;
		
		public Texture2D toggleFalse;
		public Texture2D toggleFocusedFalse;
		public Texture2D toggleTrue;
		public Texture2D toggleFocusedTrue;
		
		public Texture2D buttonHelp;
		public Texture2D buttonHelpPressed;
		public Texture2D buttonHelpFocused;
		
	
		
		private Texture2D tutorialImage1;
		private Texture2D tutorialImage2;
		private Texture2D tutorialImage3;
		
		private Texture2D tutorialImage4;
		
		/*
		 * If level has multiple tutorial images, counter increases after each image is shown
		 * Used in TutorialLevelOne()
		 */
		private int tutorialMultipartCounter = 0;
		
		
		/*
		 * Popup window for pause window
		 */
		private Rect popupRect;
		/*
		 * Popup window for confirm window
		 */
		private Rect quitRect;
		/// <summary>
		/// Continue-button rect shared by the tutorial and help windows; its width and height use
		/// referenceHeight, so Init makes it 384,480 with size 240x120 in reference pixels.
		/// </summary>
		private Rect tutorialContRect;
		/// <summary>
		/// Key of the collectable whose tutorial is open; when non-empty it wins over the level
		/// tutorial in DoTutorialWindow and handleControllerInputTutorial, and both reset it to
		/// empty on leaving.
		/// </summary>
		private string collectableTutorial = string.Empty;
		
		/// <summary>
		/// Pad state for all controller handling; SetType restarts it and OnGUI updates it on every
		/// call before any handler reads isPressed or isReleased.
		/// </summary>
		private PadController padC = new PadController();
		
		private GoogleAnalyticsV3 googleAnalytics;
		
		public Light gameLight;
			
		/*
		 * Controller shoot button which is not visible but is still there to get the doubleclick and longpress events
		 */
		private TouchButtonView butDet;
		/// <summary>
		/// The two scene selector buttons are looked up only when DoPauseShopWindow first draws;
		/// handleControllerInputShopPause and the TNT branch of purchaseSucceededEvent read them,
		/// so that window must have drawn before those run.
		/// </summary>
		private TouchButtonView butShld;
		
		private bgm bgm;
		
		/// <summary>
		/// Store title, price and description strings stay empty until queryInventorySucceededEvent
		/// fills them, so shop labels and the rescue price are blank until the inventory arrives.
		/// </summary>
		private string title_detonator = string.Empty;
		private string title_shield = string.Empty;
		private string title_tnt = string.Empty;
		private string title_rescue = string.Empty;
		private string price_detonator = string.Empty;
		private string price_shield = string.Empty;
		private string price_tnt = string.Empty;
		private string price_rescue = string.Empty;
		private string desc_detonator = string.Empty;
		private string desc_shield = string.Empty;
		private string desc_tnt = string.Empty;
		private string desc_rescue = string.Empty;
		
		private OnePF.SkuDetails skuDetails;
		/// <summary>
		/// Set true only in billingSupportedEvent.
		/// </summary>
		private bool _isInitialized = false;
		private bool _processingPayment = false;
		
		private string ingameLanguage = String.Empty;
		private CodenamePanda.Api.LanguageApi LangApi = new LanguageApi();
		
		
		int musicOnInt = 0;
		int soundsOnInt = 0;
		
		/// <summary>
		/// Inventory from the last successful query; purchaseSucceededEvent reads each SKU's
		/// currency code from it for analytics.
		/// </summary>
		OnePF.Inventory myInv;
		
		
		LanguageManager thisLanguageManager;
		
		public GUIStyle formFieldStyle;
		
        public string fbMsg = "";
        public string fbUrl = "";
		
		
		public Font defaultFont;
		private Font displayFont;
		
		
		/// <summary>
		/// Replaced in Awake by the current region's ISO currency code whenever
		/// RegionInfo.CurrentRegion is non-null.
		/// </summary>
		string isoCurrencySymbol = "EUR";
		
		public UiPopUpView()
		{
		}
		/// <summary>
		/// When true, OnGUI draws the quit-confirmation modal on top of the current window, and the
		/// pause pad handler routes left/right to reallyQuitOptionNum and ignores up/down.
		/// </summary>
		public bool quitWanted { get ; set; }
		
		/// <summary>
		/// The [Inject] properties are filled by the StrangeIoC injector, so they are null in the
		/// constructor and must not be used before injection.
		/// </summary>
		[Inject]
        public IScreenUtil screenUtil { get; set; }
		
		[Inject]
		public IRoutineRunner routineRunner {get; set;}
		
		[Inject]
		public ICollectablesModel collectablesModel {get; set;}
		
		[Inject]
		public ICommonConfig commonConfig {get; set;}
		
		[Inject]
		public GlobalReviveSignal reviveSignal {get; set;}
		
		[Inject]
		public GlobalUIStatusSignal changeUIStateSignal {get; set;}
		
		[Inject]
		public GlobalFocusButtonSignal focusButtonSignal {get; set;}


		/// <summary>
		/// Loads the skin, applies the language, fetches localized titles, subscribes to OpenIAB
		/// events and finds the analytics and music objects; scene objects tagged GAv3 and BGM must
		/// exist, since GetComponent is called on the result of FindGameObjectWithTag.
		/// </summary>
		private void Awake(){


			// Resources.Load returns null when no asset exists at UI/UISkin, and OnGUI would then
			// assign a null skin.
			UIskin = (GUISkin)Resources.Load("UI/UISkin",typeof(GUISkin));

			// RegionInfo.CurrentRegion follows the current culture's region, hence the null check
			// before reading its currency.
			if (RegionInfo.CurrentRegion != null) {
				isoCurrencySymbol = RegionInfo.CurrentRegion.ISOCurrencySymbol;
			}

			thisLanguageManager = LanguageManager.Instance;
			
			// Localize must run before the GetTexture calls below, because the language manager
			// resolves these keys in whatever language is active.
			Localize();


			
			
			

			// Title images come from the language manager, so each language supplies its own
			// artwork for the same key.
			this.winTitle = (Texture2D) thisLanguageManager.GetTexture ("HeroPanda.youwin");
			this.failTitle = (Texture2D)thisLanguageManager.GetTexture("HeroPanda.youdied");
			this.pauseTitle = (Texture2D)thisLanguageManager.GetTexture("HeroPanda.pause");
			
			
			
			// The analytics component is needed by purchaseSucceededEvent and purchaseFailedEvent.
			GameObject analyticsObject = GameObject.FindGameObjectWithTag("GAv3");
			googleAnalytics = analyticsObject.GetComponent<GoogleAnalyticsV3>();
			
			
			// These handlers are attached to static OpenIAB events; OnDestroy detaches them, and a
			// subscription added here needs a matching removal there.
			OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
            OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
            OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
            OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
            OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
            OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
            OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
            OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
            OpenIABEventManager.restoreSucceededEvent += restoreSucceededEvent;
            OpenIABEventManager.transactionRestoredEvent += transactionRestoredEvent;

			// bgm is read every OnGUI call for the music sync, so the BGM-tagged object must carry
			// a bgm component.
			GameObject bgmObject = GameObject.FindGameObjectWithTag("BGM");
			bgm = bgmObject.GetComponent<bgm>();

		}
		
		/// <summary>
		/// The OpenIAB events are static and outlive this view, so detaching here stops callbacks
		/// into a destroyed object.
		/// </summary>
		protected override void OnDestroy() {
			base.OnDestroy();
			OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
	        OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
	        OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
	        OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
	        OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
	        OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
	        OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
	        OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	        OpenIABEventManager.restoreSucceededEvent -= restoreSucceededEvent;
		}
		
		
		
		
		/// <summary>
		/// Repeats Awake's skin, analytics and language setup, then initialises billing, handles
		/// first-visit tutorial bookkeeping and restores items bought earlier for the current
		/// level.
		/// </summary>
		protected override void Start()
		{
			base.Start();

			//This is done in Awake so maybe unnessecary? But it doesn't hurt to make sure so let's leave it :)
			UIskin = (GUISkin)Resources.Load("UI/UISkin",typeof(GUISkin));
			
			// Restarts pad tracking for the new popup session.
			padC.Start();
			// With a pad connected, the pause window opens with Continue focused.
			this.pauseOptionNum = 3;
			
			GameObject analyticsObject = GameObject.FindGameObjectWithTag("GAv3");
			googleAnalytics = analyticsObject.GetComponent<GoogleAnalyticsV3>();


			

			thisLanguageManager = LanguageManager.Instance;
			
			// Language stored by LanguageApi; Localize reads it again itself.
			ingameLanguage = LangApi.getLanguage();
			
			Localize();

			this.winTitle = (Texture2D) thisLanguageManager.GetTexture ("HeroPanda.youwin");
			this.failTitle = (Texture2D)thisLanguageManager.GetTexture("HeroPanda.youdied");
			this.pauseTitle = (Texture2D)thisLanguageManager.GetTexture("HeroPanda.pause");
			
			

			// checkInventory is off and the timeouts are in milliseconds (20 s for inventory, 10 s
			// for store discovery); the store list is tried in order, starting from the installer
			// store.
			OnePF.Options options = new OnePF.Options();
            options.checkInventoryTimeoutMs = 20000;
            options.discoveryTimeoutMs = 10000;
			options.checkInventory = false;
            options.verifyMode = OnePF.OptionsVerifyMode.VERIFY_EVERYTHING;
            options.prefferedStoreNames = new[] { OnePF.OpenIAB_Android.STORE_GOOGLE, OnePF.OpenIAB_Android.STORE_SAMSUNG, OnePF.OpenIAB_Android.STORE_AMAZON, OnePF.OpenIAB_Android.STORE_YANDEX, OnePF.OpenIAB_iOS.STORE, OnePF.OpenIAB_WP8.STORE };
            options.storeSearchStrategy = OnePF.SearchStrategy.INSTALLER_THEN_BEST_FIT;


			string androidPublicKey = @"YOUR_GOOGLE_PLAY_PUBLIC_KEY";
            // Only one store receives a public key through storeKeys.
            options.storeKeys.Add(OnePF.OpenIAB_Android.STORE_GOOGLE, androidPublicKey);
         
          
		
            // The result of init arrives later as billingSupportedEvent or
            // billingNotSupportedEvent; only the former triggers the inventory query.
            OnePF.OpenIAB.init(options);
			
			// All persistence in this class goes to the same config.db file through new
			// SqliteDatabase instances.
			SqliteDatabase sql = new SqliteDatabase("config.db");
			string sqlQuery = "";
			
			// Contains is a substring test on this comma-separated list: "0-0" and "0-9" match,
			// "0-1" does not.
			string tutorialLevels = "0-0,0-9";
			if (tutorialLevels.Contains(GameWorldLevel.currentWorldLevel)){
				
				/*
				 * Check and create tutorials table if doesn't exist
				 */
				sqlQuery = "SELECT EXISTS (SELECT * FROM sqlite_master WHERE tbl_name = 'tutorials' )";
				
				// EXISTS yields a single row holding 0 or 1, so a 0 in Rows[0] means the tutorials
				// table has not been created yet.
				DataTable checkTable = sql.ExecuteQuery(sqlQuery);
				
				if(checkTable.Rows[0].ContainsValue(0)){
				
					// wasShown defaults to 0; a row is marked 1 once its tutorial has been
					// scheduled.
					sqlQuery = "CREATE TABLE `tutorials` ( level TEXT, wasShown INTEGER DEFAULT '0' )";
					
					sql.ExecuteNonQuery(sqlQuery);
					
					// Seeds eleven rows, six level keys and five collectable keys, all with
					// wasShown 0.
					sqlQuery = "INSERT INTO 'tutorials' SELECT '0-0' AS 'level', 0 AS 'wasShown' UNION SELECT '0-1', 0 UNION SELECT '0-3',0 UNION SELECT '0-4', 0 UNION SELECT '0-5', 0 UNION SELECT '0-9', 0 UNION SELECT 'tnt', 0 UNION SELECT 'detonator', 0 UNION SELECT 'shield', 0 UNION SELECT 'health', 0 UNION SELECT 'power', 0";
					
					sql.ExecuteNonQuery(sqlQuery);
				}
				/*
				 * Check if old table
				 */
				sqlQuery = "SELECT * FROM `tutorials`";
				checkTable = sql.ExecuteQuery(sqlQuery);
				
				// Fewer than 9 rows marks a table made before the item rows existed, so the tnt,
				// detonator and shield rows are appended; a freshly seeded table has 11 rows and
				// skips this.
				if(checkTable.Rows.Count < 9){
					sqlQuery = "INSERT INTO 'tutorials' SELECT 'tnt' AS 'level', 0 AS 'wasShown' UNION SELECT 'detonator', 0 UNION SELECT 'shield', 0";
					sql.ExecuteNonQuery(sqlQuery);
				}
				
				/*
				 * Continue tutorial check
				 */
				sqlQuery = "SELECT * FROM `tutorials` WHERE level = '" + EscapeSql(GameWorldLevel.currentWorldLevel)+"'";
				checkTable = sql.ExecuteQuery(sqlQuery);
				
				// Assumes a row for the current level; the tutorialLevels check limits this to
				// level keys the seed inserts.
				DataRow levelRow = checkTable.Rows[0];
				int wasShown = (int)levelRow["wasShown"];
				
				// The row is marked shown right after the tutorial is scheduled, so it appears on
				// the first visit only, even if the player quits during it.
				if(wasShown == 0){
					// Goes through routineRunner's pausable coroutine rather than Unity's
					// StartCoroutine.
					routineRunner.StartPausableCoroutine(ShowTutorialWithDelay(1.3f));
			
					sqlQuery = "UPDATE tutorials SET wasShown = 1 WHERE level = '" + EscapeSql(GameWorldLevel.currentWorldLevel)+"'";
					sql.ExecuteNonQuery(sqlQuery);
				}
			}
			
			
			// The items table holds one row per level with 0/1 detonator, shield and tnt columns;
			// the loop keeps the last matching row, and with no row all three counts stay 0.
			sqlQuery = "SELECT * FROM `items` WHERE level = \""+EscapeSql(GameWorldLevel.currentWorldLevel)+"\"";
			DataTable dataTable = sql.ExecuteQuery(sqlQuery);
			
			int detCount = 0;
			int shiCount = 0;
			int tntCount = 0;
			
			foreach(DataRow row in dataTable.Rows){
				detCount = (int)row[SKU_DETONATOR];
				shiCount = (int)row[SKU_SHIELD];
				tntCount = (int)row[SKU_TNT];
			}
			
			// Only the value 1 grants an item, so items bought on this level are given back each
			// time the level starts.
			if(detCount == 1){
				this.collectablesModel.Collect(CollectableType.DETONATOR_ITEM);
			}
			if(shiCount == 1){
				this.collectablesModel.Collect(CollectableType.SHIELD_ITEM);
			}
			if(tntCount == 1){
				this.collectablesModel.Collect(CollectableType.TNT_ITEM);
			}
		
		}


		
		/// <summary>
		/// Sets the layout rects, copies the sound and music flags from commonConfig and restarts
		/// the revive clock, so it has to run each time a popup session begins.
		/// </summary>
		public void Init (IScreenUtil screenUtil)
		{
			// Gives 384,480 at size 240x120 in reference pixels.
			this.tutorialContRect = new Rect(0.3f*referenceWidth, 0.6f*referenceHeight, 0.3f*referenceHeight, 0.15f*referenceHeight);
			
			// The pause toggles edit these copies; commonConfig and the settings table are only
			// updated when a window is left.
			this.soundOn = commonConfig.soundsOn;
			this.musicOn = commonConfig.musicOn;
			
			// Starting point of DoFailWindow's countdown.
			this.startTime = Time.time;
			
			
			// FindObjectOfType returns the first active Light found, or null if there is none.
			this.gameLight = UnityEngine.Object.FindObjectOfType<Light>();
			/* Scale pause pause window position from 1280x800 resolution */
			this.popupRect = new Rect(0.10f*referenceWidth, 0.12f*referenceHeight, 0.8f*referenceWidth, 0.8f*referenceHeight);
			// popupRect is 128,96 at size 1024x640; quitRect has the same size, shifted by 25.6
			// and 16 so the confirmation sits slightly offset on top.
			this.quitRect = new Rect(this.popupRect.x+(0.02f*referenceWidth), this.popupRect.y+(0.02f*referenceHeight), this.popupRect.width, this.popupRect.height);
			
		}
		
		/// <summary>
		/// Dispatches the TUTORIAL UI state after one step of the runner's iteration.
		/// </summary>
		private IEnumerator ShowTutorialWithDelay (float duration) 
		{
			yield return duration;
			this.changeUIStateSignal.Dispatch(UIState.TUTORIAL);
		}
		
		/// <summary>
		/// Opens the tutorial for a collectable key such as "tnt", "detonator" or "shield".
		/// </summary>
		public void ShowTutorialFor(string what)
		{
			// Must be set before the dispatch so DoTutorialWindow chooses TutorialCollectable over
			// the level tutorial.
			this.collectableTutorial = what;
			
			// Uses the same key to pick the image pair TutorialCollectable alternates between.
			this.LoadTutorialImages(what);
			
			this.changeUIStateSignal.Dispatch(UIState.TUTORIAL_COLLECTABLE);
		}
		
		/// <summary>Revives the player as a watched video does.</summary>
		public void RevivePanda()
		{
			// Unpauses before the revive, the same order used by the rewarded-ad callback and the
			// rescue purchase.
			this.gameActionSignal.Dispatch(PushButton.UNPAUSE_GAME, null);
			this.reviveSignal.Dispatch();
		}

		/// <summary>
		/// Sends QUIT_TO_MENU with no settings save.
		/// </summary>
		public void TransitionToMenu()
		{
			this.gameActionSignal.Dispatch(PushButton.QUIT_TO_MENU, null);
		}

		/// <summary>
		/// Changes the drawn window; the pad restart below keeps the press that opened this popup
		/// from counting as a press inside it.
		/// </summary>
		public void SetType(PopUpType type)
		{
			this.type = type;
			// A pad press that brought this popup up is not a press in it.
			this.padC.Start();
			
			// The help window draws tutorialImage4, so it is reloaded here to match the connected
			// pad's name.
			if(type == PopUpType.HELP)
			{
			
				// The image is chosen by whether a pad whose name matches this string is
				// connected; any other pad gets the second image.
				if(this.padC.isNameConnected("NVIDIA")){
					this.tutorialImage4 = (Texture2D)Resources.Load("UI/Tutorial/tutorialNVIDIAShield",typeof(Texture2D));
				}else{
					this.tutorialImage4 = (Texture2D)Resources.Load("UI/Tutorial/tutorialGoogleController",typeof(Texture2D));
				}
			}
		}

		/// <summary>
		/// Keys without a case leave the previous images in place; the "shield" key loads only
		/// tutorialImage1, which TutorialCollectable always draws for shield.
		/// </summary>
		public void LoadTutorialImages(string whatFor)
		{
			switch(whatFor)
			{	
				
				// Level 0-0 uses four images: the first page shows 1 and 3, the second page
				// replaces 1 to 3, and the pad page shows 4.
				case "0-0":
					
					this.tutorialImage1 = (Texture2D)Resources.Load("UI/Tutorial/1_1",typeof(Texture2D));
					this.tutorialImage2 = (Texture2D)Resources.Load("UI/Tutorial/1_2a",typeof(Texture2D));
					this.tutorialImage3 = (Texture2D)Resources.Load("UI/Tutorial/1_2b",typeof(Texture2D));
					
					if(this.padC.isNameConnected("NVIDIA")){
						this.tutorialImage4 = (Texture2D)Resources.Load("UI/Tutorial/tutorialNVIDIAShield",typeof(Texture2D));
					}else{
						this.tutorialImage4 = (Texture2D)Resources.Load("UI/Tutorial/tutorialGoogleController",typeof(Texture2D));
					}
					
					
				break;
				
				// Loads three images, which only a three-image drawer such as TutorialLevelTwo
				// would use in full.
				case "0-1":
					this.tutorialImage1 = (Texture2D)Resources.Load("UI/Tutorial/tnta",typeof(Texture2D));
					this.tutorialImage2 = (Texture2D)Resources.Load("UI/Tutorial/tntb",typeof(Texture2D));
					this.tutorialImage3 = (Texture2D)Resources.Load("UI/Tutorial/shield",typeof(Texture2D));
				break;
				
				
				case "tnt":
					this.tutorialImage1 = (Texture2D)Resources.Load("UI/Tutorial/tnta",typeof(Texture2D));
					this.tutorialImage2 = (Texture2D)Resources.Load("UI/Tutorial/tntb",typeof(Texture2D));
				break;
				
				case "detonator":
					this.tutorialImage1 = (Texture2D)Resources.Load("UI/Tutorial/detonatora",typeof(Texture2D));
					this.tutorialImage2 = (Texture2D)Resources.Load("UI/Tutorial/detonatorb",typeof(Texture2D));
				break;
				
				case "shield":
					this.tutorialImage1 = (Texture2D)Resources.Load("UI/Tutorial/shield",typeof(Texture2D));
				break;
				
				case "0-9":
					this.tutorialImage1 = (Texture2D)Resources.Load("UI/Tutorial/10_1a",typeof(Texture2D));
					this.tutorialImage2 = (Texture2D)Resources.Load("UI/Tutorial/10_1b",typeof(Texture2D));
				break;
			
			}
		}
		
		/// <summary>
		/// Unity calls OnGUI once per GUI event, often several times a frame, so the pad update and
		/// the controller handlers below also run once per event.
		/// </summary>
		void OnGUI()
		{
		
			//Get ingamelanguage from db by LangApi
			this.ingameLanguage = LangApi.getLanguage();
		
			// Titles are fetched again on every call, so a language change shows up immediately.
			this.winTitle = (Texture2D) this.thisLanguageManager.GetTexture ("HeroPanda.youwin");
			this.failTitle = (Texture2D)thisLanguageManager.GetTexture("HeroPanda.youdied");
			this.pauseTitle = (Texture2D)thisLanguageManager.GetTexture("HeroPanda.pause");
			this.exitTitle = (Texture2D)thisLanguageManager.GetTexture("HeroPanda.wanttoquit");
		
			// Everything up to EndGUI is laid out in 1280x800 reference coordinates.
			GUISizer.BeginGUI(this.referenceWidth,this.referenceHeight,true);

			// Each window function sets its own backgrounds and colours on this shared skin, so
			// styles left by one window carry over to the next drawing.
			GUI.skin = this.UIskin;

			//Set Language font
    		GUI.skin.font = this.displayFont;
    		// Fonts are set on the skin before any window draws, and again inside each window
    		// function.
    		GUI.skin.label.font = this.displayFont;
    		GUI.skin.textArea.font = this.displayFont;
    		GUI.skin.textField.font = this.displayFont;
    		GUI.skin.window.font = this.displayFont;
    		GUI.skin.button.font = this.displayFont;


			
			// Music follows musicOn at once, so flipping the pause toggle starts or stops music
			// before anything is saved.
			if (this.musicOn && !this.bgm.isPlaying())
				this.bgm.StartMusic();
			else if (!this.musicOn && this.bgm.isPlaying())
				this.bgm.StopMusic();

			
			//Update controller buttons
			this.padC.Update();


			

			// Window id 0 is shared by every popup type; only one of them is drawn per call.
			switch (this.type)
			{
			// Nothing is drawn, but the quit modal below can still appear.
			case PopUpType.NONE:
      		break;
			case PopUpType.PAUSE:
				//Show pause window
				GUI.Window(0, popupRect, DoPauseWindow, "");
				//Update controller calls if controller is connected
				if((this.padC.PadCount()) > 0){
					// Controller handlers run only while a pad is connected; the window functions
					// still read the option indices to decide focus.
					handleControllerInputPause();
				}
				
      		break;
			case PopUpType.PAUSE_SHOP:
				//Show pause shop window
				GUI.Window(0, popupRect, DoPauseShopWindow, "");
				
            	//Update controller calls if controller is connected
				if((this.padC.PadCount()) > 0){
					// Navigation between the scene selector buttons and the shop buttons happens
					// here.
					handleControllerInputShopPause();
				}
			break;
			// While an ad is showing, nothing is drawn and no input is handled.
			case PopUpType.LEVEL_COMPLETED:
				//Show level completed window
				
				if(!Advertisement.isShowing){
					
					//Check if it's time to show advertisement
					if (GameWorldLevel.showad) {
						//Reset show ad to false. If something went wrong don't show ad again!
						GameWorldLevel.showad = false;
								
						// showad is set by the win window's Next button when the player has no
						// no-ads flag; it is cleared first so an ad is tried only once, and
						// whether or not an ad can play the result is the same QUIT_TO_MENU.
						if (Advertisement.isReady()) {
							ShowOptions options = new ShowOptions();
							options.pause = false;
							// The callback runs for any result (finished, skipped or failed) and
							// always leaves to the menu.
							options.resultCallback = result => {
								Debug.Log("UNITY ADS result: "+result.ToString());
								gameActionSignal.Dispatch (PushButton.QUIT_TO_MENU, null);
			            	};
							// A null placement id shows the default ad placement.
							Advertisement.Show(null,options);
						}
						else{
							gameActionSignal.Dispatch (PushButton.QUIT_TO_MENU, null);
						}
					}else{
						// Normal win screen; the Next button in DoWinWindow is what sets showad.
						GUI.Window(0, this.popupRect, DoWinWindow, "");
						//Update controller calls if controller is connected
						if((this.padC.PadCount()) > 0){
							this.handleControllerInputWin();
						}
					}
				}
				
				
			break;
			case PopUpType.LEVEL_FAILED:
				// DoFailWindow itself quits to menu once the countdown runs out.
				GUI.Window(0, this.popupRect, DoFailWindow, "");
				//Update controller calls if controller is connected
				if((this.padC.PadCount()) > 0){
					this.handleControllerInputFail();
				}
				
			break;
			case PopUpType.SUCCESS:
				//Show success window
				GUI.Window(0, this.popupRect, DoSuccessWindow, "");
      			break;
			case PopUpType.ERROR:
				//Show error window
				GUI.Window(0, this.popupRect, DoErrorWindow, "");
				
      			break;
			case PopUpType.TUTORIAL:
				
				GUI.Window(0, this.popupRect, DoTutorialWindow, "");
				//Update controller calls if controller is connected
				if((this.padC.PadCount()) > 0){
					this.handleControllerInputTutorial();
				}
				
      		break;
			case PopUpType.HELP:
				GUI.Window(0, this.popupRect, DoControllerHelpWindow, "");
      		break;
			// Marks the EveryplayView child of the EveryplayObj-tagged object as displayed on
			// every call; no window is drawn here.
			case PopUpType.EVERYPLAY:

				GameObject everyplayObject = GameObject.FindGameObjectWithTag("EveryplayObj");
				EveryplayView everyplay = everyplayObject.GetComponentInChildren<EveryplayView>();
				everyplay.displayed = true;

      		break;
			default:
      		break;
			
			}
			
			// Modal window id 1 is drawn over window 0, and GUI.ModalWindow returns the window's
			// rect, which is stored back in quitRect.
			if(this.quitWanted)
			{
				// Assigning null to GUI.skin makes Unity use its built-in skin, so the modal is
				// drawn with that skin and only the font and window background changed.
				GUI.skin = null;
				GUI.skin.font = this.displayFont;
    			GUI.skin.label.font = this.displayFont;
    			GUI.skin.textArea.font = this.displayFont;
    			GUI.skin.textField.font = this.displayFont;
    			GUI.skin.window.font = this.displayFont;

				GUI.skin.window.onNormal.background = this.exitBackground;
				// The confirmation sizes its contents from quitRect.width and quitRect.height, so
				// the stored rect also drives its layout.
				this.quitRect = GUI.ModalWindow(1,this.quitRect,doQuitConfirmationWindow,"");
			}
			

			// Switches to the built-in skin again before EndGUI and gives its buttons the
			// empty-plus texture in normal and active states.
			GUI.skin = null;
			GUI.skin.font = this.displayFont;
    		GUI.skin.label.font = this.displayFont;
    		GUI.skin.textArea.font = this.displayFont;
    		GUI.skin.textField.font = this.displayFont;
    		GUI.skin.window.font = this.displayFont;
    		GUI.skin.button.font = this.displayFont;
			
			GUI.skin.button.normal.background = this.buttonEmptyPlus;
			GUI.skin.button.active.background = this.buttonEmptyPlus;
			

			// Closes the reference-resolution scaling opened by BeginGUI.
			GUISizer.EndGUI();
      	}
		
		
		/*
		 * Share window with message and link fields
		 * Not in use
		 */
		void fbShareWindow(int id)
		{
			
			//Set Language font
    		GUI.skin.font = this.displayFont;
    		GUI.skin.label.font = this.displayFont;
    		GUI.skin.textArea.font = this.displayFont;
    		GUI.skin.textField.font = this.displayFont;
    		GUI.skin.window.font = this.displayFont;
    		GUI.skin.button.font = this.displayFont;
			
			GUI.skin.window.normal.background = this.pauseBackground;
			GUI.skin.label.normal.textColor = Color.white;

			// left aligned
			int leftAlignX = (Screen.width - 260) / 2;
			int alignY = (Screen.height - 260) / 2;
			
			GUI.Label(new Rect(leftAlignX, alignY + 120, 100, 30), "Message:", this.formFieldStyle);
			
            fbMsg = GUI.TextField(new Rect(leftAlignX + 110, alignY + 120, 150, 30), fbMsg, 16);
			
			GUI.Label(new Rect(leftAlignX, alignY + 120, 100, 30), "Link:", this.formFieldStyle);
			
			fbUrl = GUI.TextField(new Rect(leftAlignX + 110, alignY + 120, 150, 30), fbUrl, 16);
			
			//Continue button

			GUI.skin.button.normal.background = this.buttonContinue;
			GUI.skin.button.active.background = this.buttonContinuePressed;
			GUI.skin.button.normal.textColor = Color.white;
			GUI.skin.button.fontStyle = FontStyle.Bold;
			
			//Set Language font
    		GUI.skin.button.font = this.displayFont;

			if (GUI.Button(new Rect(0.4f*this.referenceWidth, 0.42f*this.referenceHeight, 0.3f*this.referenceWidth, 0.25f*this.referenceHeight),this.thisLanguageManager.GetTextValue ("HeroPanda.continue")))
			{
			}
		}
		
		/*
		 * Pause window
		 */
		void DoPauseWindow(int id)
		{
			
			//Set Language font
    		GUI.skin.font = this.displayFont;
    		// Pause window: sound and music toggles, Continue, Quit, and a Help button shown only
    		// with a pad; pad focus follows pauseOptionNum.
    		GUI.skin.label.font = this.displayFont;
    		GUI.skin.textArea.font = this.displayFont;
    		GUI.skin.textField.font = this.displayFont;
    		GUI.skin.window.font = this.displayFont;
    		GUI.skin.button.font = this.displayFont;
			
			// Pause window background; the window style is shared, so each window function sets
			// its own background.
			GUI.skin.window.normal.background = this.pauseBackground;
			GUI.skin.label.normal.textColor = Color.white;
			
			//Imitate focus control to dummy. This is so that pause window buttons won't take focus right off
			GUI.SetNextControlName("DUMMY_FOCUS");
			GUI.Label(new Rect(-100,-100,1,1),string.Empty);
			
			// The localized pause title drawn as an image label.
			GUI.Label(new Rect(0.1f*this.referenceWidth,0.05f*this.referenceHeight,0.6f*this.referenceWidth,0.25f*this.referenceHeight), this.pauseTitle);
				
			GUI.Label(new Rect(0.07f*this.referenceWidth,0.28f*this.referenceHeight,200,100),this.thisLanguageManager.GetTextValue ("HeroPanda.sound"));
			
			//Set Toggle textures and focus toggle if selected
			if(this.pauseOptionNum == 0 && (this.padC.PadCount()) > 0){
				// The toggles have no control names, so pad selection on them is shown by
				// switching to the focused textures when pauseOptionNum is 0 (sound) or 1 (music).
				GUI.skin.toggle.normal.background = this.toggleFocusedFalse;
				GUI.skin.toggle.onNormal.background = this.toggleFocusedTrue;
			}
			else{
				GUI.skin.toggle.normal.background = this.toggleFalse;
				GUI.skin.toggle.onNormal.background = this.toggleTrue;
			}
			
			// Only the local flag changes here; it is saved when the window is left.
			this.soundOn = GUI.Toggle(new Rect(0.22f*this.referenceWidth,0.25f*this.referenceHeight, 0.12f*this.referenceWidth, 0.14f*this.referenceHeight),this.soundOn, ""); 
			
			GUI.Label(new Rect(0.37f*this.referenceWidth,0.28f*this.referenceHeight,200,100),this.thisLanguageManager.GetTextValue ("HeroPanda.music"));
			
			//Set Toggle textures and focus toggle if selected
			if(this.pauseOptionNum == 1 && (this.padC.PadCount()) > 0){
				GUI.skin.toggle.normal.background = this.toggleFocusedFalse;
				GUI.skin.toggle.onNormal.background = this.toggleFocusedTrue;
			}
			else{
				GUI.skin.toggle.normal.background = this.toggleFalse;
				GUI.skin.toggle.onNormal.background = this.toggleTrue;
			}
			
			this.musicOn = GUI.Toggle(new Rect(0.52f*this.referenceWidth,0.25f*this.referenceHeight, 0.12f*this.referenceWidth, 0.14f*this.referenceHeight),this.musicOn, ""); 
			
			// Continue textures set on the shared button style; the Quit button below overwrites
			// them before it draws.
			GUI.skin.button.normal.background = this.buttonContinue;
			GUI.skin.button.active.background = this.buttonContinuePressed;
			GUI.skin.button.focused.background = this.buttonContinueFocused;
			GUI.skin.button.normal.textColor = Color.white;
			GUI.skin.button.fontStyle = FontStyle.Bold;
			
			//Set Language font
    		GUI.skin.button.font = this.displayFont;
			
			//Set controller focusable
			GUI.SetNextControlName(ButtonNames.CONTINUE.ToString());
			// Continue saves both flags, copies them into commonConfig and unpauses;
			// handleControllerInputPause does the same for B and for A on index 3.
			if (GUI.Button(new Rect(0.4f*this.referenceWidth, 0.42f*this.referenceHeight, 0.3f*this.referenceWidth, 0.25f*this.referenceHeight),this.thisLanguageManager.GetTextValue ("HeroPanda.continue")))
			{
				
				SqliteDatabase sql = new SqliteDatabase("config.db");
				
				// Booleans are written as '1' or '0'; the UPDATE has no WHERE clause, so it
				// applies to every row of settings.
				string sqlQuery = "UPDATE 'settings' SET musicOn='"+ (this.musicOn?1:0)+"', soundsOn='"+(this.soundOn?1:0)+"'";
				
				// The returned table is not read; the call runs only for its effect.
				DataTable dataTable = sql.ExecuteQuery(sqlQuery);
				
				this.commonConfig.soundsOn = this.soundOn;
				this.commonConfig.musicOn = this.musicOn;
				
				this.gameActionSignal.Dispatch(PushButton.UNPAUSE_GAME,null);
			}
			
			GUI.skin.button.normal.background = this.buttonQuit;
			GUI.skin.button.active.background = this.buttonQuitPressed;
			GUI.skin.button.focused.background = this.buttonQuitFocused;
			GUI.skin.button.fontStyle = FontStyle.Bold;
			GUI.skin.button.normal.textColor = Color.white;
			//Set controller focusable
			GUI.SetNextControlName(ButtonNames.EXIT.ToString());
			// Quit only raises quitWanted; OnGUI then draws the confirmation modal, which decides
			// whether to leave.
			if (GUI.Button(new Rect(0.1f*this.referenceWidth, 0.47f*this.referenceHeight, 0.25f*this.referenceWidth, 0.15f*this.referenceHeight),this.thisLanguageManager.GetTextValue ("HeroPanda.quit")))
			{
				this.quitWanted = true;
			}

			// The Help button appears only with a pad, since it shows controller help.
			if(this.padC.PadCount() > 0){
				//Help button
				GUI.skin.button.normal.background = this.buttonHelp;
				GUI.skin.button.active.background = this.buttonHelpPressed;
				GUI.skin.button.focused.background = this.buttonHelpFocused;
				//Help button focus control
				GUI.SetNextControlName(ButtonNames.HELP.ToString());
				// Square button 0.18*800 = 144 px on a side, at the top right of the window.
				if(GUI.Button(new Rect(0.69f*this.referenceWidth, 0.0f*this.referenceHeight, 0.18f*this.referenceHeight, 0.18f*this.referenceHeight),"")){
					this.changeUIStateSignal.Dispatch(UIState.HELP);
				}
			}
			
			
			// While the modal is up, its own window sets focus; otherwise focus follows
			// pauseOptionNum, and indices 0 and 1 fall to the dummy because the toggles cannot
			// take named focus.
			if(!this.quitWanted){
				
				//Focus on the selected button
				if(this.padC.PadCount() > 0 && this.pauseOptionNum == 2){
					GUI.FocusControl(ButtonNames.EXIT.ToString());
				}
				else if(this.padC.PadCount()	> 0 && this.pauseOptionNum == 3){
					GUI.FocusControl(ButtonNames.CONTINUE.ToString());
				}
				else if(this.padC.PadCount()	> 0 && this.pauseOptionNum == 4){
					GUI.FocusControl(ButtonNames.HELP.ToString());
				}
				else{
					GUI.FocusControl("DUMMY_FOCUS");
				}
			}
			
			
			// Leaves the label colour yellow for whatever draws next.
			GUI.skin.label.normal.textColor = Color.yellow;
		}
		
		
		/// <summary>
		/// Shop window drawn during pause: one purchase button per action item the player does not
		/// own, each with price and title labels, with pad focus taken from shopOptionNum.
		/// </summary>
		void DoPauseShopWindow(int id)
		{
			
			//Remove focus and shift focus away if shoot buttons are not visible
			if(this.butDet == null){
				
				// Both objects must exist and be active under these names, because GameObject.Find
				// does not return inactive objects.
				this.butDet = GameObject.Find("DetonatorSelector").GetComponent("TouchButtonView") as TouchButtonView;
				this.butShld = GameObject.Find("ShieldSelector").GetComponent("TouchButtonView") as TouchButtonView;
				
				
				// On the first draw, the selection moves past disabled selectors: with both
				// disabled, index 0 becomes 2, so pad focus starts on the first shop button.
				if(!this.butDet.enabled){
				
					this.shopOptionNum += 1;
					
					if(!this.butShld.enabled){
						
						this.shopOptionNum += 1;
					}
				}
			}
			
		
			//Set Language font
    		GUI.skin.font = this.displayFont;
    		GUI.skin.label.font = this.displayFont;
    		GUI.skin.textArea.font = this.displayFont;
    		GUI.skin.textField.font = this.displayFont;
    		GUI.skin.window.font = this.displayFont;
    		GUI.skin.button.font = this.displayFont;

			// No window background, so the shop buttons sit directly over the paused game.
			GUI.skin.window.normal.background = null;
			GUI.skin.label.normal.textColor = Color.white;
			GUI.skin.button.normal.textColor = Color.black;
			
			
			// A shop button is drawn only while the player holds none of that item, so owned items
			// cannot be bought again from here.
			if(this.collectablesModel.detonatorCollectablesCount == 0){
				
				GUI.skin.button.normal.background = this.shopDetonator;
				GUI.skin.button.active.background = this.shopDetonator;
				GUI.skin.button.focused.background = this.shopDetonatorFocused;
				
				//Focus controls
				GUI.SetNextControlName(ButtonNames.SHOP1.ToString());
				if (GUI.Button(new Rect(0f*this.referenceWidth, 0.13f*this.referenceHeight, 0.4f*this.referenceWidth, 0.25f*this.referenceHeight),""))
				{
					purchaseProduct(SKU_DETONATOR);
				}
				
				// The price is drawn 10 points smaller and the size is restored straight away,
				// since the label style is shared with the title and other windows.
				GUI.skin.label.fontSize -= 10;
				GUI.Label(new Rect(0.2f*this.referenceWidth, 0.18f*this.referenceHeight, 0.3f*this.referenceWidth, 0.07f*this.referenceHeight),this.price_detonator);
				GUI.skin.label.fontSize += 10;
				GUI.Label(new Rect(0.1f*this.referenceWidth, 0.2f*this.referenceHeight, 0.25f*this.referenceWidth, 0.12f*this.referenceHeight),this.title_detonator);
			}
			else{
				//Move selection to next
				if(this.shopOptionNum == 2){
					// Skips a hidden detonator button; with detonator and shield both owned, index
					// 2 becomes 3 here and then 4 in the shield branch, all in the same call.
					this.shopOptionNum += 1;
				}
			}
			
			// Same pattern as the detonator block, one row lower (0.33 of the height instead of
			// 0.13).
			if(this.collectablesModel.shieldCollectablesCount == 0){
				
				GUI.skin.button.normal.background = this.shopShield;
				GUI.skin.button.active.background = this.shopShield;
				GUI.skin.button.focused.background = this.shopShieldFocused;
				
				GUI.SetNextControlName(ButtonNames.SHOP2.ToString());
				if (GUI.Button(new Rect(0f*this.referenceWidth, 0.33f*this.referenceHeight, 0.4f*this.referenceWidth, 0.25f*this.referenceHeight),""))
				{
					purchaseProduct(SKU_SHIELD);
				}
				
				GUI.skin.label.fontSize -= 10;
				GUI.Label(new Rect(0.2f*this.referenceWidth, 0.38f*this.referenceHeight, 0.3f*this.referenceWidth, 0.07f*this.referenceHeight),this.price_shield);
				GUI.skin.label.fontSize += 10;
				GUI.Label(new Rect(0.1f*this.referenceWidth, 0.4f*this.referenceHeight, 0.25f*this.referenceWidth, 0.12f*this.referenceHeight),this.title_shield);
			}
			else{
				//Move selection to next
				if(this.shopOptionNum == 3){
					// Skips a hidden shield button onto the TNT slot.
					this.shopOptionNum += 1;
				}
			}
			
			// TNT block, one further row lower at 0.53 of the height.
			if(this.collectablesModel.tntCollectablesCount == 0){
				
				GUI.skin.button.normal.background = this.shopTNT;
				GUI.skin.button.active.background = this.shopTNT;
				GUI.skin.button.focused.background = this.shopTNTFocused;
				
				GUI.SetNextControlName(ButtonNames.SHOP3.ToString());
				if (GUI.Button(new Rect(0f*this.referenceWidth, 0.53f*this.referenceHeight, 0.4f*this.referenceWidth, 0.25f*this.referenceHeight),""))
				{
					purchaseProduct(SKU_TNT);
				}
				
				GUI.skin.label.fontSize -= 10;
				GUI.Label(new Rect(0.2f*this.referenceWidth, 0.58f*this.referenceHeight, 0.3f*this.referenceWidth, 0.07f*this.referenceHeight),this.price_tnt);
				GUI.skin.label.fontSize += 10;
				GUI.Label(new Rect(0.1f*this.referenceWidth, 0.6f*this.referenceHeight, 0.25f*this.referenceWidth, 0.12f*this.referenceHeight),this.title_tnt);
			}
			else{
				// With the TNT button hidden and selected, the selection falls back to the shield
				// selector if a shield is owned, else to the detonator selector if a detonator is
				// owned, else to 2; only the selector choices are announced through
				// focusButtonSignal.
				if(this.shopOptionNum == 4){
					//Move selection to next
					if(this.collectablesModel.shieldCollectablesCount > 0){
						this.shopOptionNum = 1;
						this.focusButtonSignal.Dispatch(this.shopOptionNum);
					}
					else if(this.collectablesModel.detonatorCollectablesCount > 0){
						this.shopOptionNum = 0;
						this.focusButtonSignal.Dispatch(this.shopOptionNum);
					}
					else{
						this.shopOptionNum = 2;
					}
					
				}
			}
			
			// A zero-size dummy button gives FocusControl a target when no visible button should
			// look selected.
			GUI.SetNextControlName("DUMMY_FOCUS");
			GUI.Button(new Rect(0,0,0,0),"");
			
			// Indices 0 and 1 belong to the selectors outside this window, so no focus is set here
			// for them.
			if(this.padC.PadCount() > 0){
				
				if(this.shopOptionNum == 2){
					
					GUI.FocusControl(ButtonNames.SHOP1.ToString());
				}
				else if(this.shopOptionNum == 3){
					
					GUI.FocusControl(ButtonNames.SHOP2.ToString());
				}
				else if(this.shopOptionNum == 4){
					
					GUI.FocusControl(ButtonNames.SHOP3.ToString());
				}
			}
			else{
				// Without a pad, the dummy takes focus so no shop button shows its focused
				// texture.
				GUI.FocusControl("DUMMY_FOCUS");
			}
			
			GUI.skin.label.normal.textColor = Color.yellow;
		}

		
		/// <summary>
		/// Win screen with the time, enemy, collectible and score figures from Score; the Next
		/// button saves settings, checks the no-ads flag and either schedules an ad or leaves to
		/// the menu.
		/// </summary>
		void DoWinWindow(int id)
		{
			
			//Set Language font
    		GUI.skin.font = this.displayFont;
    		GUI.skin.label.font = this.displayFont;
    		GUI.skin.textArea.font = this.displayFont;
    		GUI.skin.textField.font = this.displayFont;
    		GUI.skin.window.font = this.displayFont;
    		GUI.skin.button.font = this.displayFont;
			
			// The yellow label colour applies to the score texts drawn below.
			GUI.skin.label.normal.textColor = Color.yellow;
			
			GUI.skin.window.normal.background = this.winBackground;
			// Localized win title image, refreshed in OnGUI.
			GUI.Label(new Rect(0.25f*this.referenceWidth,0f*this.referenceHeight,0.6f*this.referenceWidth,0.25f*this.referenceHeight), this.winTitle);
			
			// Each stat row is an icon at x 0.27 with its text at x 0.33, with rows 0.12 of the
			// height apart.
			GUI.Label(new Rect(0.27f*this.referenceWidth,0.38f*this.referenceHeight,0.1f*this.referenceWidth,0.1f*this.referenceHeight), this.time);
			GUI.Label(new Rect(0.33f*this.referenceWidth,0.38f*this.referenceHeight,0.12f*this.referenceWidth,0.1f*this.referenceHeight), Score.timeString);
			
			GUI.Label(new Rect(0.27f*this.referenceWidth,0.5f*this.referenceHeight,0.1f*this.referenceWidth,0.1f*this.referenceHeight), this.enemies);
			GUI.Label(new Rect(0.33f*this.referenceWidth,0.5f*this.referenceHeight,0.1f*this.referenceWidth,0.1f*this.referenceHeight), Score.enemyString);
			
			GUI.Label(new Rect(0.27f*this.referenceWidth,0.62f*this.referenceHeight,0.1f*this.referenceWidth,0.1f*this.referenceHeight), this.collectibles);
			GUI.Label(new Rect(0.33f*this.referenceWidth,0.62f*this.referenceHeight,0.1f*this.referenceWidth,0.1f*this.referenceHeight), Score.collectibleString);
			
			// The score row is drawn 30 points larger and the size is restored afterwards, since
			// the label style is shared.
			GUI.skin.label.fontSize += 30;
			GUI.Label(new Rect(0.42f*this.referenceWidth,0.4f*this.referenceHeight,0.15f*this.referenceWidth,0.15f*this.referenceHeight), this.trophy);
			GUI.Label(new Rect(0.50f*this.referenceWidth,0.4f*this.referenceHeight,0.15f*this.referenceWidth,0.15f*this.referenceHeight), Score.score.ToString());
			GUI.skin.label.fontSize -= 30;
			
			GUI.skin.button.normal.background = this.buttonNext;
			GUI.skin.button.active.background = this.buttonNextPressed;
			
			
			// Square Next button 0.3*800 = 240 px on a side.
			if (GUI.Button(new Rect(0.61f*this.referenceWidth, 0.5f*this.referenceHeight, 0.3f*this.referenceHeight, 0.3f*this.referenceHeight),""))
			{
				
				
				SqliteDatabase sql = new SqliteDatabase("config.db");
				
				// Same settings save as the pause Continue button.
				string sqlQuery = "UPDATE 'settings' SET musicOn='"+ (this.musicOn?1:0)+"', soundsOn='"+(this.soundOn?1:0)+"'";
				
				DataTable dataTable = sql.ExecuteQuery(sqlQuery);
				
				AnoCrypt crypt = new AnoCrypt();
				// The player row is keyed by the encrypted device identifier, so the lookup only
				// matches rows written with the same encryption.
				string encryptedGuid = crypt.Encrypt(SystemInfo.deviceUniqueIdentifier);
				
				sqlQuery = "SELECT noads FROM `player` WHERE guid = \""+EscapeSql(encryptedGuid)+"\" LIMIT 1 ";
				
				dataTable = sql.ExecuteQuery(sqlQuery);
			
				// Stays 0 when no row matches or the decrypted text is not an integer, so the ad
				// path is then taken.
				int noads = 0;
				
				
				if(dataTable.Rows.Count > 0){
					foreach(DataRow row in dataTable.Rows){
						
						// When rows match, the loop keeps the value from the last one.
						int.TryParse(crypt.Decrypt((string)row["noads"]), out noads);
					}
				}
				
				// true is passed here on the win path; the fail and quit paths pass false.
				GamesServicesManager.Instance.FlushAchievements(true);
				
				// showad makes the next OnGUI call for LEVEL_COMPLETED play an ad and then quit; a
				// non-zero noads quits straight away.
				if (noads == 0) {
					GameWorldLevel.showad = true;
				}
				else{
					gameActionSignal.Dispatch (PushButton.QUIT_TO_MENU, null);
				}
				
				
				this.commonConfig.soundsOn = this.soundOn;
				this.commonConfig.musicOn = this.musicOn;
				// Swaps the music clip before leaving the level; the clip is only assigned here,
				// not played.
				this.bgm.audioBGM.clip = Resources.Load ("sounds/030682313-longsheng-china-2")as AudioClip;
			}
		}
		
		/// <summary>
		/// Fail screen: a revive offer that runs for ableToReviveDuration seconds, after which the
		/// player is sent to the menu with achievements flushed.
		/// </summary>
		void DoFailWindow(int id)
		{
			//Continue player can maximum X seconds after fail, after this go back to menu
			if (Time.time - this.startTime > this.ableToReviveDuration)
			{
				// Example: startTime 10 and Time.time 18.5 give 8.5 > 8, so the window quits;
				// Time.time stops while Time.timeScale is 0, so the rescue purchase, which zeroes
				// it, also holds the countdown.
				GamesServicesManager.Instance.FlushAchievements(false);
				gameActionSignal.Dispatch (PushButton.QUIT_TO_MENU, null);
			}
			else
			{
				//Set Language font
				GUI.skin.font = this.displayFont;
    			GUI.skin.label.font = this.displayFont;
    			GUI.skin.textArea.font = this.displayFont;
    			GUI.skin.textField.font = this.displayFont;
    			GUI.skin.window.font = this.displayFont;
    			GUI.skin.button.font = this.displayFont;
				
				// Fail background and title drawn for the whole countdown.
				GUI.skin.window.normal.background = this.failBackground;
				
				GUI.Label(new Rect(0.21f*this.referenceWidth,0.05f*this.referenceHeight,0.65f*this.referenceWidth,0.45f*this.referenceHeight), this.failTitle);
				
				
				GUI.skin.button.normal.textColor = Color.white;
				// Word wrap lets the two-line button labels fit the button.
				GUI.skin.button.wordWrap = true;
				
				// These button settings stay on the shared style after the window, including
				// fontSize 32.
				GUI.skin.button.fontSize = 32;
				GUI.skin.button.fontStyle = FontStyle.Bold;
				GUI.skin.button.normal.background = this.buttonContinue;
				GUI.skin.button.active.background = this.buttonContinuePressed;
				GUI.skin.button.focused.background = this.buttonContinueFocused;
				
				// The name applies to whichever button is drawn next, the ad button or the buy
				// button, so RESCUE focus works in both cases.
				GUI.SetNextControlName(ButtonNames.RESCUE.ToString());
				// The rewarded-ad option is offered only when the ad zone is ready and no pad is
				// connected; otherwise the paid rescue button is drawn at the same rect.
				if(Advertisement.isReady("rewardedVideoZone") && this.padC.PadCount() == 0)
				{
					if(GUI.Button(new Rect(0.49f*this.referenceWidth, 0.48f*this.referenceHeight, 0.38f*this.referenceHeight, 0.18f*this.referenceHeight), "Watch video to \n resurrect!"))
					{
						// The game keeps running while the ad plays, since pause is false.
						Advertisement.Show("rewardedVideoZone", new ShowOptions{
					        pause = false,
					        resultCallback = result => {
					            // Only a fully watched video revives; a skipped or failed ad
					            // counts as declining and goes to the menu.
					            if(result == ShowResult.Finished) {
					                this.gameActionSignal.Dispatch (PushButton.UNPAUSE_GAME, null);
									this.reviveSignal.Dispatch();
					            }
					            else
					            {
									GamesServicesManager.Instance.FlushAchievements(false);
					                this.gameActionSignal.Dispatch (PushButton.QUIT_TO_MENU, null);
					            }
					        }
					    });
						
					}
				}
				else{
					
					// Label is the localized buy text plus the store price on a second line; the
					// price is empty until the inventory query succeeds.
					if(GUI.Button(new Rect(0.49f*this.referenceWidth, 0.48f*this.referenceHeight, 0.38f*this.referenceHeight, 0.18f*this.referenceHeight),this.thisLanguageManager.GetTextValue ("HeroPanda.buyrescue")+"\n"+this.price_rescue)){
						//Pause the game until the payment is proccessed
						Time.timeScale = 0;
						
						// Off device, purchaseProduct fires a simulated success at once, which
						// unpauses and revives.
						purchaseProduct(SKU_RESCUE);
						
					}
				}
				
				
				//Timer
				float progress = (Time.time-this.startTime) / this.ableToReviveDuration ; 
				// The timer bar grows over the rescue button: after 2 of 8 seconds progress is
				// 0.25, giving a width of 0.38*800*0.25 = 76 of 304 px.
				var timerRect = new Rect(0.49f*this.referenceWidth, 0.48f*this.referenceHeight, 0.38f*this.referenceHeight*progress, 0.18f*this.referenceHeight);
				 
				// The texture coordinates use the same fraction, so the image is cropped to the
				// bar rather than squeezed into it.
				GUI.DrawTextureWithTexCoords(timerRect, this.timerImage, new Rect(0.0f, 0.0f, progress, 1.0f));
				
				
				//Close button
				GUI.skin.button.normal.background = this.buttonQuit;
				// Close button textures set on the shared style.
				GUI.skin.button.active.background = this.buttonQuitPressed;
				GUI.skin.button.focused.background = this.buttonQuitFocused;
				
				GUI.SetNextControlName(ButtonNames.NORESCUE.ToString());
				// Declining saves settings, flushes achievements without the win flag, swaps the
				// music clip and leaves.
				if(GUI.Button(new Rect(0.29f*this.referenceWidth, 0.55f*this.referenceHeight, 0.3f*this.referenceHeight, 0.11f*this.referenceHeight),this.thisLanguageManager.GetTextValue ("HeroPanda.nothanks"))){
					
					SqliteDatabase sql = new SqliteDatabase("config.db");
					
					string sqlQuery = "UPDATE 'settings' SET musicOn='"+ (this.musicOn?1:0)+"', soundsOn='"+(this.soundOn?1:0)+"'";
					
					DataTable dataTable = sql.ExecuteQuery(sqlQuery);
					
					this.commonConfig.soundsOn = this.soundOn;
					this.commonConfig.musicOn = this.musicOn;
					
					GamesServicesManager.Instance.FlushAchievements(false);
					this.bgm.audioBGM.clip = Resources.Load ("sounds/030682313-longsheng-china-2")as AudioClip;

					this.gameActionSignal.Dispatch (PushButton.QUIT_TO_MENU, null);
				}
				
				// Dummy focus target for when neither button should look selected.
				GUI.SetNextControlName("DUMMY_FOCUS");
				GUI.Button(new Rect(0,0,0,0),"");
				// With a pad, focus follows failOptionNum; without one, the dummy keeps both
				// buttons unfocused.
				if(this.padC.PadCount() > 0 && this.failOptionNum == 0){
					
			
					GUI.FocusControl(ButtonNames.NORESCUE.ToString());
					
					
				}
				else if(this.padC.PadCount()	> 0 && this.failOptionNum == 1){
					
					GUI.FocusControl(ButtonNames.RESCUE.ToString());
				
				}
				else{
					GUI.FocusControl("DUMMY_FOCUS");
				}
				
				
			}
		}
		
		/// <summary>
		/// Success window: background, title and a Continue button whose click has no effect.
		/// </summary>
		void DoSuccessWindow(int id)
		{
			
			//Set Language font
    		GUI.skin.font = this.displayFont;
    		GUI.skin.label.font = this.displayFont;
    		GUI.skin.textArea.font = this.displayFont;
    		GUI.skin.textField.font = this.displayFont;
    		GUI.skin.window.font = this.displayFont;
    		GUI.skin.button.font = this.displayFont;
			
			GUI.skin.window.normal.background = this.successBackground;
			GUI.Label(new Rect(0.25f*this.referenceWidth,0.05f*this.referenceHeight,0.6f*this.referenceWidth,0.38f*this.referenceHeight), this.successTitle);
			
			
			GUI.skin.button.normal.background = this.buttonContinue;
			GUI.skin.button.active.background = this.buttonContinuePressed;
			GUI.skin.button.normal.textColor = Color.white;
			GUI.skin.button.fontStyle = FontStyle.Bold;
			
			
			if (GUI.Button(new Rect(0.32f*this.referenceWidth, 0.38f*this.referenceHeight, 0.5f*this.referenceHeight,0.28f*this.referenceHeight),""))
			{
			}
		}
		
		/// <summary>
		/// Error window: background, title and a labelled Continue button whose click has no
		/// effect.
		/// </summary>
		void DoErrorWindow(int id)
		{
			
			//Set Language font
    		GUI.skin.font = this.displayFont;
    		GUI.skin.label.font = this.displayFont;
    		GUI.skin.textArea.font = this.displayFont;
    		GUI.skin.textField.font = this.displayFont;
    		GUI.skin.window.font = this.displayFont;
    		GUI.skin.button.font = this.displayFont;
			
			GUI.skin.window.normal.background = this.errorBackground;
			
			GUI.Label(new Rect(0.25f*this.referenceWidth,0.0f*this.referenceHeight,0.5f*this.referenceWidth,0.4f*this.referenceHeight), this.errorTitle);
			
			GUI.skin.button.normal.background = this.buttonContinue;
			GUI.skin.button.active.background = this.buttonContinuePressed;
			GUI.skin.button.normal.textColor = Color.white;
			GUI.skin.button.fontStyle = FontStyle.Bold;
			
			//Set Language font
    		GUI.skin.button.font = this.displayFont;
			
			if (GUI.Button(new Rect(0.32f*this.referenceWidth, 0.38f*this.referenceHeight, 0.5f*this.referenceHeight,0.28f*this.referenceHeight),this.thisLanguageManager.GetTextValue ("HeroPanda.continue")))
			{
			}
		}
		
		/// <summary>
		/// Quit confirmation drawn in the modal window: Yes restores the saved sound settings and
		/// music and leaves, No clears quitWanted.
		/// </summary>
		void doQuitConfirmationWindow(int windowID)
		{
			
			//Set Language font
    		GUI.skin.font = this.displayFont;
    		GUI.skin.label.font = this.displayFont;
    		GUI.skin.textArea.font = this.displayFont;
    		GUI.skin.textField.font = this.displayFont;
    		GUI.skin.window.font = this.displayFont;
    		GUI.skin.button.font = this.displayFont;
			
			// The window background set in OnGUI is set again here on the built-in skin.
			GUI.skin.window.normal.background = this.exitBackground;
			//Imitate focus control to dummy. This is so that pause window buttons won't take focus right off
			GUI.SetNextControlName("DUMMY_FOCUS");
			GUI.Label(new Rect(-100,-100,1,1),"");
			
			// The title width is 0.7 of quitRect's width, and its height is also taken from the
			// width (0.35 of it) to keep the image's proportions.
			GUI.DrawTexture(new Rect(this.quitRect.width*0.3f,0f*this.referenceHeight,this.quitRect.width*0.7f,this.quitRect.width*0.35f), this.exitTitle);
			
			
			GUI.skin.button.normal.background = this.buttonQuit;
			GUI.skin.button.active.background = this.buttonQuitPressed;
			GUI.skin.button.focused.background = this.buttonQuitFocused;
			GUI.skin.button.fontStyle = FontStyle.Bold;
			// Both buttons use size 36, and it stays on the skin after this call.
			GUI.skin.button.fontSize = 36;
			GUI.skin.button.normal.textColor = Color.white;
			
			GUI.SetNextControlName(ButtonNames.REALLY_EXIT.ToString());
			// With quitRect 1024x640 the Yes button sits at 102.4,396.8 with size 358.4x153.6
			// inside the modal.
			if (GUI.Button(new Rect(this.quitRect.width*0.1f, this.quitRect.height*0.62f, this.quitRect.width*0.35f,this.quitRect.width*0.15f),this.thisLanguageManager.GetTextValue ("HeroPanda.yes")))
			{
				SqliteDatabase sql = new SqliteDatabase("config.db");
				
				// Settings are reloaded from the database instead of using the toggles, so changes
				// not yet saved in the pause window are dropped on quit.
				string sqlQuery = "SELECT * FROM `settings`";
				DataTable dataTable = sql.ExecuteQuery(sqlQuery);
				int musicOn = 0;
				int soundsOn = 0;
				
				// The loop keeps the last row; with an empty table both values stay 0, turning
				// sound off and leaving music stopped.
				if (dataTable.Rows.Count != 0){
					foreach(DataRow row in dataTable.Rows){
						Int32.TryParse(row["musicOn"].ToString(),out musicOn);
						Int32.TryParse(row["soundsOn"].ToString(),out soundsOn);
					}
				}
				
				if (soundsOn == 1)
					this.commonConfig.soundsOn = true;
				else
					this.commonConfig.soundsOn = false;
				// bgm is looked up again before its clip is replaced.
				GameObject bgmObject = GameObject.FindGameObjectWithTag("BGM");
				this.bgm = bgmObject.GetComponent<bgm>();
				
				//Set manually so that level sound won't hang on the loop on previous level
				this.bgm.audioBGM.clip = Resources.Load ("sounds/030682313-longsheng-china-2")as AudioClip;
				
				// Looping at half volume; playback starts only if the saved music flag is 1.
				this.bgm.audioBGM.loop = true;
				this.bgm.audioBGM.volume = 0.5f;
				
				if (musicOn == 1)
					this.bgm.audioBGM.Play ();
				
				// Leaves after the music is set up, so the next scene inherits the playing clip.
				this.gameActionSignal.Dispatch (PushButton.QUIT_TO_MENU, null);
				
			}
			GUI.skin.button.normal.background = this.buttonContinue;
			GUI.skin.button.active.background = this.buttonContinuePressed;
			GUI.skin.button.focused.background = this.buttonContinueFocused;
			GUI.skin.button.fontStyle = FontStyle.Bold;
			GUI.skin.button.fontSize = 36;
			GUI.skin.button.normal.textColor = Color.white;
			GUI.SetNextControlName(ButtonNames.REALLY_CONTINUE.ToString());	
			// No closes only the modal; the pause window underneath stays as it was.
			if (GUI.Button(new Rect(this.quitRect.width*0.5f, this.quitRect.height*0.6f, this.quitRect.width*0.3f,this.quitRect.width*0.15f),this.thisLanguageManager.GetTextValue ("HeroPanda.no")))
			{
				this.quitWanted = false;
			}
			
			// With a pad, focus follows reallyQuitOptionNum; without one, it goes to the dummy.
			if(this.padC.PadCount() > 0 && this.reallyQuitOptionNum == 0){
				
				GUI.FocusControl(ButtonNames.REALLY_EXIT.ToString());
			}
			else if(this.padC.PadCount() > 0 && this.reallyQuitOptionNum == 1){
				
				GUI.FocusControl(ButtonNames.REALLY_CONTINUE.ToString());
			}
			else{
				GUI.FocusControl("DUMMY_FOCUS");
			}
		}
		
		/// <summary>
		/// A collectable tutorial takes precedence; otherwise only levels 0-0 and 0-9 have tutorial
		/// pages, and any other level draws only the empty background.
		/// </summary>
		void DoTutorialWindow(int id)
		{
			
			//Set Language font
    		GUI.skin.font = this.displayFont;
    		GUI.skin.label.font = this.displayFont;
    		GUI.skin.textArea.font = this.displayFont;
    		GUI.skin.textField.font = this.displayFont;
    		GUI.skin.window.font = this.displayFont;
    		GUI.skin.button.font = this.displayFont;
			
			GUI.skin.window.normal.background = null;
			
			if(this.collectableTutorial != string.Empty)
			{
				this.TutorialCollectable(this.collectableTutorial);
			}
			else{
				
				switch (GameWorldLevel.currentWorldLevel)
				{
					case "0-0":
						TutorialLevelOne();
					break;
					case "0-9":
						TutorialLevelTen();
					break;
				}
			}
		}
		
		/// <summary>
		/// Controller help: full-window pad image with a Continue button; clicking Continue or
		/// pressing A or B sends PAUSE_GAME rather than UNPAUSE_GAME.
		/// </summary>
		void DoControllerHelpWindow(int id)
		{
			//Set Language font
    		GUI.skin.font = this.displayFont;
    		GUI.skin.label.font = this.displayFont;
    		GUI.skin.textArea.font = this.displayFont;
    		GUI.skin.textField.font = this.displayFont;
    		GUI.skin.window.font = this.displayFont;
    		GUI.skin.button.font = this.displayFont;
			
			GUI.skin.window.normal.background = null;
			
			// tutorialImage4 is the pad-specific image loaded by SetType or LoadTutorialImages.
			GUI.DrawTexture(new Rect(0.06f*this.referenceWidth,0.05f*this.referenceHeight,0.7f*this.referenceWidth,0.8f*this.referenceHeight), this.tutorialImage4);
			
			
			
			GUI.skin.button.normal.background = this.buttonContinue;
			GUI.skin.button.active.background = this.buttonContinuePressed;
			GUI.skin.button.normal.textColor = Color.white;
			GUI.skin.button.fontStyle = FontStyle.Bold;
			
			//Set Language font
    		GUI.skin.button.font = this.displayFont;
			
			//Continue button for tutorial
			if (GUI.Button(this.tutorialContRect,this.thisLanguageManager.GetTextValue ("HeroPanda.continue")))
			{
				// Button click and pad press trigger the same PAUSE_GAME dispatch.
				this.gameActionSignal.Dispatch(PushButton.PAUSE_GAME,null);
			}
			else if(this.padC.isPressed(ControllerButtons.BUTA) || this.padC.isPressed(ControllerButtons.BUTB)){
				this.gameActionSignal.Dispatch(PushButton.PAUSE_GAME,null);
			}
		}
		
		/// <summary>
		/// One-page tutorial for a collectable, flipping between two images each second; Continue
		/// clears the key and unpauses.
		/// </summary>
		void TutorialCollectable(string collectable){
			
			//Set Language font
    		GUI.skin.font = this.displayFont;
    		GUI.skin.label.font = this.displayFont;
    		GUI.skin.textArea.font = this.displayFont;
    		GUI.skin.textField.font = this.displayFont;
    		GUI.skin.window.font = this.displayFont;
    		GUI.skin.button.font = this.displayFont;
			
			// Real time is used because the game may be paused; at 5.3 s, 5.3 % 2 = 1.3, so image
			// 2 is drawn, while shield always draws image 1 since it has only one image.
			if(Time.realtimeSinceStartup%2 < 1.0f || collectable == SKU_SHIELD)
			{
				GUI.DrawTexture(new Rect(0.15f*this.referenceWidth,0f*this.referenceHeight,0.6f*this.referenceWidth,0.7f*this.referenceHeight), this.tutorialImage1);
			}
			else{
				GUI.DrawTexture(new Rect(0.15f*this.referenceWidth,0f*this.referenceHeight,0.6f*this.referenceWidth,0.7f*this.referenceHeight), this.tutorialImage2);
			}
			
			
			GUI.skin.button.normal.background = this.buttonContinue;
			GUI.skin.button.active.background = this.buttonContinuePressed;
			GUI.skin.button.normal.textColor = Color.white;
			GUI.skin.button.fontStyle = FontStyle.Bold;
			
			//Set Language font
    		GUI.skin.button.font = this.displayFont;
			
			//Continue button for tutorial
			if (GUI.Button(this.tutorialContRect,this.thisLanguageManager.GetTextValue ("HeroPanda.continue")))
			{
				this.collectableTutorial = string.Empty;
				this.gameActionSignal.Dispatch(PushButton.UNPAUSE_GAME,null);
			}
		
		}
		
		/// <summary>
		/// Level 0-0 tutorial, paged by tutorialMultipartCounter: page 0 shows two images side by
		/// side, page 1 cycles three images, and page 2, reached only with a pad, shows the
		/// controller image.
		/// </summary>
		void TutorialLevelOne()
		{
			
			//Set Language font
    		GUI.skin.font = this.displayFont;
    		GUI.skin.label.font = this.displayFont;
    		GUI.skin.textArea.font = this.displayFont;
    		GUI.skin.textField.font = this.displayFont;
    		GUI.skin.window.font = this.displayFont;
    		GUI.skin.button.font = this.displayFont;
			
			// Page 0 draws images 1 and 3, the ones LoadTutorialImages loaded for "0-0".
			if(this.tutorialMultipartCounter == 0)
			{
				GUI.DrawTexture(new Rect(0f*this.referenceWidth,0.25f*this.referenceHeight,0.4f*this.referenceWidth,0.35f*this.referenceHeight), this.tutorialImage1);
				
				GUI.DrawTexture(new Rect(0.5f*this.referenceWidth,0.35f*this.referenceHeight,0.3f*this.referenceWidth,0.45f*this.referenceHeight), this.tutorialImage3);
			}
			// Page 1 uses the images reloaded when Continue moved the counter to 1.
			if(this.tutorialMultipartCounter == 1)
			{
				// The remainder always lies in [0,3), so exactly one of the three images is drawn,
				// each for one second in turn.
				if(Time.realtimeSinceStartup%3 < 1.0f)
				{
					GUI.DrawTexture(new Rect(0.15f*this.referenceWidth,0f*this.referenceHeight,0.5f*this.referenceWidth,0.7f*this.referenceHeight), this.tutorialImage1);
				}else if(Time.realtimeSinceStartup%3 < 2.0f){
					GUI.DrawTexture(new Rect(0.15f*this.referenceWidth,0f*this.referenceHeight,0.5f*this.referenceWidth,0.7f*this.referenceHeight), this.tutorialImage2);
				}else if(Time.realtimeSinceStartup%3 < 3.0f){
					GUI.DrawTexture(new Rect(0.15f*this.referenceWidth,0f*this.referenceHeight,0.5f*this.referenceWidth,0.7f*this.referenceHeight), this.tutorialImage3);
				}
			}
			if(this.tutorialMultipartCounter == 2)
			{
				GUI.DrawTexture(new Rect(0.08f*this.referenceWidth,0.05f*this.referenceHeight,0.65f*this.referenceWidth,0.7f*this.referenceHeight), this.tutorialImage4);
			}
			
			
			GUI.skin.button.normal.background = this.buttonContinue;
			GUI.skin.button.active.background = this.buttonContinuePressed;
			GUI.skin.button.normal.textColor = Color.white;
			GUI.skin.button.fontStyle = FontStyle.Bold;
			
			//Set Language font
    		GUI.skin.button.font = this.displayFont;
			
			//Continue button for tutorial
			if (GUI.Button(this.tutorialContRect,this.thisLanguageManager.GetTextValue ("HeroPanda.continue")))
			{
				// Without a pad the tutorial ends after two presses; with a pad the controller
				// page adds a third, and handleControllerInputTutorial uses the same count of 3.
				this.tutorialMultipartCounter += 1;
				
				if(this.padC.PadCount() > 0){
					if(this.tutorialMultipartCounter == 3)
					{
						this.gameActionSignal.Dispatch(PushButton.UNPAUSE_GAME,null);
					}
				}else{
					if(this.tutorialMultipartCounter == 2)
					{
						this.gameActionSignal.Dispatch(PushButton.UNPAUSE_GAME,null);
					}
				}
				
				if(this.tutorialMultipartCounter == 1)
				{
					// Page 1 images, loaded once when the counter first reaches 1; the pad handler
					// loads the same set, and the two must stay in step.
					this.tutorialImage1 = (Texture2D)Resources.Load("UI/Tutorial/1_3a",typeof(Texture2D));
					this.tutorialImage2 = (Texture2D)Resources.Load("UI/Tutorial/1_3b",typeof(Texture2D));
					this.tutorialImage3 = (Texture2D)Resources.Load("UI/Tutorial/1_3c",typeof(Texture2D));
					
				}
				
			}
		}
		
		/// <summary>
		/// Two-page tutorial: page 0 alternates images 1 and 2 each second, any later page shows
		/// image 3, and the second Continue unpauses.
		/// </summary>
		void TutorialLevelTwo(){
			
			//Set Language font
    		GUI.skin.font = this.displayFont;
    		GUI.skin.label.font = this.displayFont;
    		GUI.skin.textArea.font = this.displayFont;
    		GUI.skin.textField.font = this.displayFont;
    		GUI.skin.window.font = this.displayFont;
    		GUI.skin.button.font = this.displayFont;
			
			if(this.tutorialMultipartCounter == 0)
			{
				if(Time.realtimeSinceStartup%2 < 1.0f)
				{
					GUI.DrawTexture(new Rect(0.15f*this.referenceWidth,0f*this.referenceHeight,0.6f*this.referenceWidth,0.7f*this.referenceHeight), this.tutorialImage1);
				}else{
					GUI.DrawTexture(new Rect(0.15f*this.referenceWidth,0f*this.referenceHeight,0.6f*this.referenceWidth,0.7f*this.referenceHeight), this.tutorialImage2);
				}
			}else{
				GUI.DrawTexture(new Rect(0.15f*this.referenceWidth,0f*this.referenceHeight,0.6f*this.referenceWidth,0.7f*this.referenceHeight), this.tutorialImage3);
			}
			
			
			GUI.skin.button.normal.background = this.buttonContinue;
			GUI.skin.button.active.background = this.buttonContinuePressed;
			GUI.skin.button.normal.textColor = Color.white;
			GUI.skin.button.fontStyle = FontStyle.Bold;
			
			//Set Language font
    		GUI.skin.button.font = this.displayFont;
			
			//Continue button for tutorial
			if (GUI.Button(this.tutorialContRect,this.thisLanguageManager.GetTextValue ("HeroPanda.continue")))
			{
				this.tutorialMultipartCounter += 1;
				if(this.tutorialMultipartCounter == 2)
				{
					this.gameActionSignal.Dispatch(PushButton.UNPAUSE_GAME,null);
				}
			}
		}
		
		/// <summary>
		/// Single page alternating images 1 and 2 each second; Continue unpauses.
		/// </summary>
		void TutorialLevelFour() {
			
			//Set Language font
    		GUI.skin.font = this.displayFont;
    		GUI.skin.label.font = this.displayFont;
    		GUI.skin.textArea.font = this.displayFont;
    		GUI.skin.textField.font = this.displayFont;
    		GUI.skin.window.font = this.displayFont;
    		GUI.skin.button.font = this.displayFont;
			
			if(Time.realtimeSinceStartup%2 < 1.0f)
			{
				GUI.DrawTexture(new Rect(0.15f*this.referenceWidth,0f*this.referenceHeight,0.6f*this.referenceWidth,0.7f*this.referenceHeight), this.tutorialImage1);
			}else{
				GUI.DrawTexture(new Rect(0.15f*this.referenceWidth,0f*this.referenceHeight,0.6f*this.referenceWidth,0.7f*this.referenceHeight), this.tutorialImage2);
			}
			
			GUI.skin.button.normal.background = this.buttonContinue;
			GUI.skin.button.active.background = this.buttonContinuePressed;
			GUI.skin.button.normal.textColor = Color.white;
			GUI.skin.button.fontStyle = FontStyle.Bold;
			
			//Set Language font
    		GUI.skin.button.font = this.displayFont;
			
			//Continue button for tutorial
			if (GUI.Button(this.tutorialContRect,this.thisLanguageManager.GetTextValue ("HeroPanda.continue")))
			{
				this.gameActionSignal.Dispatch(PushButton.UNPAUSE_GAME,null);
			}
		}
		
		/// <summary>
		/// Same as TutorialLevelFour, except that the button's text colour and font style are left
		/// as the skin already has them.
		/// </summary>
		void TutorialLevelFive() {
			
			//Set Language font
    		GUI.skin.font = this.displayFont;
    		GUI.skin.label.font = this.displayFont;
    		GUI.skin.textArea.font = this.displayFont;
    		GUI.skin.textField.font = this.displayFont;
    		GUI.skin.window.font = this.displayFont;
    		GUI.skin.button.font = this.displayFont;
			
			if(Time.realtimeSinceStartup%2 < 1.0f)
			{
				GUI.DrawTexture(new Rect(0.15f*this.referenceWidth,0f*this.referenceHeight,0.6f*this.referenceWidth,0.7f*this.referenceHeight), this.tutorialImage1);
			}else{
				GUI.DrawTexture(new Rect(0.15f*this.referenceWidth,0f*this.referenceHeight,0.6f*this.referenceWidth,0.7f*this.referenceHeight), this.tutorialImage2);
			}
			
			
			GUI.skin.button.normal.background = this.buttonContinue;
			GUI.skin.button.active.background = this.buttonContinuePressed;
			
			//Continue button for tutorial
			if (GUI.Button(this.tutorialContRect,this.thisLanguageManager.GetTextValue ("HeroPanda.continue")))
			{
				this.gameActionSignal.Dispatch(PushButton.UNPAUSE_GAME,null);
			}
		}

		/// <summary>
		/// Single static image; Continue unpauses.
		/// </summary>
		void TutorialLevelSix() {
			//Set Language font
    		GUI.skin.font = this.displayFont;
    		GUI.skin.label.font = this.displayFont;
    		GUI.skin.textArea.font = this.displayFont;
    		GUI.skin.textField.font = this.displayFont;
    		GUI.skin.window.font = this.displayFont;
    		GUI.skin.button.font = this.displayFont;
			
			GUI.DrawTexture(new Rect(0.15f*this.referenceWidth,0f*this.referenceHeight,0.6f*this.referenceWidth,0.7f*this.referenceHeight), this.tutorialImage1);
			
			GUI.skin.button.normal.background = this.buttonContinue;
			GUI.skin.button.active.background = this.buttonContinuePressed;
			GUI.skin.button.normal.textColor = Color.white;
			GUI.skin.button.fontStyle = FontStyle.Bold;
			
			//Set Language font
    		GUI.skin.button.font = this.displayFont;
			
			//Continue button for tutorial
			if (GUI.Button(this.tutorialContRect,this.thisLanguageManager.GetTextValue ("HeroPanda.continue")))
			{
				this.gameActionSignal.Dispatch(PushButton.UNPAUSE_GAME,null);
			}
		}
		
		/// <summary>
		/// Level 0-9 tutorial: images 1 and 2 alternate each second in a shorter rect (0.6 of the
		/// height); Continue unpauses.
		/// </summary>
		void TutorialLevelTen()
		{
			
			//Set Language font
    		GUI.skin.font = this.displayFont;
    		GUI.skin.label.font = this.displayFont;
    		GUI.skin.textArea.font = this.displayFont;
    		GUI.skin.textField.font = this.displayFont;
    		GUI.skin.window.font = this.displayFont;
    		GUI.skin.button.font = this.displayFont;
			
			if(Time.realtimeSinceStartup%2 < 1.0f)
			{
				GUI.DrawTexture(new Rect(0.15f*this.referenceWidth,0.05f*this.referenceHeight,0.6f*this.referenceWidth,0.6f*this.referenceHeight), this.tutorialImage1);
			}else{
				GUI.DrawTexture(new Rect(0.15f*this.referenceWidth,0.05f*this.referenceHeight,0.6f*this.referenceWidth,0.6f*this.referenceHeight), this.tutorialImage2);
			}
			
			
			GUI.skin.button.normal.background = this.buttonContinue;
			GUI.skin.button.active.background = this.buttonContinuePressed;
			
			//Continue button for tutorial
			if (GUI.Button(this.tutorialContRect,this.thisLanguageManager.GetTextValue ("HeroPanda.continue")))
			{
				this.gameActionSignal.Dispatch(PushButton.UNPAUSE_GAME,null);
			}
		}
		
		/// <summary>
		/// Pad input for the pause window and its quit modal; branches are checked in order and
		/// only the first match acts in a call: B, left, right, up, down, then A.
		/// </summary>
		void handleControllerInputPause()
		{
			
			// Stick values are compared against 0.5 on both axes, so a direction counts only when
			// the other axis is near centre: x -0.8 with y 0.2 is left, while x -0.8 with y 0.7
			// does nothing.
			float leftXValue = this.padC.getAnalog(ControllerAnalogs.LEFTX);
			float leftYValue = this.padC.getAnalog(ControllerAnalogs.LEFTY);
			
			// B saves the settings and unpauses, but not while the quit modal is open.
			if(this.padC.isPressed(ControllerButtons.BUTB)
				&& !this.quitWanted)
			{
				
				SqliteDatabase sql = new SqliteDatabase("config.db");
				
				string sqlQuery = "UPDATE 'settings' SET musicOn='"+ (this.musicOn?1:0)+"', soundsOn='"+(this.soundOn?1:0)+"'";
				
				DataTable dataTable = sql.ExecuteQuery(sqlQuery);
				
				this.commonConfig.soundsOn = this.soundOn;
				this.commonConfig.musicOn = this.musicOn;
				
				this.gameActionSignal.Dispatch(PushButton.UNPAUSE_GAME,null);
				
			}
			//Left
			else if((Mathf.Abs(leftYValue) < 0.5f && leftXValue < -0.5f) || this.padC.isPressed(ControllerButtons.LEFT)
			){
				// In the modal, left chooses Yes (0) with no time throttle; with only two states,
				// repeated calls change nothing.
				if(this.quitWanted){
					if(this.reallyQuitOptionNum == 1){
						this.reallyQuitOptionNum = 0;
					}
				}else{
					// Left across the grid: 1→0, 3→2, 4→1, and 0 and 2 stay as they are.
					if((Time.realtimeSinceStartup - this.scrollTime) > 0.25f)
					{
						this.scrollTime = Time.realtimeSinceStartup;

						if(this.pauseOptionNum == 1 || pauseOptionNum == 3){
							this.pauseOptionNum -= 1;
						}
						else if(this.pauseOptionNum == 4){
							this.pauseOptionNum = 1;
						}
					}
				}
				
			}
			//Right
			else if((Mathf.Abs(leftYValue) < 0.5f && leftXValue > 0.5f) || this.padC.isPressed(ControllerButtons.RIGHT))
			{
				// In the modal, right chooses No (1).
				if(this.quitWanted){
					if(this.reallyQuitOptionNum == 0){
						this.reallyQuitOptionNum = 1;
					}
				}else{
					// Right across the grid: 0→1, 2→3, 1→4, and 3 and 4 stay as they are.
					if((Time.realtimeSinceStartup - this.scrollTime) > 0.25f)
					{
						this.scrollTime = Time.realtimeSinceStartup;
						
						if(this.pauseOptionNum == 0 || pauseOptionNum == 2){
							this.pauseOptionNum += 1;
						}
						else if(this.pauseOptionNum == 1){
							this.pauseOptionNum = 4;
						}
					}
				}
			}
			//Up
			else if(((Mathf.Abs(leftXValue) < 0.5f && leftYValue < -0.5f) || this.padC.isPressed(ControllerButtons.UP)) && !this.quitWanted)
			{
				// Up, a negative LEFTY value here: 2→0 and 3→1 by subtracting 2, 1→4, while 0 and
				// 4 stay; up and down are ignored while the modal is open.
				if((Time.realtimeSinceStartup - this.scrollTime) > 0.25f)
				{
					this.scrollTime = Time.realtimeSinceStartup;
					
					if(this.pauseOptionNum == 2 || pauseOptionNum == 3){
						this.pauseOptionNum -= 2;
					}
					else if(this.pauseOptionNum == 1){
						this.pauseOptionNum = 4;
					}
				}
			}
			//Down
			else if(((Mathf.Abs(leftXValue) < 0.5f && leftYValue > 0.5f) || this.padC.isPressed(ControllerButtons.DOWN)) && !this.quitWanted)
			{
				// Down: 0→2 and 1→3 by adding 2, 4→1, while 2 and 3 stay.
				if((Time.realtimeSinceStartup - this.scrollTime) > 0.25f)
				{
					this.scrollTime = Time.realtimeSinceStartup;
					if(this.pauseOptionNum == 0 || pauseOptionNum == 1){
						this.pauseOptionNum += 2;
					}
					else if(this.pauseOptionNum == 4){
						this.pauseOptionNum = 1;
					}
				}
			}
			else if (this.padC.isPressed(ControllerButtons.BUTA)) {
				
				//Check if really want to exit
				if(this.quitWanted)
				{
					//Really exit
					if(this.reallyQuitOptionNum == 0)
					{
						// A on Yes mirrors the modal's Yes button: settings are reloaded from the
						// database, the music is reset and the game quits to the menu.
						SqliteDatabase sql = new SqliteDatabase("config.db");
						
						string sqlQuery = "SELECT * FROM `settings`";
						DataTable dataTable = sql.ExecuteQuery(sqlQuery);
						int musicOn = 0;
						int soundsOn = 0;
						
						if (dataTable.Rows.Count != 0){
							foreach(DataRow row in dataTable.Rows){
								Int32.TryParse(row["musicOn"].ToString(),out musicOn);
								Int32.TryParse(row["soundsOn"].ToString(),out soundsOn);
							}
						}
						
						if (soundsOn == 1)
							this.commonConfig.soundsOn = true;
						else
							this.commonConfig.soundsOn = false;
						GameObject bgmObject = GameObject.FindGameObjectWithTag("BGM");
						this.bgm = bgmObject.GetComponent<bgm>();
						
						//Set manually so that level sound won't hang on the loop on previous level
						this.bgm.audioBGM.clip = Resources.Load ("sounds/030682313-longsheng-china-2")as AudioClip;
						
						this.bgm.audioBGM.loop = true;
						this.bgm.audioBGM.volume = 0.5f;
						
						if (musicOn == 1)
							this.bgm.audioBGM.Play ();
						
						this.gameActionSignal.Dispatch (PushButton.QUIT_TO_MENU, null);
						
					}
					//Stay
					if(this.reallyQuitOptionNum == 1)
					{
						this.quitWanted = false;
					}
				}
				//Menues selected
				else{
				
					
					// A on the pause grid: 0 and 1 flip the local toggles, 2 opens the quit modal,
					// 3 saves and unpauses, 4 opens controller help.
					switch (this.pauseOptionNum){
						case 0:
							
							this.soundOn = !this.soundOn;
							
						break;
						case 1:
							
							this.musicOn = !this.musicOn;
							
						break;
						//Quit confirm
						case 2:
							
							this.quitWanted = true;
							
						break;
						//Gotit & Continue button selected
						case 3:
						
							SqliteDatabase sql = new SqliteDatabase("config.db");
							
							string sqlQuery = "UPDATE 'settings' SET musicOn='"+ (this.musicOn?1:0)+"', soundsOn='"+(this.soundOn?1:0)+"'";
							
							DataTable dataTable = sql.ExecuteQuery(sqlQuery);
							
							this.commonConfig.soundsOn = this.soundOn;
							this.commonConfig.musicOn = this.musicOn;
							
							this.gameActionSignal.Dispatch(PushButton.UNPAUSE_GAME,null);
							
						break;
						//Help button
						case 4:
							this.changeUIStateSignal.Dispatch(UIState.HELP);
						break;
					}
				}
				
			}
			
		}
		
		/// <summary>
		/// Pad input for the pause shop; directions step through shopOptionNum, skipping shop items
		/// already owned and disabled selectors, and A or X activates the current entry.
		/// </summary>
		void handleControllerInputShopPause()
		{
			
			float leftXValue = this.padC.getAnalog(ControllerAnalogs.LEFTX);
			float leftYValue = this.padC.getAnalog(ControllerAnalogs.LEFTY);
			
			
			
			//Left
			if((Mathf.Abs(leftYValue) < 0.5f && leftXValue < -0.5f) || this.padC.isPressed(ControllerButtons.LEFT)
				)
			{

				// Moves are throttled to one per 0.25 s of real time, as in the pause window.
				if((Time.realtimeSinceStartup - this.scrollTime) > 0.25f)
				{
					this.scrollTime = Time.realtimeSinceStartup;
					
					// Left from the detonator selector goes to the shield selector if it is
					// enabled, otherwise to the first purchasable shop button in the order
					// detonator, shield, TNT; a selector or button change is announced on
					// focusButtonSignal.
					if(this.shopOptionNum == 0){
						if(this.butShld.enabled){
							this.shopOptionNum = 1;
							this.focusButtonSignal.Dispatch(this.shopOptionNum);
						}
						else if (this.collectablesModel.detonatorCollectablesCount == 0){
							this.shopOptionNum = 2;
							this.focusButtonSignal.Dispatch(this.shopOptionNum);
						}else if (this.collectablesModel.shieldCollectablesCount == 0){
							this.shopOptionNum = 3;
							this.focusButtonSignal.Dispatch(this.shopOptionNum);
						}else if (this.collectablesModel.tntCollectablesCount == 0){
							this.shopOptionNum = 4;
							this.focusButtonSignal.Dispatch(this.shopOptionNum);
						}
					}
					else if(this.shopOptionNum == 1)
					{
						if (this.collectablesModel.detonatorCollectablesCount == 0){
							this.shopOptionNum = 2;
							this.focusButtonSignal.Dispatch(this.shopOptionNum);
						}else if (this.collectablesModel.shieldCollectablesCount == 0){
							this.shopOptionNum = 3;
							this.focusButtonSignal.Dispatch(this.shopOptionNum);
						}else if (this.collectablesModel.tntCollectablesCount == 0){
							this.shopOptionNum = 4;
							this.focusButtonSignal.Dispatch(this.shopOptionNum);
						}
						
					}
				}
				
			}
			//Right
			else if((Mathf.Abs(leftYValue) < 0.5f && leftXValue > 0.5f) || this.padC.isPressed(ControllerButtons.RIGHT))
			{
				
				// Right steps back out of the shop column to the shield selector, else to the
				// detonator selector, and from the shield selector on to the detonator selector if
				// that one is enabled.
				if((Time.realtimeSinceStartup - this.scrollTime) > 0.25f)
				{
					this.scrollTime = Time.realtimeSinceStartup;

					if(this.shopOptionNum > 1){
						if(this.butShld.enabled){
							this.shopOptionNum = 1;
							this.focusButtonSignal.Dispatch(this.shopOptionNum);
						}
						else if (this.butDet.enabled){
							this.shopOptionNum = 0;
							this.focusButtonSignal.Dispatch(this.shopOptionNum);
						}
					}else if(this.shopOptionNum == 1 && this.butDet.enabled){
						this.shopOptionNum = 0;
						this.focusButtonSignal.Dispatch(this.shopOptionNum);
					}
				}
			}
			//Up
			else if((Mathf.Abs(leftXValue) < 0.5f && leftYValue < -0.5f) || this.padC.isPressed(ControllerButtons.UP))
			{

				if((Time.realtimeSinceStartup - this.scrollTime) > 0.25f)
				{
					this.scrollTime = Time.realtimeSinceStartup;

					// Up within the shop column skips owned items: from TNT to shield if not
					// owned, else to detonator if not owned; if both are owned the selection
					// stays.
					if(this.shopOptionNum == 4){
						if (this.collectablesModel.shieldCollectablesCount == 0){
							this.shopOptionNum = 3;
						}else if (this.collectablesModel.detonatorCollectablesCount == 0){
							this.shopOptionNum = 2;
						}
					}else if(this.shopOptionNum == 3 && this.collectablesModel.detonatorCollectablesCount == 0)
					{
						this.shopOptionNum = 2;
					}
				}
				
			}
			//Down
			else if((Mathf.Abs(leftXValue) < 0.5f && leftYValue > 0.5f) || this.padC.isPressed(ControllerButtons.DOWN))
			{

				if((Time.realtimeSinceStartup - this.scrollTime) > 0.25f)
				{
					this.scrollTime = Time.realtimeSinceStartup;

					// Down mirrors up: from detonator to shield, else to TNT, skipping owned
					// items.
					if(this.shopOptionNum == 2){
						if (this.collectablesModel.shieldCollectablesCount == 0){
							this.shopOptionNum = 3;
						}else if (this.collectablesModel.tntCollectablesCount == 0){
							this.shopOptionNum = 4;
						}
					}else if(this.shopOptionNum == 3  && this.collectablesModel.tntCollectablesCount == 0){
						this.shopOptionNum = 4;
					}
				}
			}
			else if(this.padC.isReleased(ControllerButtons.BUTA))
			{

				// The shop reacts on button release, not press; on a selector index it fires
				// PressBegan then PressEnded on that scene button, which acts as a tap.
				switch (this.shopOptionNum){
					case 0:
					
						if(this.butDet.enabled){
							this.butDet.PressBegan();
							this.butDet.PressEnded();
						}
					break;
					
					case 1:
						
						if(this.butShld.enabled){
							this.butShld.PressBegan();
							this.butShld.PressEnded();
						}
							
					break;
					
					// Purchases re-check ownership because the selection can rest on an index
					// whose button is hidden.
					case 2:
						
						if (this.collectablesModel.detonatorCollectablesCount == 0){
							this.purchaseProduct(SKU_DETONATOR);
						}	
						
					break;
					case 3:
						if (this.collectablesModel.shieldCollectablesCount == 0){
							this.purchaseProduct(SKU_SHIELD);
						}
					break;
					case 4:
						if (this.collectablesModel.tntCollectablesCount == 0){
							this.purchaseProduct(SKU_TNT);
						}
					break;
					default:
					break;
				}
			}
			else if(this.padC.isReleased(ControllerButtons.BUTX))
			{

				// X only triggers the two selectors and ignores the shop buttons.
				switch (this.shopOptionNum){
					case 0:
					
						if(this.butDet.enabled){
							this.butDet.PressBegan();
							this.butDet.PressEnded();
						}
					break;
					
					case 1:
						
						if(this.butShld.enabled){
							this.butShld.PressBegan();
							this.butShld.PressEnded();
						}
							
					break;
					default:
					break;
				}
			}
			
		}
		
		/// <summary>
		/// A on the win screen saves settings, flushes achievements and quits directly, without the
		/// no-ads lookup or ad scheduling done by the Next button.
		/// </summary>
		void handleControllerInputWin() {
			
			if (this.padC.isPressed(ControllerButtons.BUTA)) {
				
				SqliteDatabase sql = new SqliteDatabase("config.db");
						
				string sqlQuery = "UPDATE 'settings' SET musicOn='"+ (this.musicOn?1:0)+"', soundsOn='"+(this.soundOn?1:0)+"'";
				
				DataTable dataTable = sql.ExecuteQuery(sqlQuery);
				
				this.commonConfig.soundsOn = this.soundOn;
				this.commonConfig.musicOn = this.musicOn;
				
				GamesServicesManager.Instance.FlushAchievements(true);
				
				this.bgm.audioBGM.clip = Resources.Load ("sounds/030682313-longsheng-china-2")as AudioClip;
				
				this.gameActionSignal.Dispatch (PushButton.QUIT_TO_MENU, null);
			}
		}
		
		/// <summary>
		/// Fail window pad input: left picks "no thanks" (0), right picks rescue (1), A acts; there
		/// is no time throttle, since the stick only sets one of two values.
		/// </summary>
		void handleControllerInputFail()
		{
			
			float leftXValue = this.padC.getAnalog(ControllerAnalogs.LEFTX);
			float leftYValue = this.padC.getAnalog(ControllerAnalogs.LEFTY);
			
			//Left
			if((Mathf.Abs(leftYValue) < 0.5f && leftXValue < -0.5f) || this.padC.isPressed(ControllerButtons.LEFT)
			){
				
				// Left moves from rescue to "no thanks" only; it has no effect when 0 is already
				// selected.
				if(this.failOptionNum == 1){
					this.failOptionNum = 0;
				}	
			}
			//Right
			else if((Mathf.Abs(leftYValue) < 0.5f && leftXValue > 0.5f) || this.padC.isPressed(ControllerButtons.RIGHT))
			{
				if(this.failOptionNum == 0){
					
					this.failOptionNum = 1;
				}
			}
			else if(this.padC.isPressed(ControllerButtons.BUTA)) {
				
				// Rescue by pad always takes the paid purchase, even when a rewarded ad is ready;
				// Time.timeScale is set to 0 first, as with the button.
				if(this.failOptionNum == 1)
				{
					Time.timeScale = 0;
					this.purchaseProduct(SKU_RESCUE);
					
				}
				if(this.failOptionNum == 0)
				{
					SqliteDatabase sql = new SqliteDatabase("config.db");
						
					string sqlQuery = "UPDATE 'settings' SET musicOn='"+ (this.musicOn?1:0)+"', soundsOn='"+(this.soundOn?1:0)+"'";
					
					DataTable dataTable = sql.ExecuteQuery(sqlQuery);
					
					this.commonConfig.soundsOn = this.soundOn;
					this.commonConfig.musicOn = this.musicOn;
					
					GamesServicesManager.Instance.FlushAchievements(false);
					
					this.bgm.audioBGM.clip = Resources.Load ("sounds/030682313-longsheng-china-2")as AudioClip;
					
					this.gameActionSignal.Dispatch (PushButton.QUIT_TO_MENU, null);
				}
			}
			
		}
		
		/// <summary>
		/// A or B advances whichever tutorial is open; this runs only with a pad connected, which
		/// is why the 0-0 tutorial ends at the third press.
		/// </summary>
		void handleControllerInputTutorial()
		{
			// The same press is also read by DoControllerHelpWindow.
			if (this.padC.isPressed(ControllerButtons.BUTA) || this.padC.isPressed(ControllerButtons.BUTB)) {
				
				if(this.collectableTutorial != string.Empty){
					this.gameActionSignal.Dispatch(PushButton.UNPAUSE_GAME,null);
					this.collectableTutorial = string.Empty;
				}else{
				
					switch (GameWorldLevel.currentWorldLevel)
					{
						case "0-0":
						// Mirrors TutorialLevelOne's pad branch: it counts up, unpauses at 3 and
						// loads the second-page images at 1.
						this.tutorialMultipartCounter += 1;
						if(this.tutorialMultipartCounter == 3)
						{
							this.gameActionSignal.Dispatch(PushButton.UNPAUSE_GAME,null);
						}
						
						if(this.tutorialMultipartCounter == 1)
						{
							this.tutorialImage1 = (Texture2D)Resources.Load("UI/Tutorial/1_3a",typeof(Texture2D));
							this.tutorialImage2 = (Texture2D)Resources.Load("UI/Tutorial/1_3b",typeof(Texture2D));
							this.tutorialImage3 = (Texture2D)Resources.Load("UI/Tutorial/1_3c",typeof(Texture2D));
							
						}
						
						break;
						
						case "0-1":
						this.tutorialMultipartCounter += 1;
						if(this.tutorialMultipartCounter == 2)
						{
							this.gameActionSignal.Dispatch(PushButton.UNPAUSE_GAME,null);
						}
						break;
						
						case "0-3":
						this.gameActionSignal.Dispatch(PushButton.UNPAUSE_GAME,null);
						break;
						
						case "0-4":
						this.gameActionSignal.Dispatch(PushButton.UNPAUSE_GAME,null);
						break;
						
						case "0-5":
						this.gameActionSignal.Dispatch(PushButton.UNPAUSE_GAME,null);
						break;
						
						case "0-9":
						this.gameActionSignal.Dispatch(PushButton.UNPAUSE_GAME,null);
						break;
						
					}
					
				}
			}
		}
		
		/* Verify the developer payload of a purchase. */
		bool VerifyDeveloperPayload(string developerPayload) {

			// Every payload is accepted, so purchaseSucceededEvent always goes on to grant the
			// item.
			return true;
		}
		
		/// <summary>
		/// Called by OpenIAB once billing works; it starts an inventory query for all four SKUs,
		/// and the answer arrives in queryInventorySucceededEvent.
		/// </summary>
		void billingSupportedEvent()
        {
            this._isInitialized = true;
			
			string[] ALL_SKUS = { SKU_DETONATOR, SKU_SHIELD, SKU_TNT, SKU_RESCUE };
			
			
			OnePF.OpenIAB.queryInventory(ALL_SKUS);
        }

        void billingNotSupportedEvent(string error)
        {
        }
		
        /// <summary>
        /// Stores the inventory, copies the store titles, descriptions and prices into the display
        /// strings, then consumes any purchases the store still holds.
        /// </summary>
        void queryInventorySucceededEvent(OnePF.Inventory inventory)
        {
			
			this.myInv = inventory;
			
			// Each GetSkuDetails result is dereferenced directly, so every SKU queried has to come
			// back in the inventory.
			if(inventory != null)
			{
				// Titles pass through removeAppTitle to drop the app-name suffix; the rescue
				// button shows only a price, so no rescue title is stored.
				this.title_detonator = this.removeAppTitle(inventory.GetSkuDetails(SKU_DETONATOR).Title);
				this.desc_detonator = inventory.GetSkuDetails(SKU_DETONATOR).Description;
				this.price_detonator = inventory.GetSkuDetails(SKU_DETONATOR).Price;
				
				this.title_shield = this.removeAppTitle(inventory.GetSkuDetails(SKU_SHIELD).Title);
				this.desc_shield = inventory.GetSkuDetails(SKU_SHIELD).Description;
				this.price_shield = inventory.GetSkuDetails(SKU_SHIELD).Price;
				
				this.title_tnt = this.removeAppTitle(inventory.GetSkuDetails(SKU_TNT).Title);
				this.desc_tnt = inventory.GetSkuDetails(SKU_TNT).Description;
				this.price_tnt = inventory.GetSkuDetails(SKU_TNT).Price;
				
				this.price_rescue = inventory.GetSkuDetails(SKU_RESCUE).Price;
				
				//Clean and consume all items if there's any active in Google storage
				//Might be few items if bought in past session and consume failed etc
				
				List<OnePF.Purchase> allpurchases = inventory.GetAllPurchases();
				
				// Consuming these makes the products buyable again; they are not granted here,
				// because Start restores owned items from the items table instead.
				for(int i = 0; i < allpurchases.Count; i++){
					
					OnePF.OpenIAB.consumeProduct(allpurchases[i]);
				}
				
				
			}
        }

        void queryInventoryFailedEvent(string error)
        {
        }
		
		/// <summary>
		/// Grants the bought item: it moves the shop selection, collects the item, logs item,
		/// transaction and event hits to analytics, and records item purchases for the current
		/// level in config.db.
		/// </summary>
		void purchaseSucceededEvent(OnePF.Purchase purchase)
        {
            // Returns without granting when payload verification fails.
            if (!VerifyDeveloperPayload(purchase.DeveloperPayload)) {
				return;
			}
			
			// Purchases for any other SKU only reset _processingPayment.
			switch (purchase.Sku) {
				
				case SKU_DETONATOR:
				
					// After a detonator purchase the pad selection moves to its selector so the
					// new item can be used straight away.
					this.shopOptionNum = 0;
					this.focusButtonSignal.Dispatch(this.shopOptionNum);
					
					this.collectablesModel.Collect(CollectableType.DETONATOR_ITEM);

					// Price and revenue come from parsing the localized store price with
					// convertCurrency, and the currency code from myInv, so the inventory query
					// must have succeeded before a purchase.
					this.googleAnalytics.LogItem(
						new ItemHitBuilder()
							.SetTransactionID(purchase.OrderId)
							.SetName("Detonator")
							.SetSKU(SKU_DETONATOR)
							.SetCategory("Action Item")
							.SetPrice(this.convertCurrency(this.price_detonator))
							.SetQuantity(1L)
							.SetCurrencyCode(this.myInv.GetSkuDetails(SKU_DETONATOR).CurrencyCode));
					
					this.googleAnalytics.LogTransaction(
					new TransactionHitBuilder()
						.SetTransactionID(purchase.OrderId)
						.SetAffiliation("In-Game Store")
						.SetRevenue(this.convertCurrency(this.price_detonator))
						.SetCurrencyCode(this.myInv.GetSkuDetails(SKU_DETONATOR).CurrencyCode));
					
					this.googleAnalytics.LogEvent("In-Game Store", "Purchase", "Detonator", 1);
					
					// Stores the purchase under the current level so Start grants it again when
					// the level restarts.
					this.updateItem(GameWorldLevel.currentWorldLevel, SKU_DETONATOR);
				break;
				
				case SKU_SHIELD:
					this.shopOptionNum = 1;
					this.focusButtonSignal.Dispatch(this.shopOptionNum);
					
					this.collectablesModel.Collect(CollectableType.SHIELD_ITEM);
					
					this.googleAnalytics.LogItem(
						new ItemHitBuilder()
							.SetTransactionID(purchase.OrderId)
							.SetName("Shield")
							.SetSKU(SKU_SHIELD)
							.SetCategory("Action Item")
							.SetPrice(this.convertCurrency(this.price_shield))
							.SetQuantity(1L)
							.SetCurrencyCode(this.myInv.GetSkuDetails(SKU_SHIELD).CurrencyCode));
					
					this.googleAnalytics.LogTransaction(
					new TransactionHitBuilder()
						.SetTransactionID(purchase.OrderId)
						.SetAffiliation("In-Game Store")
						.SetRevenue(this.convertCurrency(this.price_shield))
						.SetCurrencyCode(this.myInv.GetSkuDetails(SKU_SHIELD).CurrencyCode));
					
					this.googleAnalytics.LogEvent("In-Game Store", "Purchase", "Shield", 1);
					
					OnePF.OpenIAB.consumeProduct(purchase);
					this.updateItem(GameWorldLevel.currentWorldLevel, SKU_SHIELD);
				break;
				
				case SKU_TNT:
					// The selection moves to the shield selector if it is enabled, otherwise to
					// the shield shop slot (3), whose own skip logic moves it on if that button is
					// hidden.
					if(this.butShld.enabled){
						this.shopOptionNum = 1;
						this.focusButtonSignal.Dispatch(this.shopOptionNum);
					}else{
						this.shopOptionNum = 3;
					}
					
					this.collectablesModel.Collect(CollectableType.TNT_ITEM);
					
					this.googleAnalytics.LogItem(
						new ItemHitBuilder()
							.SetTransactionID(purchase.OrderId)
							.SetName("TNT")
							.SetSKU(SKU_TNT)
							.SetCategory("Action Item")
							.SetPrice(this.convertCurrency(this.price_tnt))
							.SetQuantity(1L)
							.SetCurrencyCode(this.myInv.GetSkuDetails(SKU_TNT).CurrencyCode));
					
					this.googleAnalytics.LogTransaction(
					new TransactionHitBuilder()
						.SetTransactionID(purchase.OrderId)
						.SetAffiliation("In-Game Store")
						.SetRevenue(this.convertCurrency(this.price_tnt))
						.SetCurrencyCode(this.myInv.GetSkuDetails(SKU_TNT).CurrencyCode));
					
					this.googleAnalytics.LogEvent("In-Game Store", "Purchase", "TNT", 1);
					
					OnePF.OpenIAB.consumeProduct(purchase);
					this.updateItem(GameWorldLevel.currentWorldLevel, SKU_TNT);
				break;
				
				case SKU_RESCUE:
					
					// Rescue unpauses and revives in the same order as the rewarded-ad path, and
					// is not written to the items table.
					this.gameActionSignal.Dispatch (PushButton.UNPAUSE_GAME, null);
					OnePF.OpenIAB.consumeProduct(purchase);
					this.reviveSignal.Dispatch();
					
					this.googleAnalytics.LogItem(
						new ItemHitBuilder()
							.SetTransactionID(purchase.OrderId)
							.SetName("Rescue")
							.SetSKU(SKU_RESCUE)
							.SetCategory("Action Item")
							.SetPrice(this.convertCurrency(this.price_rescue))
							.SetQuantity(1L)
							.SetCurrencyCode(this.myInv.GetSkuDetails(SKU_RESCUE).CurrencyCode));
					
					this.googleAnalytics.LogTransaction(
					new TransactionHitBuilder()
						.SetTransactionID(purchase.OrderId)
						.SetAffiliation("In-Game Store")
						.SetRevenue(this.convertCurrency(this.price_rescue))
						.SetCurrencyCode(this.myInv.GetSkuDetails(SKU_RESCUE).CurrencyCode));
					
					this.googleAnalytics.LogEvent("In-Game Store", "Purchase", "Rescue", 1);
					
					OnePF.OpenIAB.consumeProduct(purchase);
				break;
				default:
				break;
			}
			
			// Cleared after any handled success.
			this._processingPayment = false;
        }

        void purchaseFailedEvent(int errorCode, string errorMessage)
        {
			
			// The event uses "Purchase Failed" as category, the store's message as action, the
			// device identifier as label and the error code as value.
			this.googleAnalytics.LogEvent("Purchase Failed", errorMessage, SystemInfo.deviceUniqueIdentifier,(long)errorCode);
        }

        void consumePurchaseSucceededEvent(OnePF.Purchase purchase)
        {
        }

        void consumePurchaseFailedEvent(string error)
        {
        }
		
		
		
		/// <summary>
		/// True only on iPhone, Android and Windows Phone 8 players; in the editor and on other
		/// platforms purchases are simulated.
		/// </summary>
		private bool IsDevice() {
			return Application.platform == RuntimePlatform.IPhonePlayer
				|| Application.platform == RuntimePlatform.Android
				|| Application.platform == RuntimePlatform.WP8Player;
		}
		
		/// <summary>
		/// Starts a store purchase; the outcome comes back through purchaseSucceededEvent or
		/// purchaseFailedEvent, not as a return value.
		/// </summary>
		public void purchaseProduct(string sku, string developerPayload = "") {
			if (!IsDevice()) {
				// In editor simulate SUCCESS event on purchase click
				OnePF.OpenIAB.EventManager.SendMessage("OnPurchaseSucceeded", OnePF.Purchase.CreateFromSku(sku, developerPayload).Serialize());
				return;
			}
			
			// On device the developer payload defaults to empty, and VerifyDeveloperPayload
			// accepts that.
			OnePF.OpenIAB.purchaseProduct(sku, developerPayload);
		}
		
		void restoreSucceededEvent()
        {
        }

        void transactionRestoredEvent(string sku)
        {
        }

		/// <summary>
		/// Cuts the app-name suffix from a store title by trying four localized forms of it in
		/// turn; text after the first match is dropped, and the space before the parenthesis is
		/// kept.
		/// </summary>
		public string removeAppTitle(string title)
		{
			int index = title.IndexOf("(Hero Panda Bomber)");
			
			// Requires index > 0, so a title that begins with the suffix is returned unchanged, as
			// is a title with no suffix.
			if(index > 0){
				
				title = title.Substring(0,index);
			}
			else{
				index = title.IndexOf("(Herói Panda Bomber)");
				if(index > 0)
				{
					title = title.Substring(0,index);
				}
				else{
					index = title.IndexOf("(ヒーローパンダ・ボンバー)");
					if(index > 0)
					{
						title = title.Substring(0,index);
					}
					else{
						index = title.IndexOf("(英雄熊猫轰炸员)");
						if(index > 0)
						{
							title = title.Substring(0,index);
						}
					}
				}
			}
		    return title;
		}

		/// <summary>
		/// Turns a localized price string into a number by dropping its first character and parsing
		/// the rest; "$0.99" becomes 0.99.
		/// </summary>
		public double convertCurrency(string price){
			
			// An empty price becomes "0", then Remove leaves "", which fails to parse, so the
			// result is 0.
			if (price.Equals (string.Empty)) {
				price = "0";
			}

			double d = 0;
			
			// Parsing uses the current culture, and any text that fails to parse, such as a price
			// whose symbol comes last, gives 0.
			double.TryParse (price.Remove (0, 1), out d);

			return d;
		}

		/// <summary>
		/// Marks one item as bought for one level: it updates the existing level row or inserts a
		/// new one.
		/// </summary>
		void updateItem(string level, string itemname){
			
			SqliteDatabase sql = new SqliteDatabase("config.db");
			// Returns one row per matching level row, so the count only tells whether this level
			// already has a row.
			string sqlQuery = "SELECT \""+EscapeSql(itemname)+"\" FROM items WHERE level = \""+EscapeSql(level)+"\"";
			DataTable findTableName = sql.ExecuteQuery(sqlQuery);
			
			// The existing row has only this item's column set to "1"; the other columns keep
			// their values.
			if(findTableName.Rows.Count > 0){
				
				sqlQuery = "UPDATE items SET \""+EscapeSql(itemname)+"\" = \"1\" WHERE level = \""+EscapeSql(level)+"\"";
				sql.ExecuteNonQuery(sqlQuery);
			}else{
				// The inserted values are ordered level, detonator, shield, tnt, which must match
				// the items table's column order; for any other item name sqlQuery is left as the
				// SELECT above and nothing is inserted.
				switch (itemname) {
					case SKU_DETONATOR:
						sqlQuery = "INSERT INTO items VALUES (\""+EscapeSql(level)+"\",\"1\",\"0\",\"0\")";
					break;

					case SKU_SHIELD:
						sqlQuery = "INSERT INTO items VALUES (\""+EscapeSql(level)+"\",\"0\",\"1\",\"0\")";
					break;

					case SKU_TNT:
						sqlQuery = "INSERT INTO items VALUES (\""+EscapeSql(level)+"\",\"0\",\"0\",\"1\")";
					break;
				default:
					break;
				}
				sql.ExecuteNonQuery(sqlQuery);
				
			}
		}
		
		//Doubles quotes so a value can be placed inside a quoted SQL literal or identifier
		private static string EscapeSql(string value)
		{
			return value == null ? string.Empty : value.Replace("'", "''").Replace("\"", "\"\"");
		}
		
		/// <summary>
		/// The only place displayFont is assigned.
		/// </summary>
		private void setMBFont(Font font){
			
			this.displayFont = font;
			
		}
		
		/// <summary>
		/// Picks the UI language: if the stored language is "None" or "ENG", it derives one from
		/// the system language and stores it; otherwise it applies the stored one. Both branches
		/// map the same language names to the same LanguageManager codes.
		/// </summary>
		private void Localize(){

			this.thisLanguageManager = LanguageManager.Instance;
			
			//Get Localized language (if exist return language)
			this.ingameLanguage = LangApi.getLanguage();
			
			//Check if ingame language is none
			if(this.ingameLanguage.Equals("None") || ingameLanguage.Equals("ENG")){
			
				//Get localized language by system
				switch (Application.systemLanguage.ToString())
				{
					// First run on a Slovak system: loads "sk-rSK" and stores "Slovak", so later
					// calls take the stored-language branch.
					case "Slovak":
						this.thisLanguageManager.ChangeLanguage("sk-rSK");
							
						// Stored names such as "English" are not "ENG", so from then on the else
						// branch applies the stored choice.
						LangApi.setLanguage("Slovak");
							
						this.setMBFont(this.defaultFont);
						break;
					// Japanese and Chinese do not call setMBFont, so displayFont keeps its earlier
					// value, which is null if no other language has set it.
					case "Japanese":
						this.thisLanguageManager.ChangeLanguage("ja-rJP");
							
						LangApi.setLanguage("Japanese");
						break;
					case "Chinese":
						this.thisLanguageManager.ChangeLanguage("zh-rCN");
							
						LangApi.setLanguage("Chinese");
						break;
					case "English":
						this.thisLanguageManager.ChangeLanguage("en");
							
						LangApi.setLanguage("English");
							
						this.setMBFont(this.defaultFont);
						break;
					case "Spanish":
						this.thisLanguageManager.ChangeLanguage("es");
							
						LangApi.setLanguage("Spanish");
							
						this.setMBFont(this.defaultFont);
						break;
					case "German":
						this.thisLanguageManager.ChangeLanguage("de");
							
						LangApi.setLanguage("German");
							
						this.setMBFont(this.defaultFont);
						break;
					case "French":
						this.thisLanguageManager.ChangeLanguage("fr");
							
						LangApi.setLanguage("French");
							
						this.setMBFont(this.defaultFont);
						break;
					case "Portuguese":
						this.thisLanguageManager.ChangeLanguage("pt-rBR");
							
						LangApi.setLanguage("Portuguese");
							
						this.setMBFont(this.defaultFont);
						break;
					default:
						this.thisLanguageManager.ChangeLanguage("en");
							
						LangApi.setLanguage("English");
							
						this.setMBFont(this.defaultFont);
						break;
					
				}
				
			}else{
				// Applies the stored language; unknown names fall back to English with the default
				// font.
				switch (ingameLanguage)
				{
					case "Slovak":
						this.thisLanguageManager.ChangeLanguage("sk-rSK");
							
						this.setMBFont(this.defaultFont);
						break;
					case "Japanese":
						this.thisLanguageManager.ChangeLanguage("ja-rJP");
						break;
					case "Chinese":
						this.thisLanguageManager.ChangeLanguage("zh-rCN");
						break;
					case "English":
						this.thisLanguageManager.ChangeLanguage("en");
							
						this.setMBFont(this.defaultFont);
						break;
					case "Spanish":
						this.thisLanguageManager.ChangeLanguage("es");
							
						this.setMBFont(this.defaultFont);
						break;
					case "German":
						this.thisLanguageManager.ChangeLanguage("de");
							
						this.setMBFont(this.defaultFont);
						break;
					case "French":
						this.thisLanguageManager.ChangeLanguage("fr");
							
						this.setMBFont(this.defaultFont);
						break;
					case "Portuguese":
						this.thisLanguageManager.ChangeLanguage("pt-rBR");
							
						this.setMBFont(this.defaultFont);
						break;
					default:
						this.thisLanguageManager.ChangeLanguage("en");
							
						this.setMBFont(this.defaultFont);
						break;
					
				}
			}
		}

	}
}
