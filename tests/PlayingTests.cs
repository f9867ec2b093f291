/*
 * Gameplay tests on bamboo level02 that move the player by keys, touch or pad, place and set off
 * bombs, and dispatch explosion, shield, revive and completion signals, then check the holder
 * objects, player model values, GameWorldLevel statics and the saved player row. Hold and WalkTo
 * press a key, step frames and release it, and WalkTo stops once its condition holds for the
 * player's position. Blasts gathers the position of every active explosion at the end of each
 * frame while its action and two more seconds run. GameWorldLevel values set before StartLevel
 * shape the level the test plays.
 */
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
		/// <summary>
		/// Looked up again on every access, as the first child of PLAYER_HOLDER.
		/// </summary>
		private static Transform Player { get { return Holder("PLAYER_HOLDER").GetChild(0); } }

		private static void Hold(KeyCode key, float seconds)
		{
			Input.SetKey(key, true);
			Engine.Run(seconds);
			Input.SetKey(key, false);
			// The extra step lets the game see the release before the test goes on.
			Engine.Step();
		}

		private static void WalkTo(KeyCode key, System.Func<Vector3, bool> arrived)
		{
			Input.SetKey(key, true);
			// At most 300 frames, so a walk that never reaches its goal stops and the test fails
			// on its assertions instead of hanging.
			for (int i = 0; i < 300 && !arrived(Player.position); i++) Engine.Step();
			Input.SetKey(key, false);
			// Half a second after release lets movement finish before the next action.
			Engine.Run(0.5f);
		}

		[Fact]
		public void ABombPlacedWithSpaceBlowsUpTheBoxBesideItAndShowsThePickupUnderIt()
		{
			StartLevel("worlds/bamboo/level02");
			WalkTo(KeyCode.D, p => p.x >= 3);
			// The bomb is placed at x 3, so the box at (4, 0, 5) is beside it.
			Press(KeyCode.Space);
			Assert.Equal(1, Holder("BOMBS_HOLDER").GetActiveChildCount());
			// The player walks back to x 1 or less, then three seconds pass before the box, the
			// bomb count and the pickup are checked.
			WalkTo(KeyCode.A, p => p.x <= 1);
			Engine.Run(3f);

			Assert.DoesNotContain(Holder("LEVEL_HOLDER").FindChildrenByTag("DestroyableCube"), t => t.position.x == 4 && t.position.z == 5);
			Transform speedItem = Holder("ITEMS_HOLDER").Cast<Transform>().First(t => t.name == "speed_item(Clone)");
			Assert.True(speedItem.GetChild(0).gameObject.activeSelf);
			Assert.Equal(0, Holder("BOMBS_HOLDER").GetActiveChildCount());
			// The tile of the destroyed box joins the path finder's waypoint network.
			Assert.Contains(new Vector3(4, 0, 5), Get<IPathFinder>().GetWaypointNetwork());

			float speed = Get<IPlayerModel>().speed;
			WalkTo(KeyCode.D, p => p.x >= 4);
			Assert.True(GameObject.Find("speed_item(Clone)") == null);
			// Collecting the speed item raises speed by 0.5 and counts one speed collectable.
			Assert.Equal(speed + 0.5f, Get<IPlayerModel>().speed);
			Assert.Equal(1, Get<ICollectablesModel>().speedCollectablesCount);
		}

		[Fact]
		public void KillingTheLastEnemyCompletesTheLevelAndSavesTheNextOneAsReached()
		{
			StartLevel("worlds/bamboo/level02");
			GameWorldLevel.currentWorldLevel = "0-1";
			// With the key "0-1" and a wincon of 0, killing the only enemy saves "0-2" as the
			// level reached.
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
			// Set before StartLevel, so the level starts with 2 hit points and a revive brings
			// back 2.
			GameWorldLevel.hp = 2;
			StartLevel("worlds/bamboo/level02");
			System.Collections.Generic.List<UIState> states = new System.Collections.Generic.List<UIState>();
			Get<GlobalUIStatusSignal>().AddListener(states.Add);
			Get<CreateExplosionSignal>().Dispatch(Player.position, false);
			// Blink is off at 1.3 seconds; by 2 seconds the first explosion has taken one point, 2
			// to 1, without failing the level.
			Engine.Run(1.3f);
			Assert.False(Get<IPlayerModel>().blinkActivated);
			Engine.Run(0.7f);
			Assert.Equal(1, GameWorldLevel.hp);
			Assert.DoesNotContain(UIState.LEVEL_FAILED, states);

			Get<CreateExplosionSignal>().Dispatch(Player.position, false);
			// The second explosion takes the last point and LEVEL_FAILED is dispatched.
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
			// One frame with the enemy on the player costs one point: 3 to 2.
			Assert.Equal(2, GameWorldLevel.hp);

			Get<ICollectablesModel>().Collect(CollectableType.SHIELD_ITEM);
			Get<GlobalSetShieldSignal>().Dispatch();
			Engine.Step();
			Assert.True(Player.Find("Shield").gameObject.activeSelf);
			// Moving the enemy away and back makes each touch a new one; with the shield up, hp
			// stays at 2.
			enemy.position = Player.position + new Vector3(5, 0, 0);
			Engine.Step();
			enemy.position = Player.position;
			Engine.Step();
			Assert.Equal(2, GameWorldLevel.hp);

			// After 10 seconds the shield is down, and the next touch costs a point: 2 to 1.
			Engine.Run(10f);
			Assert.False(Player.Find("Shield").gameObject.activeSelf);
			enemy.position = Player.position + new Vector3(5, 0, 0);
			Engine.Step();
			enemy.position = Player.position;
			Engine.Step();
			Assert.Equal(1, GameWorldLevel.hp);

			// A further dispatch raises the shield again after the earlier one ran out.
			Get<GlobalSetShieldSignal>().Dispatch();
			Engine.Step();
			Assert.True(Player.Find("Shield").gameObject.activeSelf);
		}

		[Fact]
		public void AnEnemysLastTouchFailsTheLevel()
		{
			// With 1 hit point, a single touch brings hp to 0 and fails the level within three
			// seconds.
			GameWorldLevel.hp = 1;
			StartLevel("worlds/bamboo/level02");
			System.Collections.Generic.List<UIState> states = new System.Collections.Generic.List<UIState>();
			Get<GlobalUIStatusSignal>().AddListener(states.Add);
			Holder("NPC_HOLDER").GetChild(0).position = Player.position;
			Engine.Run(3f);
			Assert.Equal(0, GameWorldLevel.hp);
			Assert.Contains(UIState.LEVEL_FAILED, states);
		}

		[Fact]
		public void NoMoreBombsThanTheBombCountAreOutAtOnce()
		{
			StartLevel("worlds/bamboo/level02");
			Press(KeyCode.Space);
			WalkTo(KeyCode.D, p => p.x >= 2);
			// The second Space, two tiles on, adds no bomb while the first is still out, so one is
			// active.
			Press(KeyCode.Space);
			Assert.Equal(1, Holder("BOMBS_HOLDER").GetActiveChildCount());
		}

		[Fact]
		public void AnExplosionStopsAtUndestroyableWallsAndSpreadsOverTheFloor()
		{
			StartLevel("worlds/bamboo/level02");
			// A range of 2 from the start tile reaches (2, 0, 5) to the right and (1, 0, 3) down,
			// but not (1, 0, 6) or (0, 0, 5).
			Get<IPlayerModel>().explosionRange = 2;
			System.Collections.Generic.HashSet<Vector3> blasts = Blasts(() =>
			{
				Press(KeyCode.Space);
				// The player walks right and then down to leave the blast before the bomb goes
				// off.
				WalkTo(KeyCode.D, p => p.x >= 3);
				WalkTo(KeyCode.S, p => p.z <= 4);
			});
			Assert.Contains(new Vector3(2, 0, 5), blasts);
			Assert.Contains(new Vector3(1, 0, 3), blasts);
			Assert.DoesNotContain(new Vector3(1, 0, 6), blasts);
			Assert.DoesNotContain(new Vector3(0, 0, 5), blasts);
		}

		[Fact]
		public void AFlameTwoBlastStopsAtTheBox()
		{
			StartLevel("worlds/bamboo/level02");
			Get<IPlayerModel>().explosionRange = 2;
			// The bomb is placed at x 3; a range of 2 would reach (5, 0, 5), but the box at (4, 0,
			// 5) ends the blast there.
			WalkTo(KeyCode.D, p => p.x >= 3);
			System.Collections.Generic.HashSet<Vector3> blasts = Blasts(() =>
			{
				Press(KeyCode.Space);
				WalkTo(KeyCode.A, p => p.x <= 1);
			});
			Assert.Contains(new Vector3(4, 0, 5), blasts);
			Assert.DoesNotContain(new Vector3(5, 0, 5), blasts);
		}

		/// <summary>Where explosions stood while the play ran and the two seconds after it.</summary>
		private static System.Collections.Generic.HashSet<Vector3> Blasts(System.Action play)
		{
			System.Collections.Generic.HashSet<Vector3> blasts = new System.Collections.Generic.HashSet<Vector3>();
			// A HashSet keeps each position once, however many frames an explosion stays there.
			System.Action record = () => blasts.UnionWith(Holder("EXPLOSIONS_HOLDER").Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.position));
			Engine.FrameDone += record;
			play();
			Engine.Run(2f);
			// The handler is removed so frames after this call add nothing.
			Engine.FrameDone -= record;
			return blasts;
		}

		[Fact]
		public void AStrongerBoxTakesMoreHitsUnlessThePlayerHasMorePower()
		{
			StartLevel("worlds/bamboo/level02");
			DestroyableCubeView box = Object.FindObjectsOfType<DestroyableCubeView>().First(b => b.transform.position == new Vector3(4, 0, 5));
			// A box with 2 HP is still there after one explosion and gone after the second.
			box.HP = 2;
			Get<CreateExplosionSignal>().Dispatch(box.transform.position, false);
			Engine.Run(1f);
			Assert.True(box.gameObject != null);
			Get<CreateExplosionSignal>().Dispatch(box.transform.position, false);
			Engine.Run(1f);
			Assert.True(box.gameObject == null);

			// With power 2, one explosion destroys a box with 2 HP.
			GameWorldLevel.power = 2;
			box = Object.FindObjectsOfType<DestroyableCubeView>().First(b => b.transform.position == new Vector3(4, 0, 3));
			box.HP = 2;
			Get<CreateExplosionSignal>().Dispatch(box.transform.position, false);
			Engine.Run(1f);
			Assert.True(box.gameObject == null);
		}

		[Fact]
		public void TheLastLevelOfAWorldLeadsToTheFirstOfTheNext()
		{
			StartLevel("worlds/bamboo/level02");
			GameWorldLevel.currentWorldLevel = "0-9";
			// "0-9" leads to "1-0"; with 2 gold in the player model, the saved gold grows by 200
			// over the value read before completion.
			Get<IPlayerModel>().gold = 2;
			int gold = Get<ICommonConfig>().playerGold;
			Get<ShowCompletedSignal>().Dispatch(string.Empty);
			Engine.Step();
			DataRow player = new SqliteDatabase("config.db").ExecuteQuery("SELECT level_completed, gold FROM player").Rows[0];
			Assert.Equal("1-0", new Jalvivio.Security.AnoCrypt().Decrypt((string)player["level_completed"]));
			Assert.Equal((gold + 200).ToString(), new Jalvivio.Security.AnoCrypt().Decrypt((string)player["gold"]));
		}

		[Fact]
		public void ATouchHeldOnTheJoystickMovesThePlayerUntilItIsLifted()
		{
			StartLevel("worlds/bamboo/level02");
			// A touch held at (280, 550) for a second moves the player past x 1.9, and after the
			// lift the position stays the same for a further second.
			Input.HoldTouch(new Vector2(280, 550));
			Engine.Run(1f);
			Input.LiftTouch();
			Engine.Step();
			Vector3 stopped = Player.position;
			Engine.Run(1f);
			Assert.True(stopped.x > 1.9f, stopped.ToString());
			Assert.Equal(stopped, Player.position);
		}

		[Fact]
		public void ThePadStickMovesThePlayer()
		{
			StartLevel("worlds/bamboo/level02");
			Input.SetJoystickNames("Gamepad");
			// The LeftX axis at 1 for a second moves the player right, checked after one more
			// second with the axis back at 0.
			Input.SetAxis("LeftX", 1);
			Engine.Run(1f);
			Input.SetAxis("LeftX", 0);
			Engine.Run(1f);
			Assert.True(Player.position.x > 1.9f, Player.position.ToString());
		}

		[Fact]
		public void WithTheDetonatorABombWaitsForTheDetonateButton()
		{
			StartLevel("worlds/bamboo/level02");
			Get<ICollectablesModel>().Collect(CollectableType.DETONATOR_ITEM);
			Press(KeyCode.Space);
			WalkTo(KeyCode.D, p => p.x >= 3);
			Engine.Run(3f);
			// Holding the detonator, the bomb is still active after three seconds and goes off
			// only on GlobalDetonateBombsSignal.
			Assert.Equal(1, Holder("BOMBS_HOLDER").GetActiveChildCount());
			Get<GlobalDetonateBombsSignal>().Dispatch();
			Engine.Run(0.5f);
			Assert.Equal(0, Holder("BOMBS_HOLDER").GetActiveChildCount());
		}

		[Fact]
		public void TheKeysMoveThePlayerFromTileToTileAlongTheFloor()
		{
			StartLevel("worlds/bamboo/level02");
			Hold(KeyCode.D, 1f);
			Engine.Run(1f);
			Assert.True(Player.position.x > 1.9f, Player.position.ToString());
			// After holding D the player is past x 1.9 at z 5, and after holding W it is still at
			// z 5, both to one decimal place.
			Assert.Equal(5, Player.position.z, 1);
			Hold(KeyCode.W, 1f);
			Engine.Run(1f);
			Assert.Equal(5, Player.position.z, 1);
		}
	}
}
