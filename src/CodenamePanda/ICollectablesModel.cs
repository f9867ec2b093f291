/*
 * Read-only counters for each collectable kind, with methods to record a pickup, reset the
 * counters and pass in purchased power-ups as booleans.
 */
namespace CodenamePanda
{
	public interface ICollectablesModel
	{
		int bombCollectablesCount { get; }
		int tntCollectablesCount { get; }
		int shieldCollectablesCount { get; }
		int speedCollectablesCount { get; }
		int diamondCollectablesCount { get; }
		int detonatorCollectablesCount { get; }
		int goldCollectablesCount { get; }
		int flameCollectablesCount { get; }

		void Collect(CollectableType collectableType);

		void ResetCounters();

		void addPurchasedPowerups(bool[] addPowerup);
	}
}
