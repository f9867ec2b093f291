/*
 * Runs the in-game store screen: it lists seven store products on two pages, buys them through
 * OpenIAB, credits diamonds, gold or ad removal, and logs each sale to Google Analytics. Awake
 * loads the player's balances from an encrypted SQLite row and subscribes to the billing events,
 * and Start picks the language and calls OpenIAB.init. Billing then runs as a chain of callbacks:
 * billing supported leads to an inventory query, the inventory fills the title and price labels,
 * and a purchase success credits the player. OnGUI draws the screen every frame, and Update moves
 * a gamepad selection index that OnGUI turns into keyboard focus.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Globalization;
using strange.extensions.mediation.impl;
using SmartLocalization;
using CodenamePanda;
using Jalvivio.Security;
using CodenamePanda.Api;
using OnePF;
using CodenamePanda.Shop;

namespace CodenamePanda.Shop {
	/// <summary>
	/// A strange-ioc View whose state is split between immediate-mode drawing in OnGUI and OpenIAB
	/// callbacks that change the label, balance and noads fields OnGUI reads.
	/// </summary>
	public class ShopView : View {

		#region Global Variables
		
		/// <summary>
		/// Product IDs sent to the store. They also serve as GUI control names, so focusing a
		/// button by SKU depends on these strings staying unique.
		/// </summary>
		private const string SKU_ADFREE="adfree";
		private const string SKU_DIAMOND_PACK1="diamond_pack1";
		private const string SKU_DIAMOND_PACK2="diamond_pack2";
		private const string SKU_DIAMOND_PACK3="diamond_pack3";
		private const string SKU_GOLD_PACK1="gold_pack1";
		private const string SKU_GOLD_PACK2="gold_pack2";
		private const string SKU_GOLD_PACK3="gold_pack3";

		/// <summary>
		/// Injected shared config that receives the new diamond and gold totals after each credited
		/// purchase.
		/// </summary>
		[Inject]
		public ICommonConfig commonConfig {get; set;}

		/// <summary>
		/// Gamepad wrapper polled in Update and checked in OnGUI; PadCount() &gt; 0 turns on the
		/// controller navigation and focus.
		/// </summary>
		private PadController padC = new PadController();
		/// <summary>
		/// Page 0 holds six products and page 1 holds only gold pack 3; OnGUI shows the next button
		/// only while currentPage &lt; numberOfPages - 1.
		/// </summary>
		private int numberOfPages = 2;
		/// <summary>
		/// Level-selector object, hidden while the shop is open and re-enabled when the player
		/// leaves the shop.
		/// </summary>
		private GameObject scene;
		
		/// <summary>
		/// Zero-based page index; pad navigation and the back/next buttons both change it.
		/// </summary>
		private int currentPage;
		
		/// <summary>
		/// Button textures are assigned into the shared skin just before each button is drawn,
		/// because the quit, page and product buttons all use the same button style.
		/// </summary>
		public Texture2D quitButton,quitButtonPressed;
		public Texture2D backButton,backButtonPressed;
		public Texture2D nextButton,nextButtonPressed;
		public Texture2D shopButton, shopButtonPressed, shopButtonFocused;
		
		/// <summary>
		/// Product artwork drawn as labels over the empty product buttons.
		/// </summary>
		public Texture2D adFreeImage;
		public Texture2D diamondPack1Image;
		public Texture2D diamondPack2Image;
		public Texture2D diamondPack3Image;
		public Texture2D goldPack1Image;
		public Texture2D goldPack2Image;
		public Texture2D goldPack3Image;
		
		public Texture2D detonatorImage;
		public Texture2D shieldImage;
		public Texture2D tntImage;
		
		/// <summary>
		/// Icons shown beside the diamond and gold balances in the bottom bar.
		/// </summary>
		public Texture2D diamondCounter;
		public Texture2D goldCounter;
		
		public Texture2D titleBar;
		public Texture2D counterBar;

		/// <summary>
		/// Design resolution passed to GUISizer; every Rect in OnGUI is in these 1280x800 units.
		/// </summary>
		private float referenceWidth = 1280f;
		private float referenceHeight = 800f;
		/// <summary>
		/// Time of the last pad move; a new move is accepted only after more than 0.25 s, so a held
		/// stick steps once per quarter second.
		/// </summary>
		private float scrollTime;
		
		// Tha current GUI skin
		private GUISkin skin;
		
		/// <summary>
		/// Holds the last billing status or error text.
		/// </summary>
		private string _label = string.Empty;
		/// <summary>
		/// Product titles from the store with the app-name suffix removed. purchaseSucceededEvent
		/// also pulls each pack's amount out of these titles.
		/// </summary>
		private string _adfreelabel = string.Empty;
		private string desc_adfreelabel = string.Empty;
		private string _diamondpackage1label = string.Empty;
		private string desc_diamondpackage1label = string.Empty;
		private string _diamondpackage2label = string.Empty;
		private string desc_diamondpackage2label = string.Empty;
		private string _diamondpackage3label = string.Empty;
		private string desc_diamondpackage3label = string.Empty;
		private string _goldpackage1label = string.Empty;
		private string desc_goldpackage1label = string.Empty;
		private string _goldpackage2label = string.Empty;
		private string desc_goldpackage2label = string.Empty;
		private string _goldpackage3label = string.Empty;
		private string desc_goldpackage3label = string.Empty;
		
		/// <summary>
		/// Localized price strings from the store, for example a currency sign followed by a
		/// number. convertCurrency drops the first character to turn them into analytics prices.
		/// </summary>
		private string price_adfreelabel = string.Empty;
		private string price_diamondpackage1label = string.Empty;
		private string price_diamondpackage2label = string.Empty;
		private string price_diamondpackage3label = string.Empty;
		private string price_goldpackage1label = string.Empty;
		private string price_goldpackage2label = string.Empty;
		private string price_goldpackage3label = string.Empty;
		
		
		private OnePF.SkuDetails adfreeDetail;
		
		/// <summary>
		/// Asset handlers whose Supply returns the new total after crediting; they are assigned in
		/// the Inspector.
		/// </summary>
		[SerializeField]
		private Adfree _playerAdfree;
		
		/// <summary>
		/// Balances kept as display strings: loaded decrypted in Awake, and replaced from
		/// commonConfig after each purchase.
		/// </summary>
		private string diamondAmount="0";
		[SerializeField]
		private DiamondPack _playerDiamondPack;
		
		private string goldAmount="0";
		[SerializeField]
		private GoldPack _playerGoldPack;

		/// <summary>
		/// Analytics component found by the "GAv3" tag; it must exist in the scene or Awake fails
		/// on the null result.
		/// </summary>
		private GoogleAnalyticsV3 googleAnalytics;
		
		/// <summary>
		/// Stored language choice; "None" or "ENG" makes Start fall back to the system language.
		/// </summary>
		private string ingameLanguage = "None";
		private CodenamePanda.Api.LanguageApi LangApi = new CodenamePanda.Api.LanguageApi();

		/// <summary>
		/// Pad selection index: 0..2 is the top row and 3..5 the bottom row of page 0, and 6 is the
		/// single item on page 1, in the same order as the SKU constants.
		/// </summary>
		private int shopOptionSelected;
		private float rotAngle = 45.0f;

		/// <summary>
		/// Set when A is already held as the shop opens, so the release of that press is swallowed
		/// and doesn't buy the focused item.
		/// </summary>
		private bool padAdown;
		
		/// <summary>
		/// Encrypts the device ID for the database lookup and decrypts the stored balance columns.
		/// </summary>
		private Jalvivio.Security.AnoCrypt crypt = new Jalvivio.Security.AnoCrypt();
		private string isoCurrencySymbol = "EUR";

		/// <summary>
		/// Becomes true once the store reports billing support; IsInitialized exposes it.
		/// </summary>
		private bool _isInitialized;
		private bool _processingPayment;
		private Vector2 pivotPoint;
		/// <summary>
		/// 1 means ad removal is owned; it comes from the database and is set again when the
		/// ad-free purchase succeeds.
		/// </summary>
		private int noads;
		/// <summary>
		/// Latest inventory from the store; purchase handlers read currency codes from it, so they
		/// need queryInventorySucceededEvent to have run first.
		/// </summary>
		private Inventory myInv;
		private LanguageManager thisLanguageManager;
		private GameObject adMob;
		/// <summary>
		/// Ad view taken from the level-selector object; the ad-free purchase uses it to hide the
		/// banner.
		/// </summary>
		private GoogleMobileAdsView googleMobileAdsView;
		#endregion
		
		#region MonoBehaviour Methods
		/// <summary>
		/// Runs before Start, so the saved balances and event subscriptions are in place before
		/// billing starts in Start.
		/// </summary>
		void Awake() {

			// The currency code for the current region replaces the "EUR" default.
			if(RegionInfo.CurrentRegion != null) 
				isoCurrencySymbol = RegionInfo.CurrentRegion.ISOCurrencySymbol;

			GameObject googleAnalyticsSingleton = GameObject.FindGameObjectWithTag("GAv3");
			googleAnalytics = googleAnalyticsSingleton.GetComponent<GoogleAnalyticsV3>();
			
			ingameLanguage = LangApi.getLanguage();
			
			/** Billing stuff **/
			OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
			// Every billing callback is wired here and removed in OnDestroy, so a destroyed shop
			// stops reacting to store events.
			OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
			OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
			OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
			OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
			OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
			OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
			OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
			OpenIABEventManager.restoreSucceededEvent += restoreSucceededEvent;
			OpenIABEventManager.transactionRestoredEvent += transactionRestoredEvent;

			// The player row is keyed by the encrypted device ID, so the same encryption has to be
			// used wherever that row is written.
			string uniqueId = crypt.Encrypt (SystemInfo.deviceUniqueIdentifier);

			SqliteDatabase sql = new SqliteDatabase("config.db");
			// Doubling single quotes keeps the encrypted ID inside the SQL string literal; a null
			// ID becomes an empty string.
			string query = "SELECT * FROM 'player' WHERE guid = '" + (uniqueId ?? string.Empty).Replace("'", "''") + "'";
			
			DataTable dt = sql.ExecuteQuery(query);
			// n stays 0 when the decrypted noads text isn't an integer, so a bad value reads as
			// "ads not removed".
			int n = 0;

			// With no matching row the balances stay "0" and noads stays 0; with several rows, the
			// last one wins.
			foreach (DataRow row in dt.Rows) {
				int.TryParse(crypt.Decrypt((string)row["noads"]), out n);

				noads = n;

				// Balances are shown exactly as decrypted and are not parsed.
				diamondAmount = crypt.Decrypt((string)row["diamond"]);
				goldAmount = crypt.Decrypt((string)row["gold"]);
			}
			
			// Records one screen view each time the shop is created.
			googleAnalytics.LogScreen("Shop Window");
		}

		/// <summary>
		/// Unsubscribes the static OpenIAB events so they don't keep calling into a destroyed view.
		/// </summary>
		void OnDestroy() {
			/** Billing stuff (unsubscribe **/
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
		/// Order matters: the pad and language are set up first, then the level selector is hidden,
		/// and OpenIAB.init comes last so the billing callbacks it fires find the scene and skin
		/// already in place.
		/// </summary>
		protected override void Start () {
			base.Start();

			// Unlocks an achievement through the games-services singleton every time the shop
			// starts.
			GamesServicesManager.Instance.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER");

			// The pad is read once here to catch a button still held from the previous screen.
			padC.Start ();
			if (padC.isDown (ControllerButtons.BUTA)){
				padAdown = true;
			}
			thisLanguageManager = LanguageManager.Instance;

			/** Initalise Google Analytics V3 **/
			GameObject googleAnalyticsSingleton = GameObject.FindGameObjectWithTag("GAv3");
			googleAnalytics = googleAnalyticsSingleton.GetComponent<GoogleAnalyticsV3>();
			
			// "None" or "ENG" means no explicit choice was made: the system language picks the
			// locale and is also saved through LangApi. For example, a German system gives locale
			// "de" and saves "German".
			if (ingameLanguage.Equals("None") || ingameLanguage.Equals ("ENG")) {
				// Any system language not listed falls back to English and is saved as English.
				switch (Application.systemLanguage.ToString ()) {
				case ("Slovak"):
					thisLanguageManager.ChangeLanguage ("sk-rSK");
					LangApi.setLanguage ("Slovak");
					break;
				case ("Japanese"):
					thisLanguageManager.ChangeLanguage ("ja-rJP");
					LangApi.setLanguage ("Japanese");
					break;
				case ("Chinese"):
					thisLanguageManager.ChangeLanguage ("zh-rCN");
					LangApi.setLanguage ("Chinese");
					break;
				case ("English"):
					thisLanguageManager.ChangeLanguage ("en");
					LangApi.setLanguage ("English");
					break;
				case ("Spanish"):
					thisLanguageManager.ChangeLanguage ("es");
					LangApi.setLanguage ("Spanish");
					break;
				case ("German"):
					thisLanguageManager.ChangeLanguage ("de");
					LangApi.setLanguage ("German");
					break;
				case ("French"):
					thisLanguageManager.ChangeLanguage ("fr");
					LangApi.setLanguage ("French");
					break;
				case ("Portuguese"):
					thisLanguageManager.ChangeLanguage ("pt-rBR");
					LangApi.setLanguage ("Portuguese");
					break;
				default:
					thisLanguageManager.ChangeLanguage ("en");
					LangApi.setLanguage ("English");
					break;
				}
			} else {
				// A saved language just selects the matching locale; unknown values show English
				// without changing what is saved.
				switch (ingameLanguage) {
				case("Slovak"):
					thisLanguageManager.ChangeLanguage ("sk-rSK");
					break;
				case("Japanese"):
					thisLanguageManager.ChangeLanguage ("ja-rJP");
					break;
				case("Chinese"):
					thisLanguageManager.ChangeLanguage ("zh-rCN");
					break;
				case("English"):
					thisLanguageManager.ChangeLanguage ("en");
					break;
				case("Spanish"):
					thisLanguageManager.ChangeLanguage ("es");
					break;		
				case("German"):
					thisLanguageManager.ChangeLanguage ("de");
					break;	
				case("French"):
					thisLanguageManager.ChangeLanguage ("fr");
					break;	
				case("Portuguese"):
					thisLanguageManager.ChangeLanguage ("pt-rBR");
					LangApi.setLanguage ("Portuguese");
					break;
				default:
					thisLanguageManager.ChangeLanguage ("en");
					break;
				}
			}
			
			// The level selector is found by tag and hidden, so this code requires the object to
			// be active when the shop starts; FindGameObjectWithTag doesn't return inactive
			// objects.
			scene = GameObject.FindGameObjectWithTag ("LevelSelector");
			scene.SetActive (false);

			// Read after SetActive(false); GetComponent still works on an inactive object.
			googleMobileAdsView = scene.GetComponent<GoogleMobileAdsView>();

			// Loads the skin for the shop; OnGUI assigns it and changes its button backgrounds in
			// place.
			skin = (GUISkin)Resources.Load("Shop/ShopGUISkin", typeof(GUISkin)) as GUISkin;
			
			// Public key for the Google store, passed through options.storeKeys for purchase
			// verification.
			string publicKey = "GOOGLE_PLAY_PUBLIC_KEY_PLACEHOLDER";
			
			Options options = new Options(); 
			// Allows up to 20 s to check the inventory and 10 s for store discovery.
			options.checkInventoryTimeoutMs = 20000; 
			options.discoveryTimeoutMs = 10000;
			// Turns off checking inventory during store discovery.
			options.checkInventory = false; 
			// VERIFY_EVERYTHING has OpenIAB verify purchases for every store.
			options.verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING; 
			// Store preference order, from the Google Android store down to the iOS and Windows
			// Phone stores.
			options.prefferedStoreNames = new string[] { OpenIAB_Android.STORE_GOOGLE, OpenIAB_Android.STORE_SAMSUNG, OpenIAB_Android.STORE_AMAZON, OpenIAB_Android.STORE_YANDEX, OpenIAB_iOS.STORE, OpenIAB_WP8.STORE };
			options.storeKeys.Add(OpenIAB_Android.STORE_GOOGLE, publicKey); 
			
			// A bit more about the flow: 
			//          1. OpenIAB.init 
			//          2. billingSupportedEvent => queryInventory 
			//          3. queryInventorySucceededEvent => purchaseProduct 
			//          4. purchaseSucceededEvent 
			options.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT; 
			// Starts the asynchronous billing setup; the result comes back through
			// billingSupportedEvent or billingNotSupportedEvent.
			OpenIAB.init(options);
		}

		/// <summary>
		/// If A is held when the app regains focus, its next release is swallowed too.
		/// </summary>
		void OnApplicationFocus () {
			if (padC.isDown (ControllerButtons.BUTA)){
				padAdown = true;
			}
		}
		
		/// <summary>
		/// The pad is polled every frame, and navigation runs only while at least one pad is
		/// connected.
		/// </summary>
		void Update () {
			padC.Update ();
			
			if(padC.PadCount() > 0) {
				handleControllerInput();
			}
		}
		
		/// <summary>
		/// Only the first matching branch runs each frame, in this order: B exits, then left,
		/// right, up and down (stick or D-pad), then A buys. Stick input counts only when the other
		/// axis stays under 0.5, so diagonals are ignored.
		/// </summary>
		private void handleControllerInput () {
			// The stick's left/right axis; the next line reads its up/down axis.
			float x = padC.getAnalog (ControllerAnalogs.LEFTX);
			float y = padC.getAnalog (ControllerAnalogs.LEFTY);
			// Leaving the shop shows the level selector again, then disables and destroys the
			// whole ShopRoot hierarchy, this view included.
			if (padC.isReleased (ControllerButtons.BUTB)) {
				scene.SetActive(true);
				GameObject root = GameObject.Find ("ShopRoot");
				root.SetActive(false);
				Destroy(root);
			} else if (Mathf.Abs (y) < 0.5f && x < -0.5f || padC.isReleased(ControllerButtons.LEFT)) {
				// Left moves one cell left within a row. 0 and 3 are left edges and don't move,
				// and 6 goes back to 2 on page 0.
				if(Time.time-scrollTime>0.25f) {
					scrollTime = Time.time;
					// Example: from 5, Left gives 4; from 6, Left gives 2 and currentPage drops
					// from 1 to 0.
					switch (shopOptionSelected) {
					case 1:case 2:case 4:
						shopOptionSelected--;
						break;
					case 5:
						shopOptionSelected--;
						break;
					case 6:
						shopOptionSelected = 2;
						currentPage--;
						break;
					default:
						break;
					}
				}
			} else if (Mathf.Abs (y) < 0.5f && x > 0.5f || padC.isReleased(ControllerButtons.RIGHT)) {
				// Right moves one cell right. The last item of either row (2 or 5) jumps to 6 on
				// page 1, and 6 doesn't move.
				if(Time.time-scrollTime>0.25f) {
					scrollTime = Time.time;
					switch (shopOptionSelected) {
					case 0:case 1:case 3:case 4:
						shopOptionSelected++;
						break;
					// From 5, Right gives 6 and currentPage goes from 0 to 1.
					case 5:
						shopOptionSelected++;
						currentPage++;
						break;
					case 2:
						shopOptionSelected = 6;
						currentPage++;
						break;
					default:
						break;
					}
				}
			} else if (Mathf.Abs (x) < 0.5f && y < -0.5f || padC.isReleased(ControllerButtons.UP)) {
					// In this code a negative stick Y is treated as up. Up moves 3, 4 or 5 to 0, 1
					// or 2; the top row and item 6 don't move.
					if(Time.time-scrollTime>0.25f) {
						scrollTime = Time.time;
						switch (shopOptionSelected) {
						case 3:case 4:case 5:
						
							shopOptionSelected -= 3;
							break;
						default:
							break;
						}
					}
			} else if (Mathf.Abs (x) < 0.5f && y > 0.5f || padC.isReleased(ControllerButtons.DOWN)) {
			
								// Down moves 0, 1 or 2 to 3, 4 or 5; the bottom row and item 6
								// don't move.
								if(Time.time-scrollTime>0.25f)
								{
									scrollTime = Time.time;
									switch(shopOptionSelected)
									{
									case 0:case 1:case 2:
										shopOptionSelected += 3;
										break;
									default:
										break;
									}
								}
				}
				else if((padC.isReleased(ControllerButtons.BUTA)))
				{
					// The first A release after the shop opens with A held only clears the flag.
					// Later releases buy the selected SKU.
					if (padAdown)
							padAdown = false;
					else
					{
							// Maps the selection index to its SKU in the same order as the
							// constants; any other index does nothing.
							switch(shopOptionSelected)
							{
					case 0:
						purchaseProduct(SKU_ADFREE,string.Empty);
						break;
					case 1:
						purchaseProduct(SKU_DIAMOND_PACK1,string.Empty);
						break;
					case 2:
						purchaseProduct(SKU_DIAMOND_PACK2,string.Empty);
						break;
					case 3:
						purchaseProduct(SKU_DIAMOND_PACK3,string.Empty);
						break;
					case 4:
						purchaseProduct(SKU_GOLD_PACK1,string.Empty);
						break;
					case 5:
						purchaseProduct(SKU_GOLD_PACK2,string.Empty);
						break;
					case 6:
						purchaseProduct(SKU_GOLD_PACK3,string.Empty);
						break;
					default:
						break;
							}
					}
				}
		}
		#region GUI code
		
		/// <summary>
		/// Draws in layers each frame: title and counter bars, quit and page buttons, the empty
		/// product buttons, then the artwork and text labels over them, and finally the focus for
		/// the pad selection. Areas drawn later sit on top.
		/// </summary>
		public void OnGUI() {
			
			// Scales the layout from 1280x800 design units to the screen. GUISizer.offset and
			// scale are used below to stretch the bars to the real screen edges.
			GUISizer.BeginGUI (referenceWidth, referenceHeight, true);
			
			// Assigning the shop skin makes the background changes below apply to this skin
			// object.
			GUI.skin = skin;

			/** UI for the Title bar **/
			GUILayout.BeginArea(new Rect((-GUISizer.offset.x/GUISizer.scale), (-GUISizer.offset.y/GUISizer.scale), Screen.width/GUISizer.scale, 200), titleBar, skin.customStyles[0]);
			// Flexible space on both sides centres the localized shop title in the bar.
			GUILayout.BeginHorizontal();
				GUILayout.FlexibleSpace();
				GUILayout.Label("<color=orange><size=60>" + thisLanguageManager.GetTextValue("HeroPanda.shop") +"</size></color>",GUILayout.Width(180),GUILayout.Height(90));
				GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			GUILayout.EndArea();

			/** UI for the Diamond/Gold Counter Bar **/
			GUILayout.BeginArea(new Rect((-GUISizer.offset.x/GUISizer.scale), (690 + GUISizer.offset.y/GUISizer.scale), Screen.width/GUISizer.scale, 140), counterBar);
				// The counter row is centred both ways by flexible space around it.
				GUILayout.FlexibleSpace();
				GUILayout.BeginHorizontal();
				GUILayout.FlexibleSpace();
				GUILayout.Label(diamondCounter,GUILayout.Width(50),GUILayout.Height(50));
				GUILayout.Label("<color=orange><size=40>" + diamondAmount +"</size></color>",GUILayout.Width(150),GUILayout.Height(50));
				GUILayout.Label(goldCounter,GUILayout.Width(50),GUILayout.Height(50));
				GUILayout.Label("<color=orange><size=40>" + goldAmount +"</size></color>",GUILayout.Width(150),GUILayout.Height(50));
				GUILayout.FlexibleSpace();
				GUILayout.EndHorizontal();
				GUILayout.FlexibleSpace();
			GUILayout.EndArea();

			/** UI for the back/X button **/
			GUILayout.BeginArea (new Rect((1130 + GUISizer.offset.x/GUISizer.scale),0,150, 150));
				
				
			// The quit button's background is set just before the quit button is drawn; later
			// buttons set their own.
			GUI.skin.button.normal.background = quitButton;
			GUI.skin.button.active.background = quitButtonPressed;
			// The close button does the same teardown as the B button on the pad.
			if (GUILayout.Button("",GUILayout.Width(150),GUILayout.Height(150))) 
				{
					scene.SetActive(true);
					GameObject root = GameObject.Find ("ShopRoot");
					root.SetActive(false);
					Destroy(root);
				}
			GUILayout.EndArea ();
			
			// The back and next arrows share one full-width row, with flexible space pushing next
			// to the right edge.
			GUILayout.BeginArea (new Rect(0, 350, 1280, 200));
			
				GUILayout.BeginHorizontal();
				// Back appears only after page 0 and next only before the last page, so
				// currentPage stays between 0 and numberOfPages - 1 through these buttons.
				if(currentPage > 0)
				{
					GUI.skin.button.normal.background = backButton;
					GUI.skin.button.active.background = backButtonPressed;
					if (GUILayout.Button("",GUILayout.Width(180),GUILayout.Height(150))) 
					{
						currentPage--;
					}
				}
				GUILayout.FlexibleSpace();
				if(currentPage < numberOfPages-1)
				{
					GUI.skin.button.normal.background = nextButton;
					GUI.skin.button.active.background = nextButtonPressed;
					if (GUILayout.Button("",GUILayout.Width(180),GUILayout.Height(150)))
					{
						currentPage++;
					}
				}
				GUILayout.EndHorizontal();
			GUILayout.EndArea ();
			
			// All product buttons share these textures, and the focused texture is what marks the
			// pad selection.
			GUI.skin.button.normal.background = shopButton;
			GUI.skin.button.active.background = shopButtonPressed;
			GUI.skin.button.focused.background = shopButtonFocused;
			
			/** Load the dash buttons for shop items **/
			if(currentPage == 0)
			{
				GUILayout.BeginArea (new Rect(190,100,900, 250));
					GUILayout.BeginHorizontal();
						// When ads are already removed, the price text is replaced every frame,
						// overriding any store price written later.
						if(noads==1)
						{
							price_adfreelabel = "Already purchased.";
						}
						// The control names match the SKUs so the pad switch at the end of OnGUI
						// can focus the button by SKU.
						GUI.SetNextControlName(SKU_ADFREE);
						if(GUILayout.Button("",GUILayout.Width(276),GUILayout.Height(267)))
						{
							purchaseProduct(SKU_ADFREE,string.Empty);
						}
						GUILayout.FlexibleSpace();
						GUI.SetNextControlName(SKU_DIAMOND_PACK1);
						if(GUILayout.Button("",GUILayout.Width(276),GUILayout.Height(267)))
						{
							purchaseProduct(SKU_DIAMOND_PACK1,string.Empty);
						}
						GUILayout.FlexibleSpace();
						GUI.SetNextControlName(SKU_DIAMOND_PACK2);
						if(GUILayout.Button("",GUILayout.Width(276),GUILayout.Height(267)))
						{
							purchaseProduct(SKU_DIAMOND_PACK2,string.Empty);
						}
					GUILayout.EndHorizontal();
				GUILayout.EndArea ();
				GUILayout.BeginArea (new Rect(190,400,900, 300));
					GUILayout.BeginHorizontal();
					GUI.SetNextControlName(SKU_DIAMOND_PACK3);
					if(GUILayout.Button("",GUILayout.Width(276),GUILayout.Height(267)))
					{
						purchaseProduct(SKU_DIAMOND_PACK3,string.Empty);
					}
					GUILayout.FlexibleSpace();
					GUI.SetNextControlName(SKU_GOLD_PACK1);
					if(GUILayout.Button("",GUILayout.Width(276),GUILayout.Height(267)))
					{
						purchaseProduct(SKU_GOLD_PACK1,string.Empty);
					}
					GUILayout.FlexibleSpace();
					GUI.SetNextControlName(SKU_GOLD_PACK2);
					if(GUILayout.Button("",GUILayout.Width(276),GUILayout.Height(267)))
					{
						purchaseProduct(SKU_GOLD_PACK2,string.Empty);
					}
					GUILayout.EndHorizontal();
				GUILayout.EndArea ();

			}
			
			if(currentPage == 1)
			{
				// Page 1 has one product, placed in the first slot of the top row.
				GUILayout.BeginArea (new Rect(190,100,900, 250));
					GUILayout.BeginHorizontal();
						GUI.SetNextControlName(SKU_GOLD_PACK3);
						if(GUILayout.Button("",GUILayout.Width(276),GUILayout.Height(267)))
						{
							purchaseProduct(SKU_GOLD_PACK3,string.Empty);
						}
						GUILayout.FlexibleSpace();
					GUILayout.EndHorizontal();
				GUILayout.EndArea ();
				
			}
			
			if(currentPage == 0)
			{
				// The artwork areas start 100 units right of the buttons and use 300-wide slots,
				// so each image falls inside its 276-wide button.
				GUILayout.BeginArea (new Rect(290,140,800, 250));
					GUILayout.BeginHorizontal();
						GUILayout.Label(adFreeImage,GUILayout.Width(300),GUILayout.Height(200));
						GUILayout.FlexibleSpace();
						GUILayout.Label(diamondPack1Image,GUILayout.Width(300),GUILayout.Height(200));
						GUILayout.FlexibleSpace();
						GUILayout.Label(diamondPack2Image,GUILayout.Width(300),GUILayout.Height(200));
					GUILayout.EndHorizontal();
				GUILayout.EndArea ();
				
				GUILayout.BeginArea (new Rect(290,440,800, 250));
					GUILayout.BeginHorizontal();
					GUILayout.Label(diamondPack3Image,GUILayout.Width(300),GUILayout.Height(200));
					GUILayout.FlexibleSpace();
					GUILayout.Label(goldPack1Image,GUILayout.Width(300),GUILayout.Height(200));
					GUILayout.FlexibleSpace();
					GUILayout.Label(goldPack2Image,GUILayout.Width(300),GUILayout.Height(200));
					GUILayout.EndHorizontal();
				GUILayout.EndArea ();
				
			}
			
			if(currentPage == 1)
			{
				GUILayout.BeginArea (new Rect(290,140,800, 250));
					GUILayout.BeginHorizontal();
						GUILayout.Label(goldPack3Image,GUILayout.Width(300),GUILayout.Height(200));
						GUILayout.FlexibleSpace();
					GUILayout.EndHorizontal();
				GUILayout.EndArea ();
				
			}
			
			/** Shop Area labels **/
			if(currentPage == 0)
			{
				// The title label is drawn above each button, and the price label is drawn further
				// down the same button.
				GUILayout.BeginArea (new Rect(220,120,900, 250));
					GUILayout.BeginHorizontal();
						// Owning ad removal also replaces the ad-free title every frame, including
						// the order text set by purchaseSucceededEvent.
						if(noads==1)
						{
							_adfreelabel = "Already purchased Remove Ads.";
						}
						GUILayout.Label(_adfreelabel,GUILayout.Width(276),GUILayout.Height(50));
						GUILayout.FlexibleSpace();
						GUILayout.Label(_diamondpackage1label,GUILayout.Width(276),GUILayout.Height(50));
						GUILayout.FlexibleSpace();
						GUILayout.Label(_diamondpackage2label,GUILayout.Width(276),GUILayout.Height(50));
					GUILayout.EndHorizontal();
				GUILayout.EndArea ();
				GUILayout.BeginArea (new Rect(230,270,900, 250));
					GUILayout.BeginHorizontal();
						// Prices use rich-text tags for colour and size; until the inventory
						// arrives they are empty strings.
						GUILayout.Label("<color=orange><size=40>" + price_adfreelabel +"</size></color>",GUILayout.Width(276),GUILayout.Height(80));
						GUILayout.FlexibleSpace();
						GUILayout.Label("<color=orange><size=40>" + price_diamondpackage1label +"</size></color>",GUILayout.Width(276),GUILayout.Height(80));
						GUILayout.FlexibleSpace();
						GUILayout.Label("<color=orange><size=40>" + price_diamondpackage2label +"</size></color>",GUILayout.Width(276),GUILayout.Height(80));
					GUILayout.EndHorizontal();
				GUILayout.EndArea ();
			}
			
			if(currentPage == 1)
			{
				GUILayout.BeginArea (new Rect(220,120,900, 250));
				GUILayout.BeginHorizontal();
				GUILayout.Label(_goldpackage3label,GUILayout.Width(276),GUILayout.Height(50));
				GUILayout.FlexibleSpace();
				GUILayout.EndHorizontal();
				GUILayout.EndArea ();
				GUILayout.BeginArea (new Rect(230,270,900, 250));
				GUILayout.BeginHorizontal();
				GUILayout.Label("<color=orange><size=40>" + price_goldpackage3label +"</size></color>",GUILayout.Width(276),GUILayout.Height(80));
				GUILayout.FlexibleSpace();
				GUILayout.EndHorizontal();
				GUILayout.EndArea ();
			}
			
			if(currentPage ==0)
			{
				GUILayout.BeginArea (new Rect(220,395,900, 250));
					GUILayout.BeginHorizontal();
					GUILayout.Label(_diamondpackage3label,GUILayout.Width(276),GUILayout.Height(100));
					GUILayout.FlexibleSpace();
					GUILayout.Label(_goldpackage1label,GUILayout.Width(276),GUILayout.Height(100));
					GUILayout.FlexibleSpace();
					GUILayout.Label(_goldpackage2label,GUILayout.Width(276),GUILayout.Height(100));
					GUILayout.EndHorizontal();
				GUILayout.EndArea ();
				GUILayout.BeginArea (new Rect(230,570,900, 250));
					GUILayout.BeginHorizontal();
					GUILayout.Label("<color=orange><size=40>" + price_diamondpackage3label +"</size></color>",GUILayout.Width(276),GUILayout.Height(80));
					GUILayout.FlexibleSpace();
					GUILayout.Label("<color=orange><size=40>" + price_goldpackage1label +"</size></color>",GUILayout.Width(276),GUILayout.Height(80));
					GUILayout.FlexibleSpace();
					GUILayout.Label("<color=orange><size=40>" + price_goldpackage2label +"</size></color>",GUILayout.Width(276),GUILayout.Height(80));
					GUILayout.EndHorizontal();
				GUILayout.EndArea ();
			}
			
			if(currentPage ==1)
			{
				
			}
			//GUI Controller Support - set the focus on the right element
			GUI.SetNextControlName("DUMMY_FOCUS");
			// This off-screen named label gives a focus target that matches no product, so
			// focusing it clears the highlight when no pad is connected.
			GUI.Label (new Rect (-100, -100, 1, 1), string.Empty);
			
			// Keyboard focus follows shopOptionSelected only while a pad is connected, which
			// lights up the button's focused texture.
			if (padC.PadCount()>0){
				
				switch(shopOptionSelected)
				{
				case 0:
					GUI.FocusControl(SKU_ADFREE);
					break;
				case 1:
					GUI.FocusControl(SKU_DIAMOND_PACK1);
					break;
				case 2:
					GUI.FocusControl(SKU_DIAMOND_PACK2);
					break;
				case 3:
					GUI.FocusControl(SKU_DIAMOND_PACK3);
					break;
				case 4:
					GUI.FocusControl(SKU_GOLD_PACK1);
					break;
				case 5:
					GUI.FocusControl(SKU_GOLD_PACK2);
					break;
				case 6:
					GUI.FocusControl(SKU_GOLD_PACK3);
					break;
				default:
					GUI.FocusControl("DUMMY_FOCUS");
					break;
				}
			} else {
				GUI.FocusControl ("DUMMY_FOCUS");
			}
			
			// Closes the scaling started by GUISizer.BeginGUI; every area above must be closed
			// before this.
			GUISizer.EndGUI ();
			
		}
		
		
		#endregion


		/// <summary>
		/// Returns true for any payload, so the check in purchaseSucceededEvent lets every purchase
		/// through.
		/// </summary>
		private bool VerifyDeveloperPayload(string developerPayload) {
			return true;
		}

		/// <summary>
		/// Step two of the billing flow: marks billing as ready and asks the store for details of
		/// all seven SKUs, which arrive in queryInventorySucceededEvent.
		/// </summary>
		private void billingSupportedEvent() {
			_isInitialized = true;
			OpenIAB.queryInventory(new[] { SKU_ADFREE, SKU_DIAMOND_PACK1, SKU_DIAMOND_PACK2, SKU_DIAMOND_PACK3, SKU_GOLD_PACK1, SKU_GOLD_PACK2, SKU_GOLD_PACK3 });
		}

		/// <summary>
		/// Nothing is shown or logged when billing isn't supported; the labels stay empty.
		/// </summary>
		private void billingNotSupportedEvent(string error) {
		}

		/// <summary>
		/// Stores the inventory for later currency lookups, fills each product's title, description
		/// and price, then consumes leftover consumable purchases.
		/// </summary>
		private void queryInventorySucceededEvent(Inventory inventory) {
			myInv = inventory;
			// A null inventory leaves every label as it was, and myInv stays null.
			if(inventory != null) {

				// Each GetSkuDetails result is used directly, so every queried SKU has to be in
				// the inventory with details.
				_adfreelabel = removeAppTitle (inventory.GetSkuDetails(SKU_ADFREE).Title);
				desc_adfreelabel = inventory.GetSkuDetails(SKU_ADFREE).Description;
				price_adfreelabel = inventory.GetSkuDetails(SKU_ADFREE).Price;

				_diamondpackage1label = removeAppTitle (inventory.GetSkuDetails(SKU_DIAMOND_PACK1).Title);
				desc_diamondpackage1label = inventory.GetSkuDetails(SKU_DIAMOND_PACK1).Description;
				price_diamondpackage1label = inventory.GetSkuDetails(SKU_DIAMOND_PACK1).Price;

				_diamondpackage2label = removeAppTitle (inventory.GetSkuDetails(SKU_DIAMOND_PACK2).Title);
				desc_diamondpackage2label = inventory.GetSkuDetails(SKU_DIAMOND_PACK2).Description;
				price_diamondpackage2label = inventory.GetSkuDetails(SKU_DIAMOND_PACK2).Price;

				desc_diamondpackage3label = inventory.GetSkuDetails(SKU_DIAMOND_PACK3).Description;

				_diamondpackage3label = removeAppTitle (inventory.GetSkuDetails(SKU_DIAMOND_PACK3).Title);
				desc_diamondpackage3label = inventory.GetSkuDetails(SKU_DIAMOND_PACK3).Description;
				price_diamondpackage3label = inventory.GetSkuDetails(SKU_DIAMOND_PACK3).Price;

				desc_goldpackage1label = inventory.GetSkuDetails(SKU_GOLD_PACK1).Description;

				_goldpackage1label = removeAppTitle (inventory.GetSkuDetails(SKU_GOLD_PACK1).Title);
				desc_goldpackage1label = inventory.GetSkuDetails(SKU_GOLD_PACK1).Description;
				price_goldpackage1label = inventory.GetSkuDetails(SKU_GOLD_PACK1).Price;

				_goldpackage2label = removeAppTitle (inventory.GetSkuDetails(SKU_GOLD_PACK2).Title);
				desc_goldpackage2label = inventory.GetSkuDetails(SKU_GOLD_PACK2).Description;
				price_goldpackage2label = inventory.GetSkuDetails(SKU_GOLD_PACK2).Price;

				_goldpackage3label = removeAppTitle (inventory.GetSkuDetails(SKU_GOLD_PACK3).Title);
				desc_goldpackage3label = inventory.GetSkuDetails(SKU_GOLD_PACK3).Price;
				price_goldpackage3label = inventory.GetSkuDetails(SKU_GOLD_PACK3).Price;

				// Any owned purchase other than ad removal and "level_unlock" is consumed, so a
				// diamond or gold pack left unconsumed can be bought again.
				List<Purchase> allPurchases = inventory.GetAllPurchases();
				for (int i = 0; i < allPurchases.Count; ++i) {
					// Ad removal and "level_unlock" are kept because ownership of those is what
					// lasts.
					if (allPurchases[i].Sku != SKU_ADFREE && allPurchases[i].Sku != "level_unlock") {
						OpenIAB.consumeProduct(allPurchases[i]);
					}
				}
			}
		}

		/// <summary>
		/// The store's error text is stored; the view doesn't draw _label.
		/// </summary>
		private void queryInventoryFailedEvent(string error) {
			_label = error;
		}

		/// <summary>
		/// Credits the bought SKU, updates the balance shown, logs an item, a transaction and an
		/// event to analytics, and consumes the pack. Ad removal isn't consumed, so it stays owned.
		/// </summary>
		private void purchaseSucceededEvent(Purchase purchase) {

			string asset = string.Empty;

			// Runs the payload check before anything is credited; a false result would return
			// without touching any state.
			if (!VerifyDeveloperPayload(purchase.DeveloperPayload)) {
				return;
			}

			// An SKU not in this switch credits nothing and is not consumed.
			switch (purchase.Sku) {
				case SKU_ADFREE:

				// The banner is hidden at once, and noads = 1 makes OnGUI show the ad-free item as
				// purchased.
				googleMobileAdsView.hideBanner();

				noads = 1;
				_adfreelabel = "PURCHASED: Remove Ad ORDER ID:" + purchase.OrderId.ToString();
				// Records ad removal through the Inspector-assigned handler.
				_playerAdfree.Supply(1);

				// The item price comes from the store price text through convertCurrency, and the
				// currency code from the stored inventory, so myInv has to be set.
				googleAnalytics.LogItem(new ItemHitBuilder()
				                        .SetTransactionID(purchase.OrderId)
				                        .SetName("Remove Ads")
				                        .SetSKU(SKU_ADFREE)                //  SKU is required
				                        .SetCategory("Ad-Free")
				                        .SetPrice(convertCurrency(price_adfreelabel))
				                        .SetQuantity(1L)                    //  Quantity is required
				                        .SetCurrencyCode(myInv.GetSkuDetails(SKU_ADFREE).CurrencyCode));


				// The revenue logged for the transaction equals the item price because quantity is
				// always 1.
				googleAnalytics.LogTransaction(new TransactionHitBuilder()
				                               .SetTransactionID(purchase.OrderId)
				                               .SetAffiliation("In-Game Store")
				                               .SetRevenue(convertCurrency(price_adfreelabel))
				                               .SetCurrencyCode(myInv.GetSkuDetails(SKU_ADFREE).CurrencyCode));

				googleAnalytics.LogEvent("In-Game Store", "Purchase", "Remove Ads", 1);



				break;
			case SKU_DIAMOND_PACK1:

				// On a phone platform the amount credited is taken from the product title; in the
				// editor a fixed amount is used so purchases can be tested.
				if(IsDevice())
				{
					// Keeps only digits and dots from the title, for example "20 Diamonds" gives
					// "20". The result must be a plain integer string for Convert.ToInt32.
					asset = Regex.Replace(_diamondpackage1label,"[^.0-9]","");
					// Supply returns the new total, which becomes the shared balance.
					commonConfig.playerDiamonds = _playerDiamondPack.Supply(Convert.ToInt32(asset));
				}
				else
				{
					commonConfig.playerDiamonds = _playerDiamondPack.Supply(20);
				}

				// Updates the diamond counter drawn by OnGUI.
				diamondAmount = commonConfig.playerDiamonds.ToString();

				googleAnalytics.LogItem(new ItemHitBuilder()
				                        .SetTransactionID(purchase.OrderId)
				                        .SetName("Diamond Pack 1")
				                        .SetSKU(SKU_DIAMOND_PACK1)                //  SKU is required
				                        .SetCategory("Virtual Currency")
				                        .SetPrice(convertCurrency(price_diamondpackage1label))
				                        .SetQuantity(1L)                    //  Quantity is required
				                        .SetCurrencyCode(myInv.GetSkuDetails(SKU_DIAMOND_PACK1).CurrencyCode));


				googleAnalytics.LogTransaction(new TransactionHitBuilder()
				                               .SetTransactionID(purchase.OrderId)
				                               .SetAffiliation("In-Game Store")
				                               .SetRevenue(convertCurrency(price_diamondpackage1label))
				                               .SetCurrencyCode(myInv.GetSkuDetails(SKU_DIAMOND_PACK1).CurrencyCode));
				googleAnalytics.LogEvent("In-Game Store", "Purchase", "Diamond Pack 1", 1);

				// Consuming the pack lets the same SKU be bought again; the result comes back in
				// the consume callbacks.
				OpenIAB.consumeProduct(purchase);

				break;
			// Same steps as pack 1, using pack 2's title; the editor amount is 70.
			case SKU_DIAMOND_PACK2:

				if(IsDevice())
				{
					asset = Regex.Replace(_diamondpackage2label,"[^.0-9]","");
					commonConfig.playerDiamonds = _playerDiamondPack.Supply(Convert.ToInt32(asset));
				}
				else
				{
					commonConfig.playerDiamonds = _playerDiamondPack.Supply(70);
				}

				diamondAmount = commonConfig.playerDiamonds.ToString();
				
				googleAnalytics.LogItem(new ItemHitBuilder()
				                        .SetTransactionID(purchase.OrderId)
				                        .SetName("Diamond Pack 2")
				                        .SetSKU(SKU_DIAMOND_PACK2)                //  SKU is required
				                        .SetCategory("Virtual Currency")
				                        .SetPrice(convertCurrency(price_diamondpackage2label))
				                        .SetQuantity(1L)                    //  Quantity is required
				                        .SetCurrencyCode(myInv.GetSkuDetails(SKU_DIAMOND_PACK2).CurrencyCode));



				googleAnalytics.LogTransaction(new TransactionHitBuilder()
				                               .SetTransactionID(purchase.OrderId)
				                               .SetAffiliation("In-Game Store")
				                               .SetRevenue(convertCurrency(price_diamondpackage2label))
				                               .SetCurrencyCode(myInv.GetSkuDetails(SKU_DIAMOND_PACK2).CurrencyCode));

				googleAnalytics.LogEvent("In-Game Store", "Purchase", "Diamond Pack 2", 1);



				OpenIAB.consumeProduct(purchase);

				break;
			// Same steps again for pack 3; the editor amount is 130.
			case SKU_DIAMOND_PACK3:

				if(IsDevice())
				{
					asset = Regex.Replace(_diamondpackage3label,"[^.0-9]","");
					commonConfig.playerDiamonds = _playerDiamondPack.Supply(Convert.ToInt32(asset));
				}
				else
				{
					commonConfig.playerDiamonds = _playerDiamondPack.Supply(Convert.ToInt32(130));
				}
				
				diamondAmount = commonConfig.playerDiamonds.ToString();
		
				googleAnalytics.LogItem(new ItemHitBuilder()
				                        .SetTransactionID(purchase.OrderId)
				                        .SetName("Diamond Pack 3")
				                        .SetSKU(SKU_DIAMOND_PACK3)                //  SKU is required
				                        .SetCategory("Virtual Currency")
				                        .SetPrice(convertCurrency(price_diamondpackage3label))
				                        .SetQuantity(1L)                    //  Quantity is required
				                        .SetCurrencyCode(myInv.GetSkuDetails(SKU_DIAMOND_PACK3).CurrencyCode));



				googleAnalytics.LogTransaction(new TransactionHitBuilder()
				                               .SetTransactionID(purchase.OrderId)
				                               .SetAffiliation("In-Game Store")
				                               .SetRevenue(convertCurrency(price_diamondpackage3label))
				                               .SetCurrencyCode(myInv.GetSkuDetails(SKU_DIAMOND_PACK3).CurrencyCode));
				googleAnalytics.LogEvent("In-Game Store", "Purchase", "Diamond Pack 3", 1);
				OpenIAB.consumeProduct(purchase);

				break;
			// Gold packs follow the diamond pattern but credit _playerGoldPack and
			// commonConfig.playerGold. In the editor every gold pack gives 5000.
			case SKU_GOLD_PACK1:

				if(IsDevice())
				{
					asset = Regex.Replace(_goldpackage1label,"[^.0-9]","");	
					commonConfig.playerGold = _playerGoldPack.Supply(Convert.ToInt32(asset));
				}
				else
				{
					commonConfig.playerGold = _playerGoldPack.Supply(5000);
				}

				goldAmount = commonConfig.playerGold.ToString();

				googleAnalytics.LogItem(new ItemHitBuilder()
				                        .SetTransactionID(purchase.OrderId)
				                        .SetName("Gold Pack 1")
				                        .SetSKU(SKU_GOLD_PACK1)                //  SKU is required
				                        .SetCategory("Virtual Currency")
				                        .SetPrice(convertCurrency(price_goldpackage1label))
				                        .SetQuantity(1L)                    //  Quantity is required
				                        .SetCurrencyCode(myInv.GetSkuDetails(SKU_GOLD_PACK1).CurrencyCode));



				googleAnalytics.LogTransaction(new TransactionHitBuilder()
				                               .SetTransactionID(purchase.OrderId)
				                               .SetAffiliation("In-Game Store")
				                               .SetRevenue(convertCurrency(price_goldpackage1label))
				                               .SetCurrencyCode(myInv.GetSkuDetails(SKU_GOLD_PACK1).CurrencyCode));
				googleAnalytics.LogEvent("In-Game Store", "Purchase", "Gold Pack 1", 1);
				OpenIAB.consumeProduct(purchase);

				break;
			case SKU_GOLD_PACK2:

				if(IsDevice())
				{
					asset = Regex.Replace(_goldpackage2label,"[^.0-9]","");
					commonConfig.playerGold = _playerGoldPack.Supply(Convert.ToInt32(asset));
				}
				else
				{
					commonConfig.playerGold = _playerGoldPack.Supply(5000);
				}
				
				goldAmount = commonConfig.playerGold.ToString();
				
				googleAnalytics.LogItem(new ItemHitBuilder()
				                        .SetTransactionID(purchase.OrderId)
				                        .SetName("Gold Pack 2")
				                        .SetSKU(SKU_GOLD_PACK2)                //  SKU is required
				                        .SetCategory("Virtual Currency")
				                        .SetPrice(convertCurrency(price_goldpackage2label))
				                        .SetQuantity(1L)                    //  Quantity is required
				                        .SetCurrencyCode(myInv.GetSkuDetails(SKU_GOLD_PACK2).CurrencyCode));



				googleAnalytics.LogTransaction(new TransactionHitBuilder()
				                               .SetTransactionID(purchase.OrderId)
				                               .SetAffiliation("In-Game Store")
				                               .SetRevenue(convertCurrency(price_goldpackage2label))
				                               .SetCurrencyCode(myInv.GetSkuDetails(SKU_GOLD_PACK2).CurrencyCode));
				googleAnalytics.LogEvent("In-Game Store", "Purchase", "Gold Pack 2", 1);
				OpenIAB.consumeProduct(purchase);

				break;
			case SKU_GOLD_PACK3:

				if(IsDevice())
				{
					asset = Regex.Replace(_goldpackage3label,"[^.0-9]","");
					commonConfig.playerGold = _playerGoldPack.Supply(Convert.ToInt32(asset));
				}
				else
				{
					commonConfig.playerGold = _playerGoldPack.Supply(5000);
				}
				
				goldAmount = commonConfig.playerGold.ToString();
				
				googleAnalytics.LogItem(new ItemHitBuilder()
				                        .SetTransactionID(purchase.OrderId)
				                        .SetName("Gold Pack 3")
				                        .SetSKU(SKU_GOLD_PACK3)                //  SKU is required
				                        .SetCategory("Virtual Currency")
				                        .SetPrice(convertCurrency(price_goldpackage3label))
				                        .SetQuantity(1L)                    //  Quantity is required
				                        .SetCurrencyCode(myInv.GetSkuDetails(SKU_GOLD_PACK3).CurrencyCode));



				googleAnalytics.LogTransaction(new TransactionHitBuilder()
				                               .SetTransactionID(purchase.OrderId)
				                               .SetAffiliation("In-Game Store")
				                               .SetRevenue(convertCurrency(price_goldpackage3label))
				                               .SetCurrencyCode(myInv.GetSkuDetails(SKU_GOLD_PACK3).CurrencyCode));
				googleAnalytics.LogEvent("In-Game Store", "Purchase", "Gold Pack 3", 1);
				OpenIAB.consumeProduct(purchase);

					break;
			}

			// Reached after any SKU, handled or not.
			_processingPayment = false;

		}

		/// <summary>
		/// Logs the failure with the message as the action, the raw device ID as the label and the
		/// error code as the value, and keeps the message in _label.
		/// </summary>
		private void purchaseFailedEvent(int errorCode, string errorMessage) {

			googleAnalytics.LogEvent("Purchase Failed", errorMessage, SystemInfo.deviceUniqueIdentifier, (long)errorCode);

			_label = "Purchase Failed: " + errorMessage;
		}

		/// <summary>
		/// Only records the status text; crediting already happened before consumeProduct was
		/// called.
		/// </summary>
		private void consumePurchaseSucceededEvent(Purchase purchase) {
			_label = "CONSUMED: " + purchase.ToString();
		}

		private void consumePurchaseFailedEvent(string error) {
			_label = "Consume Failed: " + error;
		}

		/// <summary>
		/// True only for the iPhone, Android and Windows Phone players, so editor and desktop runs
		/// use simulated purchases.
		/// </summary>
		private bool IsDevice() {
			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WP8Player) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// The single entry point for buying, used by both the pad A button and the GUI buttons.
		/// </summary>
		public void purchaseProduct(string sku, string developerPayload="") {
			if (!IsDevice()) {
				// Off a device, a purchase built from the SKU and payload is serialized and sent
				// to the OpenIAB event manager's OnPurchaseSucceeded, as if the store had
				// confirmed it, so the crediting code can be tested without a store.
				OpenIAB.EventManager.SendMessage("OnPurchaseSucceeded", Purchase.CreateFromSku(sku, developerPayload).Serialize());
				return;
			}

			// On a device the real store flow starts, and the result comes back as
			// purchaseSucceededEvent or purchaseFailedEvent.
			OpenIAB.purchaseProduct(sku, developerPayload);
		}

		/// <summary>
		/// Restore callbacks do nothing, so ad removal reappears only through the noads value
		/// loaded from the database.
		/// </summary>
		private void restoreSucceededEvent() {
		}

		private void transactionRestoredEvent(string sku) {
		}
		#endregion

		/// <summary>
		/// Cuts the title at the app-name suffix the store adds in parentheses, for example "20
		/// Diamonds (…)" becomes "20 Diamonds " with the trailing space kept.
		/// </summary>
		public string removeAppTitle(string title)
		{
			int index = title.IndexOf("(Hero Panda Bomber)");
			
			// Only a match after position 0 trims; a title that starts with the suffix, or has
			// none (IndexOf returns -1), is returned as is.
			if (index > 0)
				title = title.Substring(0, index);

			return title;
		}
		
		/// <summary>
		/// Turns a store price such as "€1.99" into 1.99 by dropping the first character, taken to
		/// be the currency sign, and parsing the rest with the current culture's number format.
		/// </summary>
		public double convertCurrency(string price)
		{
			// An empty price becomes "0". Removing its first character leaves an empty string, so
			// TryParse fails and the result is 0.
			if (price.Equals(string.Empty))
				price = "0";

			double cost = 0;
			// A price with the symbol after the number, or with more than one leading character,
			// fails to parse and gives 0.
			Double.TryParse (price.Remove (0, 1), out cost);
			return cost;
		}

		/// <summary>
		/// Reports whether billingSupportedEvent has run, meaning the store is ready for inventory
		/// and purchases.
		/// </summary>
		public bool IsInitialized() {
			return _isInitialized;
		}
	}
}
