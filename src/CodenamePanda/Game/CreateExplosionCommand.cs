/*
 * Shows a pooled bomb explosion at the injected position under the explosions holder, unless an
 * active explosion is already there. The object is then passed, with bombExplosionDuration, to the
 * helper's StopExplosion coroutine on the routine runner.
 */
using CodenamePanda.Api;
using strange.extensions.command.impl;
using UnityEngine;
using strange.extensions.pool.api;
using CodenamePanda.Game;

namespace CodenamePanda.Game
{
    public class CreateExplosionCommand : Command
    {
        private bool detonatorCreated;

        [Inject]
        public Vector3 position { get; set; }

        [Inject]
        public bool playSound { get; set; }

        [Inject(GameElement.EXPLOSIONS_HOLDER)]
        public GameObject explosionsHolder { get; set; }

        [Inject(GameElement.BOMB_EXPLOSION_OBJECT_POOL)]
        public IPool<GameObject> bombExplosionObjectPool { get; set; }

        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        [Inject]
        public ICoroutineHelper coroutineHelper { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public ICommonConfig commonConfig { get; set; }

        public override void Execute()
        {
            if (!IsAlreadyExploding(position))
            {
                // Position, identity rotation and parent are all set before SetActive, so the
                // object appears in place on its first active frame.
                GameObject bombExplosionObject = bombExplosionObjectPool.GetInstance();
                bombExplosionObject.transform.position = position;
                bombExplosionObject.transform.rotation = Quaternion.identity;
                bombExplosionObject.transform.parent = explosionsHolder.transform;
                bombExplosionObject.SetActive(true);

                detonatorCreated = true;

                routineRunner.StartCoroutine(coroutineHelper.StopExplosion(bombExplosionObject, commonConfig.bombExplosionDuration));
            }

            detonatorCreated = false;
        }

        /// <summary>
        /// Checks only the direct children of the explosions holder and skips inactive ones, so
        /// deactivated pool instances left under the holder don't block a new explosion. Positions
        /// are compared with Unity's Vector3 equality, so two requests for the same tile while one
        /// explosion is active produce a single explosion.
        /// </summary>
        private bool IsAlreadyExploding(Vector3 position)
        {
            foreach (Transform child in explosionsHolder.transform)
            {
                if (child.gameObject.activeInHierarchy && child.position == position)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
