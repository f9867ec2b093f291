namespace CodenamePanda
{
	/// <summary>
	/// Counts the collectables picked up in the current level; a pickup also has its effect on
	/// the player.
	/// </summary>
	public class CollectablesModel : ICollectablesModel
	{
		[Inject]
		public IPlayerModel playerModel { get; set; }

		[Inject]
		public ICommonConfig commonConfig { get; set; }

		public int bombCollectablesCount { get; private set; }
		public int tntCollectablesCount { get; private set; }
		public int shieldCollectablesCount { get; private set; }
		public int speedCollectablesCount { get; private set; }
		public int diamondCollectablesCount { get; private set; }
		public int detonatorCollectablesCount { get; private set; }
		public int goldCollectablesCount { get; private set; }
		public int flameCollectablesCount { get; private set; }

		public void Collect(CollectableType collectableType)
		{
			switch (collectableType)
			{
			case CollectableType.BOMB_ITEM: bombCollectablesCount++; playerModel.bombCount++; break;
			case CollectableType.TNT_ITEM: tntCollectablesCount++; playerModel.hasTNT = true; break;
			case CollectableType.SHIELD_ITEM: shieldCollectablesCount++; playerModel.shield++; break;
			case CollectableType.SPEED_ITEM: speedCollectablesCount++; playerModel.speed += 0.5f; break;
			case CollectableType.DIAMOND_ITEM: diamondCollectablesCount++; playerModel.diamonds++; break;
			case CollectableType.DETONATOR_ITEM: detonatorCollectablesCount++; playerModel.hasDetonator = true; break;
			case CollectableType.GOLD_ITEM: goldCollectablesCount++; playerModel.gold++; break;
			case CollectableType.FLAME_ITEM: flameCollectablesCount++; playerModel.flame++; playerModel.explosionRange++; break;
			case CollectableType.TIMELIMITADD_ITEM: GameTime.AddGameTime(commonConfig.timelimitaddItemValue); break;
			}
		}

		public void ResetCounters()
		{
			bombCollectablesCount = 0;
			tntCollectablesCount = 0;
			shieldCollectablesCount = 0;
			speedCollectablesCount = 0;
			diamondCollectablesCount = 0;
			detonatorCollectablesCount = 0;
			goldCollectablesCount = 0;
			flameCollectablesCount = 0;
		}

		/// <summary>
		/// The flags are the bought boosts in the order bomb, flame, speed; they are only counted
		/// here, as the level load gives the player their effect.
		/// </summary>
		public void addPurchasedPowerups(bool[] addPowerup)
		{
			if (addPowerup[0]) bombCollectablesCount++;
			if (addPowerup[1]) flameCollectablesCount++;
			if (addPowerup[2]) speedCollectablesCount++;
		}
	}
}
