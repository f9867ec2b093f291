/*
 * Turns arming calls and explosion contact into signals for the bomb's mediator, optionally after
 * a delay.
 */
using System.Collections;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace CodenamePanda.Game
{
    public class BombView : View
    {
        public Signal<float, int, bool,bool> armBombSignal = new Signal<float, int, bool,bool>();
        public Signal forceDetonationSignal = new Signal();

        public void ArmBomb(float detonationTime, int explosionRange, bool hasDetonator, bool isBlock = false)
        {
            armBombSignal.Dispatch(detonationTime, explosionRange, hasDetonator, isBlock);
        }

        /// <summary>
        /// The delay uses Unity's own StartCoroutine and WaitForSeconds, so it runs on this object
        /// rather than through the pausable routine runner.
        /// </summary>
        public void ArmBombWithDelay(float detonationTime, int explosionRange, bool hasDetonator, float delay,bool isBlock)
        {
            StartCoroutine(ArmDelay(detonationTime, explosionRange, hasDetonator,delay, isBlock));
        }

        private IEnumerator ArmDelay(float detonationTime, int explosionRange, bool hasDetonator,float delay,bool isBlock)
        {
            yield return new WaitForSeconds(delay);
            armBombSignal.Dispatch(detonationTime, explosionRange,hasDetonator, isBlock);
        }

        /// <summary>
        /// Any explosion collider entering the trigger forces detonation, which is how chain
        /// reactions start.
        /// </summary>
        void OnTriggerEnter(Collider collider)
        {
            if (collider.tag.Equals("Explosion"))
            {
                forceDetonationSignal.Dispatch();                
            }
        }
    }
}
