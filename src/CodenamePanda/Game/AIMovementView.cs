/*
 * Holds an enemy's presentation and hit handling. Init caches the model's material colors, the
 * animator and the controller, SetInput maps movement to the animator's Speed parameter, and
 * explosion hits are counted against HP. Each hit shows a red blink and opens a short
 * invulnerability window. Reaching HP plays the death animation and sound, raises
 * destroyCharacterSignal for the mediator, and switches off every collider under the object.
 */
using System.Collections;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using CodenamePanda.Api;

namespace CodenamePanda.Game
{
    public class AIMovementView: View
    {
        private CharacterController characterController;
        private Animator anim;

        /// <summary>
        /// This is the number of hits needed to kill: death happens once hitCount reaches HP.
        /// </summary>
        public int HP;
        public int Power;
        public float Speed;
        public int hitCount;
        private bool isInvulnerable;

        private Transform playerMesh;
        private Color originalColor;
        private bool blinking;
        private AudioSource audio;

        public Signal destroyCharacterSignal = new Signal();
        /// <summary>
        /// Holds the per-material colors saved by Init and restored after each blink; it has room
        /// for at most 20 materials, indexed by material position.
        /// </summary>
        private Color[] originalColors = new Color[20];

        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        [Inject]
        public ICommonConfig commonConfig { get; set; }



        /// <summary>
        /// This must run before SetInput or hit handling, since it fills the mesh, animator and
        /// controller references they use; the mediator calls it first in OnRegister.
        /// </summary>
        public void Init()
        {
            // The model is looked up by the child path npc/model, so the prefab needs that
            // hierarchy.
            playerMesh = transform.Find("npc/model");
            audio = gameObject.AddComponent<AudioSource>();
            originalColor = playerMesh.renderer.material.color;            
            for (int i = 0; i < playerMesh.renderer.materials.Length; i++)
            {
                originalColors[i] = playerMesh.renderer.materials[i].color;
            }            

            characterController = GetComponent<CharacterController>();
            anim = GetComponentInChildren<Animator>();
            isInvulnerable = false;
        }
        /// <summary>
        /// The argument is not read: any nonzero controller velocity sets the animator's Speed to
        /// 1, and standing still sets it to 0.
        /// </summary>
        public void SetInput(int input)
        {
            if(characterController.velocity != Vector3.zero)            
            {
                anim.SetFloat(Animator.StringToHash("Speed"), 1);
            } 
            else
            {
                anim.SetFloat(Animator.StringToHash("Speed"), 0); 
            }            
        }

        void OnTriggerEnter(Collider collider)
        {
            if (collider.tag == "Explosion" && !isInvulnerable)
            {
                HealthBar healthBar = GetComponentInChildren<HealthBar>();
                healthBar.AddDamage();
                routineRunner.StartPausableCoroutine(showBubble());
                hitCount++;
                // This is checked after the increment, so HP 3 dies on the third hit and an HP of
                // 0 or less dies on the first.
                if (HP <= hitCount )
                {
                    anim.SetBool(Animator.StringToHash("Dead"), true);

                    if (commonConfig.soundsOn)
                    {
                        audio = gameObject.GetComponent<AudioSource> ();
                        audio.clip = Resources.Load("sounds/enemy_die") as AudioClip;
                        audio.Play();
                    }

                    // Colliders are disabled after the signal, so later explosions can no longer
                    // trigger this method on the dying character.
                    destroyCharacterSignal.Dispatch();                    
                    foreach(Collider col in gameObject.GetComponentsInChildren<Collider>())
                    {
                        col.enabled = false;
                    }
                }
                else
                {
                    if (commonConfig.soundsOn)
                    {                        
                        audio = gameObject.GetComponent<AudioSource> ();
                        audio.clip = Resources.Load("sounds/punch-bone-break-and-male-groa") as AudioClip;
                        audio.Play();
                    }

                }
                
            }
        }

        private void Update()
        {
            // Once the layer-0 state named Dying has been entered, the Dead flag is cleared so the
            // animator does not keep it set.
            if (anim.GetBool(Animator.StringToHash("Dead")))
            {
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("Dying"))
                {                    
                    anim.SetBool(Animator.StringToHash("Dead"), false);
                }
            }
        }

        /// <summary>
        /// Alternates all materials between red and their saved colors. The timer loses twice the
        /// frame delta per pass, so a waitTime of 1 at a 0.02 delta runs about 25 red-and-back
        /// cycles.
        /// </summary>
        private IEnumerator Blink(int waitTime)
        {
            float timer = waitTime;
            while (timer >= 0)
            {
                foreach (Material m in playerMesh.renderer.materials)
                {
                    m.color = Color.red;
                }
                yield return 0.001f;
                for (int i = 0; i < playerMesh.renderer.materials.Length; i++)
                {
                    playerMesh.renderer.materials[i].color = originalColors[i];
                }                
                yield return 0.001f;                                                
                timer -= 2 * Time.deltaTime;
            }
        }

        private IEnumerator showBubble()
        {  
            routineRunner.StartPausableCoroutine(Blink(1));
            routineRunner.StartPausableCoroutine(tempInvulnerability(0.5f));
            yield return 1f;
            playerMesh.renderer.material.color = originalColor;
        }

        private IEnumerator tempInvulnerability(float length)
        {
            isInvulnerable = true;
            // While this is set, OnTriggerEnter ignores explosions.
            yield return length;
            isInvulnerable = false;
        }
    }    
}
