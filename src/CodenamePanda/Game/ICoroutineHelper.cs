/*
 * Coroutines that end an explosion after a delay and time a shield.
 */
using System.Collections;
using UnityEngine;

namespace CodenamePanda.Game
{
	public interface ICoroutineHelper
	{
		IEnumerator StopExplosion(GameObject explosion, float time);

		IEnumerator InvokeShieldTimer(float duration);
	}
}
