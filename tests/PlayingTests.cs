using System.Linq;
using CodenamePanda;
using CodenamePanda.Api;
using CodenamePanda.Game;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class PlayingTests : GameFixture
	{
		private static Transform Player { get { return Holder("PLAYER_HOLDER").GetChild(0); } }

		private static void Hold(KeyCode key, float seconds)
		{
			Input.SetKey(key, true);
			Engine.Run(seconds);
			Input.SetKey(key, false);
			Engine.Step();
		}

		private static void WalkTo(KeyCode key, System.Func<Vector3, bool> arrived)
		{
			Input.SetKey(key, true);
			for (int i = 0; i < 300 && !arrived(Player.position); i++) Engine.Step();
			Input.SetKey(key, false);
			Engine.Run(0.5f);
		}

		private static void Press(KeyCode key)
		{
			Input.SetKey(key, true);
			Engine.Step();
			Input.SetKey(key, false);
			Engine.Step();
		}

		[Fact]
		public void ABombPlacedWithSpaceBlowsUpTheBoxBesideItAndShowsThePickupUnderIt()
		{
			StartLevel("worlds/bamboo/level02");
			WalkTo(KeyCode.D, p => p.x >= 3);
			Press(KeyCode.Space);
			Assert.Equal(1, Holder("BOMBS_HOLDER").GetActiveChildCount());
			WalkTo(KeyCode.A, p => p.x <= 1);
			Engine.Run(3f);

			Assert.DoesNotContain(Holder("LEVEL_HOLDER").FindChildrenByTag("DestroyableCube"), t => t.position.x == 4 && t.position.z == 5);
			Transform speedItem = Holder("ITEMS_HOLDER").Cast<Transform>().First(t => t.name == "speed_item(Clone)");
			Assert.True(speedItem.GetChild(0).gameObject.activeSelf);
			Assert.Equal(0, Holder("BOMBS_HOLDER").GetActiveChildCount());
			Assert.Contains(new Vector3(4, 0, 5), Get<IPathFinder>().GetWaypointNetwork());

			float speed = Get<IPlayerModel>().speed;
			WalkTo(KeyCode.D, p => p.x >= 4);
			Assert.Null(GameObject.Find("speed_item(Clone)"));
			Assert.Equal(speed + 0.5f, Get<IPlayerModel>().speed);
			Assert.Equal(1, Get<ICollectablesModel>().speedCollectablesCount);
		}

		[Fact]
		public void KillingTheLastEnemyCompletesTheLevelAndSavesTheNextOneAsReached()
		{
			StartLevel("worlds/bamboo/level02");
			GameWorldLevel.currentWorldLevel = "0-1";
			GameWorldLevel.wincon = 0;
			System.Collections.Generic.List<UIState> states = new System.Collections.Generic.List<UIState>();
			Get<GlobalUIStatusSignal>().AddListener(states.Add);
			Transform enemy = Holder("NPC_HOLDER").GetChild(0);
			Get<CreateExplosionSignal>().Dispatch(enemy.position, false);
			Engine.Run(3f);

			Assert.Equal(0, Holder("NPC_HOLDER").childCount);
			Assert.Contains(UIState.LEVEL_COMPLETED, states);
			DataRow player = new SqliteDatabase("config.db").ExecuteQuery("SELECT level_completed FROM player").Rows[0];
			Assert.Equal("0-2", new Jalvivio.Security.AnoCrypt().Decrypt((string)player["level_completed"]));
		}

		[Fact]
		public void ExplosionsTakeTheLastHitPointsAndTheFailedLevelCanBeRevived()
		{
			GameWorldLevel.hp = 2;
			StartLevel("worlds/bamboo/level02");
			System.Collections.Generic.List<UIState> states = new System.Collections.Generic.List<UIState>();
			Get<GlobalUIStatusSignal>().AddListener(states.Add);
			Get<CreateExplosionSignal>().Dispatch(Player.position, false);
			Engine.Run(2f);
			Assert.Equal(1, GameWorldLevel.hp);
			Assert.DoesNotContain(UIState.LEVEL_FAILED, states);

			Get<CreateExplosionSignal>().Dispatch(Player.position, false);
			Engine.Run(3f);
			Assert.True(GameWorldLevel.hp <= 0);
			Assert.Contains(UIState.LEVEL_FAILED, states);

			Get<GlobalReviveSignal>().Dispatch();
			Engine.Step();
			Assert.Equal(2, GameWorldLevel.hp);
		}

		[Fact]
		public void AnEnemysTouchHurtsThePlayerUnlessTheShieldIsUp()
		{
			GameWorldLevel.hp = 3;
			StartLevel("worlds/bamboo/level02");
			Transform enemy = Holder("NPC_HOLDER").GetChild(0);
			enemy.position = Player.position;
			Engine.Step();
			Assert.Equal(2, GameWorldLevel.hp);

			Get<ICollectablesModel>().Collect(CollectableType.SHIELD_ITEM);
			Get<GlobalSetShieldSignal>().Dispatch();
			Engine.Step();
			Assert.True(Player.Find("Shield").gameObject.activeSelf);
			enemy.position = Player.position + new Vector3(5, 0, 0);
			Engine.Step();
			enemy.position = Player.position;
			Engine.Step();
			Assert.Equal(2, GameWorldLevel.hp);
		}

		[Fact]
		public void TheKeysMoveThePlayerFromTileToTileAlongTheFloor()
		{
			StartLevel("worlds/bamboo/level02");
			Hold(KeyCode.D, 1f);
			Engine.Run(1f);
			Assert.True(Player.position.x > 1.9f, Player.position.ToString());
			Assert.Equal(5, Player.position.z, 1);
			Hold(KeyCode.W, 1f);
			Engine.Run(1f);
			Assert.Equal(5, Player.position.z, 1);
		}
	}
}
