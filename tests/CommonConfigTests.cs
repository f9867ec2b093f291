/*
 * Checks the common config that is read and written when ShopScene starts; each test restarts the
 * player and takes ICommonConfig from the first context. One test covers the player row made on a
 * fresh data folder and the world and setting values; the other covers a returning player's
 * encrypted values being read back.
 */
using CodenamePanda;
using CodenamePanda.Api;
using Jalvivio.Security;
using strange.extensions.context.impl;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class CommonConfigTests : GameFixture
	{
		private readonly AnoCrypt crypt = new AnoCrypt();

		private ICommonConfig Start()
		{
			Engine.Reset();
			// Otherwise a context left live from an earlier start would stay first, and the lookup
			// below would return its config.
			Context.firstContext = null;
			Engine.Start("ShopScene");
			return ((MVCSContext)Context.firstContext).injectionBinder.GetInstance<ICommonConfig>();
		}

		private DataRow PlayerRow()
		{
			DataTable rows = new SqliteDatabase("config.db").ExecuteQuery("SELECT * FROM player");
			Assert.Single(rows.Rows);
			return rows.Rows[0];
		}

		[Fact]
		public void AFreshStartCreatesThePlayerRowAndReadsConfigWorldsAndSettings()
		{
			ICommonConfig config = Start();

			Assert.Equal("0-0", config.levelCompleted);
			Assert.Equal(0, config.playerGold);
			Assert.Equal(0, config.playerDiamonds);
			Assert.Equal(crypt.Encrypt(SystemInfo.deviceUniqueIdentifier), PlayerRow()["guid"]);
			Assert.Equal(5, config.worlds.Count);
			Assert.Equal("bamboo", config.worlds[0].folder);
			Assert.Equal(10, config.worlds[4].levels.Count);
			Assert.Equal(4, config.worlds[0].levels[0].maxhp);
			Assert.Equal("Prefabs/Level/", config.prefabsLocation);
			Assert.Equal(2f, config.bombDetonationTime);
			Assert.Equal(5, config.precreatedBombsCount);
			Assert.Equal(7, config.levelHeight);
			Assert.Equal(180f, config.defaultLevelTimeSeconds);
			Assert.Equal("bomb", config.bombObject);
			Assert.True(config.musicOn);
			Assert.Equal("None", config.languagePreference);
		}

		[Fact]
		public void AReturningPlayerIsReadBackAndLastPlayedIsUpdated()
		{
			Start();
			// Values go in encrypted, as the game stores them. lastplayed is set to 1 so the next
			// start must overwrite it, and PlayerRow's single-row check shows that starting again
			// adds no second row.
			new SqliteDatabase("config.db").ExecuteNonQuery("UPDATE player SET gold = @p0, diamond = @p1, level_completed = @p2, lastplayed = 1",
				crypt.Encrypt("250"), crypt.Encrypt("7"), crypt.Encrypt("1-3"));

			ICommonConfig config = Start();

			Assert.Equal(250, config.playerGold);
			Assert.Equal(7, config.playerDiamonds);
			Assert.Equal("1-3", config.levelCompleted);
			Assert.True((double)PlayerRow()["lastplayed"] > 2400000);
		}
	}
}
