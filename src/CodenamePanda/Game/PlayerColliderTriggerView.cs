using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace CodenamePanda.Game
{
	/// <summary>
	/// The player's body: touching an enemy (tags NPC1 to NPC4 and BOSS) hurts the player.
	/// </summary>
	public class PlayerColliderTriggerView : View
	{
		internal Signal enemyTouchedSignal = new Signal();

		void OnTriggerEnter(Collider collider)
		{
			if (collider.tag.StartsWith("NPC") || collider.tag == "BOSS")
				enemyTouchedSignal.Dispatch();
		}
	}
}
