/*
 * Applies explosion hits to a destroyable cube. Each hit reported by the view lowers the cube one
 * step. Once the hit count reaches the cube's effective HP, the cube is dropped to y 0 and
 * destroyed, a waypoint is created at its position, and any item lying under it is revealed. A
 * cage holding a panda kid lingers for its breaking animation. When GameWorldLevel.wincon is 1,
 * breaking such a cage also advances achievements and the remaining-kid counter, signalling
 * completion when the counter reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.mediation.impl;
using CodenamePanda.Api;

namespace CodenamePanda.Game
{
    public class DestroyableCubeMediator : Mediator
    {
        [Inject] public DestroyableCubeView view { get; set; }
        [Inject] public CreateWaypointAtPositionSignal createWaypointAtPositionSignal { get; set; }

        [Inject] public IPlayerModel playerModel { get; set; }
        [Inject] public ICommonConfig commonConfig { get; set; }

        [Inject] public GlobalUIStatusSignal changeUIStateSignal { get; set; }
        [Inject] public IRoutineRunner routineRunner { get; set; }

        [Inject] public SendBubbleMsgSignal sendBubbleMsgSignal { get; set; }

        [Inject] public GlobalPauseGameSignal globalPauseGameSignal { get; set; }

        [Inject] public ShowCompletedSignal showCompleteSignal { get; set; }

        private AudioSource audioItem;
        private AudioSource audio;

        /// <summary>
        /// Subscribes to bubble messages and the view's destroy signal; OnRemove removes both.
        /// </summary>
        public override void OnRegister()
        {
            view.Init();
            sendBubbleMsgSignal.AddListener(OnSendBubbleMsgSignal);

            view.destroySignal.AddListener(OnDestroySignal);
            view.anim = GetComponentInChildren<Animator>();
        }

        public override void OnRemove()
        {
            view.destroySignal.RemoveListener(OnDestroySignal);
            sendBubbleMsgSignal.RemoveListener(OnSendBubbleMsgSignal);
        }

        private void OnSendBubbleMsgSignal(string msg)
        {
            // Each bubble message received is stored on the view, including the empty string this
            // class dispatches after a rescue.
            view.msg = msg;
        }

        private void OnDestroySignal()
        {
            Vector3 newPosition = transform.position;

            // cube will be destroyed by the amount of power
            int Power = GameWorldLevel.power - 1;

            // With GameWorldLevel.power at 0, the reduction would be -1 and so add a hit; when the
            // player model's Power is also 0, it becomes 1 instead.
            if (GameWorldLevel.power == 0 && playerModel.Power == 0) {
                Power = 1;
            }

            int HP = view.HP - Power;

            if (HP == 0)
            {
                HP = 1;
            }

            // Worked examples with view.HP 3: level power 1 gives Power 0, HP 3, a step of 1/3 and
            // destruction on the third hit. Level power 2 gives HP 2, steps of 0.5 and two hits.
            // Level power 5 gives HP -1, a step clamped to 1 and, after the clamp below, one hit.
            float amount = 1f / HP;

            amount = (amount < 0) ? 1 : amount;
            //set new y position for cube
            newPosition.y -= amount;

            //accumulate count for cube to be destroyed
            view.count++;

            HP = (HP < 0) ? 1 : HP;
            // The check is an exact match, so a cube is finished on precisely the HP-th hit.
            if (view.count == HP)
            {
                newPosition = transform.position;
                // Snaps the cube to ground level before destroying it, so the waypoint below is
                // created at y 0.
                newPosition.y = 0;
                gameObject.transform.position = newPosition;

                // if it is the cage with panda kid, will have the animation of breaking the cage
                if (gameObject.name.Equals("cube_des_kid(Clone)"))
                {
                    if (commonConfig.soundsOn)
                    {
                        audio = gameObject.AddComponent<AudioSource>();
                        audio.clip = Resources.Load("sounds/008701536-applause-cheering-children") as AudioClip;
                        audio.Play();
                    }
                    // The two-second delay lets the cage animation and the applause play before
                    // the object goes.
                    UnityEngine.Object.Destroy(gameObject, 2);
                } else
                {
                    UnityEngine.Object.Destroy(gameObject);
                }


                // transform is still valid here because Unity destroys the object only at the end
                // of the frame.
                createWaypointAtPositionSignal.Dispatch(transform.position);

                if (GameWorldLevel.wincon == 1 && gameObject.name.Equals("cube_des_kid(Clone)"))
                {
                    GamesServicesManager.Instance.IncrementAchievement(GamesServicesManager.Achievements.ForSavedPandas[0], 1);
                    GamesServicesManager.Instance.IncrementAchievement(GamesServicesManager.Achievements.ForSavedPandas[1], 1);
                    GamesServicesManager.Instance.IncrementAchievement(GamesServicesManager.Achievements.ForSavedPandas[2], 1);
                    GameWorldLevel.pandaKidCounter--;

                    sendBubbleMsgSignal.Dispatch(string.Empty);

                    // Completion is signalled when the counter reaches zero after a kid is freed.
                    if (GameWorldLevel.pandaKidCounter == 0)
                    {
                        showCompleteSignal.Dispatch(string.Empty);
                    }
                }

                ShowItemUnderCube();
            }
            else
            {
                gameObject.transform.position = newPosition;
            }

        }

        public void ShowItemUnderCube()
        {
            GameObject[] items = GameObject.FindGameObjectsWithTag("Item");

            foreach (GameObject item in items)
            {
                // Items match only on exactly equal x and z, so a cube and its item must share
                // grid coordinates. Only the first match is revealed.
                if (item.transform.position.x == gameObject.transform.position.x)
                {
                    if (item.transform.position.z == gameObject.transform.position.z)
                    {
                        item.transform.GetChild(0).gameObject.SetActive(true);
                        if (commonConfig.soundsOn)
                        {
                            audioItem = item.transform.GetChild(0).gameObject.AddComponent<AudioSource>();
                            audioItem.clip = Resources.Load("sounds/018154772-approved-interface-sound-8") as AudioClip;

                            routineRunner.StartPausableCoroutine(itemAudio());
                        }
                        break;
                    }
                }
            }

            return;
        }

        IEnumerator itemAudio()
        {
            // The pausable runner reads a yielded float as game seconds.
            yield return 0.5f;

            audioItem.Play();
        }

        private IEnumerator showWinPopup(float waitTime)
        {
            SpeechBubble speechBubble = gameObject.GetComponentInParent<SpeechBubble>();
            speechBubble.setCaption("I saved the Panda kid!!!");
            speechBubble.ShowBubble();

            yield return waitTime;

            changeUIStateSignal.Dispatch(UIState.LEVEL_COMPLETED);

            speechBubble.HideBubble();
        }

    }
}
