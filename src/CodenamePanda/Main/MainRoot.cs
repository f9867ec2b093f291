#define UNITY_ADS

using UnityEngine;
using strange.extensions.context.impl;
using UnityEngine.Advertisements;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

namespace CodenamePanda.Main {
	public class MainRoot : ContextView {

		private const string SKU_DETONATOR = "detonator";
		private const string SKU_SHIELD = "shield";
		private const string SKU_TNT = "tnt";
		private const string SKU_RESCUE = "rescue";
		private const string SKU_ADFREE = "adfree";
		private const string SKU_DIAMOND_PACK1 = "diamond_pack1";
		private const string SKU_DIAMOND_PACK2 = "diamond_pack2";
		private const string SKU_DIAMOND_PACK3 = "diamond_pack3";
		private const string SKU_GOLD_PACK1 = "gold_pack1";
		private const string SKU_GOLD_PACK2 = "gold_pack2";
		private const string SKU_GOLD_PACK3 = "gold_pack3";

		private void Awake() {
			#if UNITY_ADS
			bool testMode = false;
			string appId = "YOUR_UNITY_ADS_GAME_ID";
			string androidPublisherKey = "YOUR_ANDROID_PUBLISHER_KEY";
			if (Advertisement.isSupported) { 
				Advertisement.allowPrecache = true;
				Advertisement.debugLevel = Advertisement.DebugLevel.Error;
				Advertisement.Initialize(appId, testMode);
			} else {
				Debug.LogWarning("Unity Ads not supported on this platform");
			}
			#endif
		}

		private void Start() {
			OnePF.OpenIAB.mapSku(SKU_DETONATOR, OnePF.OpenIAB_Android.STORE_GOOGLE, SKU_DETONATOR);
			OnePF.OpenIAB.mapSku(SKU_DETONATOR, OnePF.OpenIAB_Android.STORE_AMAZON, SKU_DETONATOR);
			OnePF.OpenIAB.mapSku(SKU_DETONATOR, OnePF.OpenIAB_Android.STORE_SAMSUNG, "YOUR_SAMSUNG_ITEM_GROUP_ID/" + SKU_DETONATOR);
			OnePF.OpenIAB.mapSku(SKU_DETONATOR, OnePF.OpenIAB_iOS.STORE, SKU_DETONATOR);
			OnePF.OpenIAB.mapSku(SKU_DETONATOR, OnePF.OpenIAB_WP8.STORE, SKU_DETONATOR);
			OnePF.OpenIAB.mapSku(SKU_SHIELD, OnePF.OpenIAB_Android.STORE_GOOGLE, SKU_SHIELD);
			OnePF.OpenIAB.mapSku(SKU_SHIELD, OnePF.OpenIAB_Android.STORE_AMAZON, SKU_SHIELD);
			OnePF.OpenIAB.mapSku(SKU_SHIELD, OnePF.OpenIAB_Android.STORE_SAMSUNG, "YOUR_SAMSUNG_ITEM_GROUP_ID/" + SKU_SHIELD);
			OnePF.OpenIAB.mapSku(SKU_SHIELD, OnePF.OpenIAB_iOS.STORE, SKU_SHIELD);
			OnePF.OpenIAB.mapSku(SKU_SHIELD, OnePF.OpenIAB_WP8.STORE, SKU_SHIELD);
			OnePF.OpenIAB.mapSku(SKU_TNT, OnePF.OpenIAB_Android.STORE_GOOGLE, SKU_TNT);
			OnePF.OpenIAB.mapSku(SKU_TNT, OnePF.OpenIAB_Android.STORE_AMAZON, SKU_TNT);
			OnePF.OpenIAB.mapSku(SKU_TNT, OnePF.OpenIAB_Android.STORE_SAMSUNG, "YOUR_SAMSUNG_ITEM_GROUP_ID/" + SKU_TNT);
			OnePF.OpenIAB.mapSku(SKU_TNT, OnePF.OpenIAB_iOS.STORE, SKU_TNT);
			OnePF.OpenIAB.mapSku(SKU_TNT, OnePF.OpenIAB_WP8.STORE, SKU_TNT);
			OnePF.OpenIAB.mapSku(SKU_RESCUE, OnePF.OpenIAB_Android.STORE_GOOGLE, SKU_RESCUE);
			OnePF.OpenIAB.mapSku(SKU_RESCUE, OnePF.OpenIAB_Android.STORE_AMAZON, SKU_RESCUE);
			OnePF.OpenIAB.mapSku(SKU_RESCUE, OnePF.OpenIAB_Android.STORE_SAMSUNG, "YOUR_SAMSUNG_ITEM_GROUP_ID/" + SKU_RESCUE);
			OnePF.OpenIAB.mapSku(SKU_RESCUE, OnePF.OpenIAB_iOS.STORE, SKU_RESCUE);
			OnePF.OpenIAB.mapSku(SKU_RESCUE, OnePF.OpenIAB_WP8.STORE, SKU_RESCUE);
			OnePF.OpenIAB.mapSku(SKU_ADFREE, OnePF.OpenIAB_Android.STORE_GOOGLE, SKU_ADFREE);
			OnePF.OpenIAB.mapSku(SKU_ADFREE, OnePF.OpenIAB_Android.STORE_AMAZON, SKU_ADFREE);
			OnePF.OpenIAB.mapSku(SKU_ADFREE, OnePF.OpenIAB_Android.STORE_SAMSUNG, "YOUR_SAMSUNG_ITEM_GROUP_ID/" + SKU_ADFREE);
			OnePF.OpenIAB.mapSku(SKU_ADFREE, OnePF.OpenIAB_iOS.STORE, SKU_ADFREE);
			OnePF.OpenIAB.mapSku(SKU_ADFREE, OnePF.OpenIAB_WP8.STORE, SKU_ADFREE);
			OnePF.OpenIAB.mapSku(SKU_DIAMOND_PACK1, OnePF.OpenIAB_Android.STORE_GOOGLE, SKU_DIAMOND_PACK1);
			OnePF.OpenIAB.mapSku(SKU_DIAMOND_PACK1, OnePF.OpenIAB_Android.STORE_AMAZON, SKU_DIAMOND_PACK1);
			OnePF.OpenIAB.mapSku(SKU_DIAMOND_PACK1, OnePF.OpenIAB_Android.STORE_SAMSUNG, "YOUR_SAMSUNG_ITEM_GROUP_ID/" + SKU_DIAMOND_PACK1);
			OnePF.OpenIAB.mapSku(SKU_DIAMOND_PACK1, OnePF.OpenIAB_iOS.STORE, SKU_DIAMOND_PACK1);
			OnePF.OpenIAB.mapSku(SKU_DIAMOND_PACK1, OnePF.OpenIAB_WP8.STORE, SKU_DIAMOND_PACK1);
			OnePF.OpenIAB.mapSku(SKU_DIAMOND_PACK2, OnePF.OpenIAB_Android.STORE_GOOGLE, SKU_DIAMOND_PACK2);
			OnePF.OpenIAB.mapSku(SKU_DIAMOND_PACK2, OnePF.OpenIAB_Android.STORE_AMAZON, SKU_DIAMOND_PACK2);
			OnePF.OpenIAB.mapSku(SKU_DIAMOND_PACK2, OnePF.OpenIAB_Android.STORE_SAMSUNG, "YOUR_SAMSUNG_ITEM_GROUP_ID/" + SKU_DIAMOND_PACK2);
			OnePF.OpenIAB.mapSku(SKU_DIAMOND_PACK2, OnePF.OpenIAB_iOS.STORE, SKU_DIAMOND_PACK2);
			OnePF.OpenIAB.mapSku(SKU_DIAMOND_PACK2, OnePF.OpenIAB_WP8.STORE, SKU_DIAMOND_PACK2);
			OnePF.OpenIAB.mapSku(SKU_DIAMOND_PACK3, OnePF.OpenIAB_Android.STORE_GOOGLE, SKU_DIAMOND_PACK3);
			OnePF.OpenIAB.mapSku(SKU_DIAMOND_PACK3, OnePF.OpenIAB_Android.STORE_AMAZON, SKU_DIAMOND_PACK3);
			OnePF.OpenIAB.mapSku(SKU_DIAMOND_PACK3, OnePF.OpenIAB_Android.STORE_SAMSUNG, "YOUR_SAMSUNG_ITEM_GROUP_ID/" + SKU_DIAMOND_PACK3);
			OnePF.OpenIAB.mapSku(SKU_DIAMOND_PACK3, OnePF.OpenIAB_iOS.STORE, SKU_DIAMOND_PACK3);
			OnePF.OpenIAB.mapSku(SKU_DIAMOND_PACK3, OnePF.OpenIAB_WP8.STORE, SKU_DIAMOND_PACK3);
			OnePF.OpenIAB.mapSku(SKU_GOLD_PACK1, OnePF.OpenIAB_Android.STORE_GOOGLE, SKU_GOLD_PACK1);
			OnePF.OpenIAB.mapSku(SKU_GOLD_PACK1, OnePF.OpenIAB_Android.STORE_AMAZON, SKU_GOLD_PACK1);
			OnePF.OpenIAB.mapSku(SKU_GOLD_PACK1, OnePF.OpenIAB_Android.STORE_SAMSUNG, "YOUR_SAMSUNG_ITEM_GROUP_ID/" + SKU_GOLD_PACK1);
			OnePF.OpenIAB.mapSku(SKU_GOLD_PACK1, OnePF.OpenIAB_iOS.STORE, SKU_GOLD_PACK1);
			OnePF.OpenIAB.mapSku(SKU_GOLD_PACK1, OnePF.OpenIAB_WP8.STORE, SKU_GOLD_PACK1);
			OnePF.OpenIAB.mapSku(SKU_GOLD_PACK2, OnePF.OpenIAB_Android.STORE_GOOGLE, SKU_GOLD_PACK2);
			OnePF.OpenIAB.mapSku(SKU_GOLD_PACK2, OnePF.OpenIAB_Android.STORE_AMAZON, SKU_GOLD_PACK2);
			OnePF.OpenIAB.mapSku(SKU_GOLD_PACK2, OnePF.OpenIAB_Android.STORE_SAMSUNG, "YOUR_SAMSUNG_ITEM_GROUP_ID/" + SKU_GOLD_PACK2);
			OnePF.OpenIAB.mapSku(SKU_GOLD_PACK2, OnePF.OpenIAB_iOS.STORE, SKU_GOLD_PACK2);
			OnePF.OpenIAB.mapSku(SKU_GOLD_PACK2, OnePF.OpenIAB_WP8.STORE, SKU_GOLD_PACK2);
			OnePF.OpenIAB.mapSku(SKU_GOLD_PACK3, OnePF.OpenIAB_Android.STORE_GOOGLE, SKU_GOLD_PACK3);
			OnePF.OpenIAB.mapSku(SKU_GOLD_PACK3, OnePF.OpenIAB_Android.STORE_AMAZON, SKU_GOLD_PACK3);
			OnePF.OpenIAB.mapSku(SKU_GOLD_PACK3, OnePF.OpenIAB_Android.STORE_SAMSUNG, "YOUR_SAMSUNG_ITEM_GROUP_ID/" + SKU_GOLD_PACK3);
			OnePF.OpenIAB.mapSku(SKU_GOLD_PACK3, OnePF.OpenIAB_iOS.STORE, SKU_GOLD_PACK3);
			OnePF.OpenIAB.mapSku(SKU_GOLD_PACK3, OnePF.OpenIAB_WP8.STORE, SKU_GOLD_PACK3);

			context = new MainContext(this);

			PlayGamesPlatform.Activate();
		}

	}

}
