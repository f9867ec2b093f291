/*
 * Adds the injected position back to the path graph from a pausable coroutine.
 * bombExplosionDuration is passed to the routine, which yields that value once before calling
 * AddPath.
 */
using System.Collections;
using CodenamePanda.Api;
using CodenamePanda.Game;
using strange.extensions.command.impl;
using UnityEngine;

namespace CodenamePanda.Game
{
    public class CreateWaypointAtPositionCommand : Command
    {
        [Inject]
        public Vector3 position { get; set; }

        [Inject]
        public IPathFinder pathFinder { get; set; }

        [Inject]
        public ICommonConfig commonConfig { get; set; }

        [Inject]
        public IRoutineRunner routineRunner { get; set; }
        
        public override void Execute()
        {
            routineRunner.StartPausableCoroutine(addPathWithDelay(commonConfig.bombExplosionDuration));
        }

        /// <summary>
        /// Because the routine is pausable, StopAllPausableCoroutines on level load can halt it,
        /// and in that case AddPath never runs.
        /// </summary>
        private IEnumerator addPathWithDelay(float duration)
        {
            yield return duration;

            pathFinder.AddPath(position);
        }
    }
}
