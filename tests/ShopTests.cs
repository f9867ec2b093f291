/*
 * Tests the shop reached from the level popup: the money and items it shows, closing by its quit
 * button or the pad, and purchases through OpenIAB. OpenShop lets the start chain run, writes 250
 * gold and 7 diamonds, both encrypted, into the player row, clicks once, then taps Level0-0 and
 * Shop; PlayerCell reads one player column back and decrypts it.
 */
using System.Linq;
using CodenamePanda;
using CodenamePanda.Api;
using Jalvivio.Security;
using OnePF;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class ShopTests : GameFixture
	{
		private readonly AnoCrypt crypt = new AnoCrypt();

		private string PlayerCell(string column)
		{
			return crypt.Decrypt((string)new SqliteDatabase("config.db").ExecuteQuery("SELECT " + column + " FROM player").Rows[0][column]);
		}

		private void OpenShop()
		{
			Engine.Start("MainScene");
			Engine.Run(5f);
			// The money is written after the start chain and before the shop opens, and the shop
			// shows exactly these values.
			new SqliteDatabase("config.db").ExecuteNonQuery("UPDATE player SET gold = @p0, diamond = @p1", crypt.Encrypt("250"), crypt.Encrypt("7"));
			Click(new Vector2(600, 400));
			Example.Program.Tap("Level0-0");
			Example.Program.Tap("Shop");
			Engine.Run(0.5f);
		}

		[Fact]
		public void TheShopShowsThePlayersMoneyAndItemsAndClosesBackToTheMenu()
		{
			OpenShop();
			string screen = GUI.ScreenText();
			Assert.Contains("<size=40>250</size>", screen);
			Assert.Contains("<size=40>7</size>", screen);
			Assert.Contains("diamond_pack1", screen);
			Assert.Null(GameObject.Find("LevelSelector"));
			ClickOn("[quitButton]");
			Assert.True(GameObject.Find("ShopRoot") == null);
			Assert.NotNull(GameObject.Find("LevelSelector"));
		}

		[Fact]
		public void ThePadsBButtonClosesTheShop()
		{
			OpenShop();
			Input.SetJoystickNames("Gamepad");
			Press(KeyCode.JoystickButton1);
			Engine.Run(0.2f);
			Assert.True(GameObject.Find("ShopRoot") == null);
		}

		[Fact]
		public void AnUnpaidPurchaseChangesNothingAndAPaidPackAddsItsAmount()
		{
			OpenShop();
			ClickOn("[diamondPack1Image]");
			// An unpaid purchase leaves diamonds at 7; a paid diamond_pack1 adds one, 7 to 8, both
			// saved and on screen.
			Assert.Equal("7", PlayerCell("diamond"));

			OpenIAB.answerPaid = true;
			try { ClickOn("[diamondPack1Image]"); } finally { OpenIAB.answerPaid = false; }
			Assert.Equal("8", PlayerCell("diamond"));
			Assert.Contains("<size=40>8</size>", GUI.ScreenText());
		}

		[Fact]
		public void AdFreeIsStoredWithoutBeingConsumed()
		{
			OpenShop();
			Purchase consumed = null;
			System.Action<Purchase> onConsumed = p => consumed = p;
			OpenIABEventManager.consumePurchaseSucceededEvent += onConsumed;
			OpenIAB.answerPaid = true;
			try { ClickOn("[adFreeImage]"); }
			finally { OpenIAB.answerPaid = false; OpenIABEventManager.consumePurchaseSucceededEvent -= onConsumed; }
			// The ad-free purchase saves noads as "1" and raises no consume event.
			Assert.Equal("1", PlayerCell("noads"));
			Assert.Null(consumed);
		}
	}
}
