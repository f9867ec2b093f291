namespace CodenamePanda
{
	/// <summary>
	/// Counts the collectables picked up in the current level.
	/// </summary>
	public class CollectablesModel : ICollectablesModel
	{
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
			case CollectableType.BOMB_ITEM: bombCollectablesCount++; break;
			case CollectableType.TNT_ITEM: tntCollectablesCount++; break;
			case CollectableType.SHIELD_ITEM: shieldCollectablesCount++; break;
			case CollectableType.SPEED_ITEM: speedCollectablesCount++; break;
			case CollectableType.DIAMOND_ITEM: diamondCollectablesCount++; break;
			case CollectableType.DETONATOR_ITEM: detonatorCollectablesCount++; break;
			case CollectableType.GOLD_ITEM: goldCollectablesCount++; break;
			case CollectableType.FLAME_ITEM: flameCollectablesCount++; break;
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
		/// The flags are the bought boosts in the order bomb, flame, speed.
		/// </summary>
		public void addPurchasedPowerups(bool[] addPowerup)
		{
			if (addPowerup[0]) Collect(CollectableType.BOMB_ITEM);
			if (addPowerup[1]) Collect(CollectableType.FLAME_ITEM);
			if (addPowerup[2]) Collect(CollectableType.SPEED_ITEM);
		}
	}
}
