/*
 * Turns a click on a level mark into the current world, level and "world-level" key, then opens
 * the preparation popup and passes it the injected GameWorldLevelSignal. When that signal fires,
 * the chosen file and starting stats go into GameWorldLevel's static fields. OnRegister and
 * OnRemove add and remove the same two listeners, so the mediator listens only while it is
 * registered.
 */
using CodenamePanda.Api;
using strange.extensions.mediation.impl;

namespace CodenamePanda.Menu
{
	/// <summary>
	/// Opens the preparation popup for the clicked level, and hands the level chosen there on to
	/// the game.
	/// </summary>
	public class LevelSelectorMediator : Mediator
	{
		[Inject]
		public LevelSelectorView view { get; set; }
		[Inject]
		public ICommonConfig commonConfig { get; set; }
		[Inject]
		public GameWorldLevelSignal gameWorldLevelSignal { get; set; }

		public override void OnRegister()
		{
			view.clickSignal.AddListener(OnClick);
			gameWorldLevelSignal.AddListener(OnLevelChosen);
		}

		public override void OnRemove()
		{
			view.clickSignal.RemoveListener(OnClick);
			gameWorldLevelSignal.RemoveListener(OnLevelChosen);
		}

		private void OnClick()
		{
			World world = commonConfig.worlds[view.WorldID];
			Level level = world.levels[view.levelID];
			GameWorldLevel.currentWorldLevel = view.WorldID + "-" + view.levelID;
			GameWorldLevel.currentWorld = world;
			GameWorldLevel.currentLevel = level;
			view.preparationPopup.Open(world, level, gameWorldLevelSignal);
		}

		private void OnLevelChosen(string levelFile, int healthTier, int powerTier, bool[] boosts)
		{
			GameWorldLevel.value = levelFile;
			// Each health tier adds 2 to a base of 3 (tier 0 gives 3 hp, tier 2 gives 7). Each
			// power tier adds 1 to a base of 1 (tier 0 gives power 1).
			GameWorldLevel.hp = 3 + healthTier * 2;
			GameWorldLevel.power = powerTier + 1;
			GameWorldLevel.increasedPowerups = boosts;
		}
	}
}
