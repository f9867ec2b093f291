/*
 * Lets injected code run coroutines in two ways. Plain Unity coroutines run on a component added
 * to the context view. Pausable ones are held by a CoroutineScheduler. A single endless coroutine
 * updates that scheduler every frame with GameTime's frame count and time, so their waits are
 * measured in game time, which stops while GameTime is paused.
 */
using UnityEngine;
using System.Collections;
using strange.extensions.context.api;

namespace CodenamePanda
{
	public class RoutineRunner: IRoutineRunner
	{
		[Inject (ContextKeys.CONTEXT_VIEW)]
		public GameObject contextView { get; set; }

		private RoutineRunnerBehaviour runnerBehaviour;
		private CoroutineScheduler scheduler;

		/// <summary>
		/// Runs after contextView is injected, because the runner component must be added to that
		/// object.
		/// </summary>
		[PostConstruct]
		public void PostConstruct()
		{
			runnerBehaviour = contextView.AddComponent<RoutineRunnerBehaviour>();
			scheduler = new CoroutineScheduler();
			runnerBehaviour.StartCoroutine(UpdateAllCoroutines());
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return runnerBehaviour.StartCoroutine(routine);
		}

		public CoroutineNode StartPausableCoroutine(IEnumerator routine)
		{
			return scheduler.StartCoroutine(routine);
		}

		public void StopAllPausableCoroutines()
		{
			scheduler.StopAllCoroutines();
		}

		public void RemovePausableCoroutine(CoroutineNode coroutine)
		{
			scheduler.RemoveCoroutine(coroutine);
		}

		private IEnumerator UpdateAllCoroutines()
		{
			while(true) {
				scheduler.UpdateAllCoroutines(GameTime.frameCount, GameTime.time);
				yield return null;
			}
		}
	}

	public class RoutineRunnerBehaviour : MonoBehaviour
	{
	}
}
