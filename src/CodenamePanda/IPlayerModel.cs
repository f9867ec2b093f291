/*
 * Mutable player state with alive flag, health, power, speed, currencies, shield, bomb range and
 * count, detonator, TNT and flame, blink and shield toggles, and a reset.
 */
namespace CodenamePanda
{
	public interface IPlayerModel
	{
		bool isPlayerAlive { get; set; }
		int diamonds { get; set; }
		int HP { get; set; }
		int Power { get; set; }
		float speed { get; set; }
		int gold { get; set; }
		int shield { get; set; }
		int explosionRange { get; set; }
		int bombCount { get; set; }
		bool hasDetonator { get; set; }
		bool hasTNT { get; set; }
		int flame { get; set; }

		void ResetModelData();

		bool blinkActivated { get; set; }
		bool shieldActivated { get; set; }
	}
}
