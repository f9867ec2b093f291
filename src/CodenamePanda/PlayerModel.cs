/*
 * Holds the player's in-run stats; PostConstruct calls ResetModelData, which sets the starting
 * values and takes HP and power from GameWorldLevel.
 */
namespace CodenamePanda
{
	public class PlayerModel : IPlayerModel
	{
		[Inject]
		public ICommonConfig commonConfig {get;set;}	
		public PlayerModel()
		{
		}

		[PostConstruct]
		public void PostConstruct()
		{
			ResetModelData ();
		}

		/// <summary>
		/// Leaves gold, shield, flame and the blink and shield flags untouched, so they keep their
		/// values across resets.
		/// </summary>
		public void ResetModelData()
		{
			isPlayerAlive = true;
			diamonds = 0;
			speed = 2f;
			HP = CodenamePanda.Api.GameWorldLevel.hp;
			// One below the level value: a power of 3 starts the player at 2.
			Power = CodenamePanda.Api.GameWorldLevel.power - 1;
			explosionRange = 1;
			bombCount = 1;
			hasDetonator = false;
			hasTNT = false;

		}

		#region IPlayerModel implementation

		public bool isPlayerAlive {get;set;}

		public int diamonds{get;set;}

		public int HP {get;set;}

		public int Power { get;set;}

		public float speed { get;set;}

		public int gold { get;set;}

		public int shield { get;set;}

		public int explosionRange {get;set;}

		public int bombCount {get;set;}

		public bool hasDetonator {get;set;}

		public bool hasTNT {get;set;}

		public int flame { get;set;}

		public bool blinkActivated {get;set;}

		public bool shieldActivated {get; set;}

		#endregion
	}
}
