/*
 * Holds the coroutines behind timed effects: returning a spent explosion to its pool after a
 * delay, and running the shield. The shield routine checks the collectables and player models,
 * sets the player's shield flag and signals activation. It then starts the flash timer and the
 * on-screen cooldown dial on the pausable runner. After the duration, it clears the flag and
 * signals both effects off.
 */
using UnityEngine;
using System.Collections;
using strange.extensions.pool.api;

namespace CodenamePanda.Game
{
	public class CoroutineHelper : ICoroutineHelper
	{
		public CoroutineHelper()
		{
		}

		[Inject(GameElement.BOMB_EXPLOSION_OBJECT_POOL)]
		public IPool<GameObject> bombExplosionObjectPool { get; set; }

		[Inject]
		public ActivateShieldSignal activateShieldSignal { get; set; }

		[Inject]
		public ActivateFlashSignal activateFlashSignal { get; set; }
		
		[Inject]
		public IRoutineRunner routineRunner { get; set; }

		[Inject]
		public ICollectablesModel collectablesModel { get; set; }

		[Inject]
		public IPlayerModel playerModel { get; set; }

		public IEnumerator StopExplosion(GameObject explosion, float time)
		{
			yield return new WaitForSeconds(time);
			bombExplosionObjectPool.ReturnInstance(explosion);
			explosion.SetActive(false);
		}

		public IEnumerator InvokeShieldTimer(float duration)
		{
			// Does nothing unless a shield has been collected and none is running, so a second
			// call during an active shield is ignored.
			if(collectablesModel.shieldCollectablesCount > 0 && playerModel.shieldActivated == false)
			{
				activateShieldSignal.Dispatch(true);
				playerModel.shieldActivated = true;
				routineRunner.StartPausableCoroutine(invokeFlashTimer());
				CircularProgress shieldCooldown = GameObject.Find("ShieldCooldown").GetComponent<CircularProgress>();
				routineRunner.StartPausableCoroutine(shieldCooldown.RadialProgress());
				// Run by the pausable scheduler, a yielded float waits that many seconds of game time.
				yield return duration;
				playerModel.shieldActivated = false;
				activateShieldSignal.Dispatch(false);
				activateFlashSignal.Dispatch(false);

			}
		}
		
		private IEnumerator invokeFlashTimer()
		{
			// Waits eight seconds of game time on the pausable scheduler.
			yield return 8f;
			activateFlashSignal.Dispatch(true);
		}
		
	}
}
