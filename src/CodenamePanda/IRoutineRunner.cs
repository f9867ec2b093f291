using UnityEngine;
using System.Collections;

namespace CodenamePanda
{
	/// <summary>
	/// Plain coroutines return Unity's Coroutine; pausable ones return a CoroutineNode, which
	/// RemovePausableCoroutine later takes back.
	/// </summary>
	public interface IRoutineRunner
	{
		/// <summary>
		/// Starts the coroutine.
		/// </summary>
		/// <returns>The coroutine.</returns>
		/// <param name="method">Method.</param>
		Coroutine StartCoroutine(IEnumerator method);
		
		/// <summary>
		/// Starts the pausable coroutine.
		/// </summary>
		/// <returns>The pausable coroutine.</returns>
		/// <param name="method">Method.</param>
		CoroutineNode StartPausableCoroutine(IEnumerator method);
		
		/// <summary>
		/// Stops all pausable coroutines.
		/// </summary>
		void StopAllPausableCoroutines();
		
		void RemovePausableCoroutine(CoroutineNode coroutine);
	}
}
