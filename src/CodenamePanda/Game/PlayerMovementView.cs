/*
 * Presents the player character: animation, collider state, hit flashing and hit detection. Init
 * caches the mesh's material colors, the controller and the animator, and must run before the
 * other methods. Explosion triggers lower the shared GameWorldLevel.hp, may play a sound, and
 * start a red blink during which playerModel.blinkActivated blocks further hits. When hp runs out,
 * destroyCharacterSignal tells the mediator. The Dead and Revived animator bools are set by
 * DestroyCharacter and ReviveCharacter and cleared in Update once the animator reaches the
 * matching state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodenamePanda.Api;
using SmartLocalization;
using strange.extensions.signal.impl;
using strange.extensions.injector;
using strange.extensions.mediation.impl;

namespace CodenamePanda.Game
{
    public class PlayerMovementView : View
    {
        /// <summary>
        /// Set by the mediator from the shield signal; while it is true, explosions do no damage.
        /// </summary>
        public bool isShieldActivated;
        public bool isFlashActivated;
        public string msg;
        private CharacterController characterController;
        private Animator anim;
        /// <summary>
        /// Fired when a hit leaves no hp; the mediator listens to it.
        /// </summary>
        public Signal destroyCharacterSignal = new Signal();

        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public GlobalUIStatusSignal changeUIStateSignal { get; set; }

        [Inject]
        public ICommonConfig commonConfig { get; set; }

        private Transform playerMesh;
        private Color originalColor;
        /// <summary>
        /// One saved color per material, restored after each red flash, with room for 20 materials.
        /// </summary>
        private Color[] originalColors = new Color[20];
        private bool blinking;
        /// <summary>
        /// Set on the first hit and cleared only when the blink ends, so an explosion that stays
        /// inside the trigger counts once.
        /// </summary>
        private bool previouslyHit;

        public void Init()
        {
            playerMesh = transform.Find ("Panda/Panda");
            originalColor = playerMesh.renderer.material.color;
            for (int i = 0; i < playerMesh.renderer.materials.Length; i++) {
                originalColors[i] = playerMesh.renderer.materials[i].color;
            }

            characterController = GetComponent<CharacterController>();
            anim = GetComponentInChildren<Animator>();
        }

        /// <summary>
        /// Drives the Speed parameter from the controller's actual motion: 1 while velocity is
        /// nonzero, 0 otherwise.
        /// </summary>
        public void SetInput(int input)
        {
            if (characterController.velocity != Vector3.zero)
            {
                anim.SetFloat(Animator.StringToHash("Speed"), 1.0f);
            }
            else
            {
                anim.SetFloat(Animator.StringToHash("Speed"), 0.0f);
            }
        }

        /// <summary>
        /// Starts the death animation and disables every collider on or below the character.
        /// </summary>
        public void DestroyCharacter()
        {
            anim.SetBool (Animator.StringToHash ("Dead"), true);
            Collider[] colliders = this.gameObject.GetComponentsInChildren<Collider>();
            foreach(Collider c in colliders){
                c.enabled = false;
            }
        }

        /// <summary>
        /// Mirrors DestroyCharacter and adds a 5-second blink that keeps hits off while the player
        /// recovers.
        /// </summary>
        public void ReviveCharacter()
        {
            anim.SetBool (Animator.StringToHash ("Revived"), true);
            Collider[] colliders = this.gameObject.GetComponentsInChildren<Collider>();
            foreach(Collider c in colliders){
                c.enabled = true;
            }
            routineRunner.StartPausableCoroutine (showBlink(5f));
        }

        /// <summary>
        /// OnTriggerStay fires on every physics step while overlapping, so the guards below limit
        /// damage to one hit per blink.
        /// </summary>
        void OnTriggerStay(Collider collider)
        {
            if (collider.tag == "Explosion" && !previouslyHit && !isShieldActivated && !playerModel.blinkActivated)
            {
                previouslyHit = true;
                routineRunner.StartPausableCoroutine (showBlink(1f));
                
                // A hit at hp 1 or less is fatal. The signal is dispatched before hp is set to 0,
                // so listeners reading hp during the dispatch still see the old value.
                if (GameWorldLevel.hp <= 1)
                {
                    if (commonConfig.soundsOn)
                    {
                        // Uses the object's AudioSource, adding one when none is returned.
                        AudioSource audio = this.gameObject.GetComponent<AudioSource>() ?? this.gameObject.AddComponent<AudioSource>();
                        audio.clip = Resources.Load("sounds/cartoon-game-voice-wounded") as AudioClip;
                        audio.Play();
                    }
                    destroyCharacterSignal.Dispatch();
                    GameWorldLevel.hp = 0;
                    
                }
                else
                {
                    if (commonConfig.soundsOn)
                    {
                        AudioSource audio = this.gameObject.GetComponent<AudioSource>() ?? this.gameObject.AddComponent<AudioSource>();
                        audio.clip = Resources.Load("sounds/punch-bone-break-and-male-groa") as AudioClip;
                        audio.Play();
                    }

                    GameWorldLevel.hp--;
                }
            }
        }

        void Update ()
        {
            // Dead and Revived act as one-shot flags: each is cleared once base layer 0 reaches
            // Dying or Idle, so the transition is not entered again.
            if (anim.GetBool (Animator.StringToHash ("Dead")) == true) {
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("Dying")) {
                    anim.SetBool (Animator.StringToHash ("Dead"), false);
                }
            }

            if (anim.GetBool (Animator.StringToHash ("Revived")) == true) {
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("Idle")) {
                    anim.SetBool (Animator.StringToHash ("Revived"), false);
                }
            }
        }

        /// <summary>
        /// The blink lasts about waitTime seconds: each pass spans two waits, so it subtracts two
        /// frame times plus 0.002.
        /// </summary>
        IEnumerator Blink(int waitTime)
        {
            // Stays raised for the whole blink; both the mediator and OnTriggerStay ignore damage
            // while it is set.
            playerModel.blinkActivated = true;
            float timer = waitTime;

            while (timer >= 0) {                
                foreach (Material m in playerMesh.renderer.materials) {
                    m.color = Color.red;
                }
                yield return .001f;
                for (int i = 0; i < playerMesh.renderer.materials.Length; i++) {
                    playerMesh.renderer.materials[i].color = originalColors[i];
                }
                yield return .001f;
                // At 60 frames per second each pass subtracts about 0.035, so a 1-second blink
                // takes about 29 red-and-back passes.
                timer = timer - (2 * Time.deltaTime + .002f);
            }

            // Both flags clear together, which re-arms hit detection.
            playerModel.blinkActivated = false;
            previouslyHit = false;
        }
        
        /// <summary>
        /// duration is truncated for Blink, so 1f gives 1 and 5f gives 5. After waiting duration,
        /// the first material gets its saved color back.
        /// </summary>
        IEnumerator showBlink(float duration)
        {
            routineRunner.StartPausableCoroutine (Blink((int)duration));
            yield return duration;
            playerMesh.renderer.material.color = originalColor;
        }
    }
}
