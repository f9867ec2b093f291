/*
 * Shows a purchase popup that unlocks the game's levels, and hides the "Unlocker" object once the
 * unlock is stored. Start registers the OpenIAB handlers and initializes the store. It then reads
 * the player's levelsUnlocked value from config.db, looking the row up by the encrypted device id.
 * Clicking the object sets the flag that makes OnGUI draw the modal window. The billing-supported
 * event queries the inventory, and the inventory result fills in the price label. A successful
 * purchase writes the unlock, opens the first level through worldView, and hides the Unlocker.
 */
using UnityEngine;
using System.Data;
using CodenamePanda.Api;
using OnePF;
using Jalvivio.Security;

namespace CodenamePanda.Menu
{
	public class UnlockerView : MonoBehaviour {
		
		/// <summary>
		/// This one id is used as the store sku, as the mapped iOS sku, as the only inventory query
		/// and as the only purchase this view handles.
		/// </summary>
		private const string SKU_LEVELS = "level_unlock";
		
		/// <summary>
		///  Scaling References
		/// </summary>
		private float referenceWidth = 1280;
		private float referenceHeight = 800;
		
		private string desc_UnlockLabel = string.Empty;
		/// <summary>
		/// Stays empty until an inventory query succeeds, so until then the purchase button is
		/// drawn without text.
		/// </summary>
		private string price_UnlockLabel = string.Empty;

		public Texture2D gray;

		public Texture2D quitButton;
		public Texture2D quitButtonPressed;
		public Texture2D background;
		/// <summary>
		/// OnMouseDown sets this flag. The quit button and the purchase button clear it. OnGUI
		/// draws the popup only while it is true.
		/// </summary>
		bool unlockerPopUpShown;
		Rect unlockerRect;

		public WorldWrapperView worldView;

		AnoCrypt crypt = new AnoCrypt();
		
		bool _isInitialized;
		bool _processingPayment;
		
		/// <summary>
		/// Holds the last inventory received, which can be null.
		/// </summary>
		Inventory myInv;
		
		void OnEnable() {
			OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
			OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
			OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
		}
		
		void OnDisable() {
			// Remove all event handlers
			OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
			OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
			OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		}
		
		void Start() {

			OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
			OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
			OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;

			OpenIAB.mapSku(SKU_LEVELS, OpenIAB_iOS.STORE, SKU_LEVELS);
			
			// Query Google Play or Amazon Store for inventory, setting public key / timeout if required
			string key =   "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
			
			Options opt = new Options();
			// The inventory timeout is 20 s and the discovery timeout is 10 s. Because
			// checkInventory is false, init does not check the inventory itself;
			// billingSupportedEvent queries it later.
			opt.checkInventoryTimeoutMs = 20000;
			opt.discoveryTimeoutMs = 10000;
			opt.checkInventory = false;
			opt.verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING;
			opt.prefferedStoreNames = new string[] {OpenIAB_Android.STORE_GOOGLE, OpenIAB_Android.STORE_AMAZON, OpenIAB_Android.STORE_YANDEX, OpenIAB_iOS.STORE, OpenIAB_WP8.STORE};
			opt.storeKeys.Add(OpenIAB_Android.STORE_GOOGLE, key);
			OpenIAB.init(opt);


			
			// Defaults to "NO", so when no player row matches the device, the Unlocker stays
			// active.
			string levelsUnlocked = "NO";
			string _guid = crypt.Encrypt(SystemInfo.deviceUniqueIdentifier);
			SqliteDatabase sql = new SqliteDatabase("config.db");
			// Single quotes in the encrypted id are doubled so that it stays inside the SQL string
			// literal.
			string strSQL = "SELECT levelsUnlocked FROM `player` WHERE guid = '"+_guid.Replace("'", "''")+"' LIMIT 1 ";
			DataTable result = sql.ExecuteQuery(strSQL);
			foreach(DataRow dRow in result.Rows){
				levelsUnlocked = crypt.Decrypt((string)dRow["levelsUnlocked"]);
			}
			GameObject unlocker;
			unlocker = GameObject.Find("Unlocker");
			// The object is deactivated only when the decrypted value is exactly "YES". Any other
			// value leaves it active.
			unlocker.SetActive(levelsUnlocked == "YES" ? false : true);

		}

		void OnMouseDown()
		{
			// Everything is divided by GUISizer.scale, and both the width and the height come from
			// the screen height. For example, at 1280x800 with scale 1 this gives x 384, y 80,
			// width 760 and height 640.
			unlockerRect = new Rect(Screen.width/GUISizer.scale * 0.3f,Screen.height/GUISizer.scale * 0.1f ,Screen.height/GUISizer.scale * 0.95f,Screen.height / GUISizer.scale * 0.8f);
			unlockerPopUpShown = true;
		}

		public void OnGUI()
		{		
			GUISizer.BeginGUI(referenceWidth,referenceHeight,false);
			if( unlockerPopUpShown)
			{		
				
				GUI.skin.window.normal.background = background;
				GUI.skin.window.onNormal.background = background;
				// A full-screen gray texture is drawn behind the modal window so that the scene
				// underneath is covered.
				GUI.DrawTexture(new Rect(0, 0,Screen.currentResolution.width/GUISizer.scale,Screen.currentResolution.height/GUISizer.scale), gray);
				
				// The window may move the rect, so the rect it returns is kept for the next frame.
				unlockerRect = GUI.ModalWindow(1,unlockerRect,doUnlockPurchaseWindow,string.Empty);
			}
			
			GUISizer.EndGUI();
		}
				
		private void doUnlockPurchaseWindow(int id)
		{			
			GUI.skin.label.normal.textColor = Color.white;
			GUI.skin.button.normal.background = quitButton;
			GUI.skin.button.active.background = quitButtonPressed;
			GUI.SetNextControlName("DUMMY_FOCUS");

			GUI.Label(new Rect(-100,-100,1,1),string.Empty);
			
			// The close button is 110x110 and sits at 87% of the window width.
			if (GUI.Button(new Rect(unlockerRect.width*0.87f , 10, 110, 110), string.Empty))
			{
				unlockerPopUpShown = false;
			}


			// The area starts at 75% of the window height and is 30% tall. The two flexible spaces
			// center the button horizontally.
			GUILayout.BeginArea(new Rect(0,unlockerRect.height * 0.75f, unlockerRect.width, unlockerRect.height * 0.3f));
				GUILayout.BeginHorizontal();
				GUILayout.FlexibleSpace();
			
			GUI.skin.button.fontSize = 45;


			// These textures are loaded from Resources every time the window is drawn.
			GUI.skin.button.normal.background = Resources.Load("UI/Base/but1depres", typeof(Texture2D)) as Texture2D;
			GUI.skin.button.active.background = Resources.Load("UI/Base/but1pres", typeof(Texture2D)) as Texture2D;
			GUI.skin.button.focused.background = Resources.Load("UI/Base/but1focus", typeof(Texture2D)) as Texture2D;
			if (GUILayout.Button(price_UnlockLabel,GUILayout.Width(345), GUILayout.Height(120))) {
				purchaseProduct(SKU_LEVELS);
				// The popup closes as soon as the purchase starts, whatever the outcome of the
				// purchase.
				unlockerPopUpShown = false;
			}
			GUILayout.FlexibleSpace();
				GUILayout.EndHorizontal();
			GUILayout.EndArea();
			


			// The shared skin's button backgrounds are cleared so that these textures do not carry
			// over to buttons drawn elsewhere.
			GUI.skin.button.normal.background = null;
			GUI.skin.button.active.background = null;
			GUI.skin.button.focused.background = null;
		}	
		
		private bool VerifyDeveloperPayload(string developerPayload) {
			return true;
		}
				
		// Billing supported event
		void billingSupportedEvent() {
			// Only after billing is reported supported is the inventory queried for the level sku.
			_isInitialized = true;
			// Query inventory from Google Play / Amazon Market / Nokia Store / iOS Store
			OpenIAB.queryInventory(new string[] {SKU_LEVELS});
		}
		
		
		// Billing not supported event
		
		void billingNotSupportedEvent(string error) {
		}
		
		// Query inventory succeeded event
		void queryInventorySucceededEvent(Inventory inventory) {
			myInv = inventory;
			// A null inventory is still stored in myInv, but the labels keep their previous text.
			if(inventory != null) {
				desc_UnlockLabel =  inventory.GetSkuDetails(SKU_LEVELS).Description;
				price_UnlockLabel =  inventory.GetSkuDetails(SKU_LEVELS).Price;
			}
		}
		
		// Query inventory failed event
		void queryInventoryFailedEvent(string error) {
		}
		
		// Purchase succeeded event
		void purchaseSucceededEvent(Purchase purchase) {
			
			string nDiamonds = string.Empty;
			
			if (!VerifyDeveloperPayload(purchase.DeveloperPayload)) {
				return;
			}
			
			
			// Any other sku skips the unlock and only clears _processingPayment.
			if (purchase.Sku == SKU_LEVELS) {
							
				SqliteDatabase wrData = new SqliteDatabase("config.db");
				string _guid = crypt.Encrypt(SystemInfo.deviceUniqueIdentifier);
				// Writes the encrypted "YES" that Start later decrypts and compares. The UPDATE
				// changes only an existing row for this device, so if there is no row, nothing is
				// stored.
				string wrQuery = "UPDATE 'player' SET levelsUnlocked='"+crypt.Encrypt("YES").Replace("'", "''")+"' WHERE guid = '"+_guid.Replace("'", "''")+"'";
				wrData.ExecuteNonQuery(wrQuery);
				worldView.openFirstLevel();

				GameObject unlocker;
				unlocker = GameObject.Find("Unlocker");

				// Unlike Start, this disables the collider and renderer but leaves the object
				// active.
				unlocker.collider.enabled = false;
				unlocker.transform.renderer.enabled = false;

				SmoothMousePan mousePan = Object.FindObjectOfType<SmoothMousePan>();
				// Light dimming in SmoothMousePan is turned off once the levels are unlocked.
				mousePan.shouldDimLight = false;
				
			}


			
			
			_processingPayment = false;
		}
		
		// Purchase failed event
		void purchaseFailedEvent(int errorCode, string errorMessage) {
		}
		
		// Consume purchase succeeded event
		void consumePurchaseSucceededEvent(Purchase purchase) {
		}
		
		// Consume purchase failed event
		void consumePurchaseFailedEvent(string error) {
		}
		
		// The method returns true if the plugin is running on device
		private bool IsDevice() {
			// Android, iPhone and WP8 players count as devices. Every other platform, including
			// the editor, returns false.
			if( Application.platform != RuntimePlatform.Android &&
			   Application.platform != RuntimePlatform.IPhonePlayer &&
			   Application.platform != RuntimePlatform.WP8Player ) {
				return false;
			}
			return true;
		}
		
		// Purchase the product
		// Sku is the product identifier
		// developerPayload is the string that will be returned with purchase information
		public void purchaseProduct(string sku, string developerPayload = "") {
			if( IsDevice() ) {
				OpenIAB.purchaseProduct(sku, developerPayload);
			} else {
				// Off device, a Purchase built from the sku and payload is sent to the event
				// manager as "OnPurchaseSucceeded", so the success path runs without contacting a
				// store.
				OpenIAB.EventManager.SendMessage("OnPurchaseSucceeded", Purchase.CreateFromSku(sku, developerPayload).Serialize() );
			}
		}
		
		// Restore succeeded event
		void restoreSucceededEvent() {
		}
		
		// Transaction restored event
		void transactionRestoredEvent(string sku) {
		}
	}
}
