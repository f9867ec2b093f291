/*
 * Reports explosion hits on a destroyable cube through destroySignal and, for the panda-kid cage,
 * drives its Dead animation flag. HP and count hold the cube's state for its mediator's hit
 * arithmetic.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using strange.extensions.signal.impl;

namespace CodenamePanda.Game
{
    public class DestroyableCubeView : View
    {
        public int HP;
        public int Power;
        public int Speed;
        public int count;
        public string msg;

        public Animator anim;
        public Signal destroySignal = new Signal();

        public void Init()
        {
            anim = GetComponentInChildren<Animator>();
        }

        void OnTriggerEnter(Collider collider)
        {
            if (collider.tag.Equals("Explosion"))
            {
                if (gameObject.name.Equals("cube_des_kid(Clone)"))
                {
                    anim.SetBool("Dead", true);
                }
                destroySignal.Dispatch();
            }
        }

        void Update()
        {   
            // Dead is cleared as soon as the CageDestroyed state is playing, so the next explosion
            // can set it again.
            if (gameObject.name.Equals("cube_des_kid(Clone)") && anim.GetBool("Dead"))
            {
                if(anim.GetCurrentAnimatorStateInfo(0).IsName("CageDestroyed"))
                {
                    anim.SetBool("Dead", false);
                }
            }
        }


    }
}
