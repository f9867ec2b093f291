/*
 * Plays the bamboo level02 through the fixture's StartLevel and checks what gets built: the
 * children of the holders under GAME_OBJECTS, player, enemy and camera positions, and models and
 * the path finder taken from the first context's binder. Some tests dispatch global signals and
 * then step or run the engine to see a restart, a quit or a camera change take effect.
 */
using System.Linq;
using CodenamePanda;
using CodenamePanda.Api;
using CodenamePanda.Game;
using strange.extensions.context.impl;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class GameTests : GameFixture
	{
		private static int Tagged(string tag)
		{
			return Holder("LEVEL_HOLDER").FindChildrenByTag(tag).Count;
		}

		[Fact]
		public void TheChosenLevelIsBuiltWithItsPlayerEnemiesAndHiddenPickups()
		{
			StartLevel("worlds/bamboo/level02", true, false, false);

			// Only the last two loads are compared, so the scenes loaded on the way there don't
			// matter, but GameScene must come before UIScene.
			Assert.Equal(new[] { "GameScene", "UIScene" }, loadedScenes.Skip(loadedScenes.Count - 2));
			Assert.Equal(1, Holder("LEVEL_HOLDER").childCount);
			Assert.Equal(49, Tagged("Floor") + Tagged("UnDestroyableCube"));
			Assert.True(Tagged("DestroyableCube") > 0);
			Transform player = Holder("PLAYER_HOLDER").GetChild(0);
			Assert.Equal(new Vector3(1, 0, 5), player.position);
			Assert.True(Holder("NPC_HOLDER").childCount > 0);
			Transform speedItem = Holder("ITEMS_HOLDER").Cast<Transform>().First(t => t.name == "speed_item(Clone)");
			Assert.False(speedItem.GetChild(0).gameObject.activeSelf);
			Assert.DoesNotContain(new Vector3(4, 0, 5), Get<IPathFinder>().GetWaypointNetwork());
			Assert.Equal(2, Get<IPlayerModel>().bombCount);
			Assert.Equal(1, Get<ICollectablesModel>().bombCollectablesCount);
			Assert.InRange(GameTime.frameCount, 1, 91);
		}

		[Fact]
		public void EnemiesWalkTheirPathOverTheFreeTiles()
		{
			StartLevel("worlds/bamboo/level02");
			Transform enemy = Holder("NPC_HOLDER").GetChild(0);
			Vector3 start = enemy.position;
			System.Collections.Generic.List<Vector3> free = Get<IPathFinder>().GetWaypointNetwork();
			System.Collections.Generic.List<Vector3> offPath = new System.Collections.Generic.List<Vector3>();
			// Each frame the enemy's x and z are rounded to a tile, e.g. (2.4, 0.3, 4.6) gives (2,
			// 0, 5). Any tile missing from the waypoint network, taken once before the run, is
			// kept.
			System.Action record = () => { Vector3 tile = new Vector3(Mathf.Round(enemy.position.x), 0, Mathf.Round(enemy.position.z)); if (!free.Contains(tile)) offPath.Add(tile); };
			Engine.FrameDone += record;
			Engine.Run(4f);
			Engine.FrameDone -= record;
			Assert.NotEqual(start, enemy.position);
			Assert.Empty(offPath);
		}

		[Fact]
		public void RestartRebuildsTheSameLevelAndQuitClearsIt()
		{
			StartLevel("worlds/bamboo/level02");
			Transform firstPlayer = Holder("PLAYER_HOLDER").GetChild(0);
			// Restart gets the loaded level's path. One step later there must again be one level
			// and one player, and that player must be a new object rather than the first.
			Get<GlobalRestartGameSignal>().Dispatch(Get<IGameModel>().loadedLevelPath);
			Engine.Step();
			Assert.Equal(1, Holder("LEVEL_HOLDER").childCount);
			Assert.Equal(1, Holder("PLAYER_HOLDER").childCount);
			Assert.NotSame(firstPlayer, Holder("PLAYER_HOLDER").GetChild(0));

			Get<GlobalQuitToMenuSignal>().Dispatch();
			Engine.Step();
			Assert.Equal(0, Holder("LEVEL_HOLDER").childCount);
			Assert.Equal(0, Holder("PLAYER_HOLDER").childCount);
			Assert.Equal(0, Holder("ITEMS_HOLDER").childCount);
		}

		[Fact]
		public void TheCameraFollowsThePlayerAndChangesView()
		{
			StartLevel("worlds/bamboo/level02");
			Transform camera = Camera.main.transform;
			Transform player = Holder("PLAYER_HOLDER").GetChild(0);
			Engine.Run(1f);
			Vector3 first = camera.position - player.position;
			Get<GlobalChangeCameraSignal>().Dispatch();
			Engine.Run(1f);
			Assert.NotEqual(first, camera.position - player.position);
		}
	}
}
