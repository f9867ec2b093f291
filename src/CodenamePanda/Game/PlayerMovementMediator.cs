/*
 * Drives the player character each frame and reacts to game-wide events about it. OnRegister sets
 * up the view and starts a pausable coroutine. That coroutine polls input and moves the character
 * along the path finder's waypoint network. OnRegister also subscribes handlers, and OnRemove
 * unsubscribes them. Damage flows from the view's destroy signal through the global destroy-player
 * signal into the shared GameWorldLevel.hp counter, and a revive restores hp from the player
 * model. When a level-complete message arrives, progress, gold and diamonds are written to the
 * local player table before the completed screen is shown and the game is paused.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using UnityEngine;
using Jalvivio.Security;
using CodenamePanda.Api;
using strange.extensions.injector;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using SmartLocalization;

namespace CodenamePanda.Game
{
    public class PlayerMovementMediator : Mediator
    {
        /// <summary>
        /// Set in OnRegister from the same GameObject and passed to movementControl.Move on every
        /// frame.
        /// </summary>
        private CharacterController characterController;
        /// <summary>
        /// Handle of the movement loop, kept so the loop can be taken out of the runner with
        /// RemovePausableCoroutine.
        /// </summary>
        private CoroutineNode coroutine;

        [Inject]
        public PlayerMovementView view { get; set; }

        [Inject]
        public GlobalDestroyPlayerSignal globalDestroyPlayerSignal { get; set; }

        [Inject]
        public ActivateShieldSignal activateShieldSignal { get; set; }

        [Inject]
        public ActivateFlashSignal activateFlashSignal { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        [Inject]
        public IMovementControl movementControl { get; set; }

        [Inject]
        public ICommonConfig commonConfig { get; set; }

        [Inject]
        public IPathFinder pathFinder { get; set; }

        [Inject(GameInputType.KEYBOARD)]
        public IInput keyboardInput { get; set; }

        [Inject(GameInputType.JOYSTICK)]
        public IInput joystickInput { get; set; }

        [Inject(GameInputType.CONTROLLER)]
        public IInput controllerInput { get; set; }

        [Inject]
        public GlobalUIStatusSignal changeUIStateSignal { get; set; }

        [Inject]
        public SendBubbleMsgSignal sendBubbleMsgSignal { get; set; }

        [Inject]
        public PauseGameSignal pauseGameSignal { get; set; }

        [Inject]
        public PlaceBombSignal placeBombSignal { get; set; }

        [Inject]
        public ShowCompletedSignal showCompletedSignal { get; set; }

        [Inject]
        public GlobalReviveSignal reviveSignal { get; set; }

        public override void OnRegister()
        {
            // Init runs first because the movement loop calls view.SetInput, which relies on the
            // controller and animator that Init looks up.
            view.Init();

            characterController = GetComponent<CharacterController>();
            coroutine = routineRunner.StartPausableCoroutine(UpdateMovement());

            globalDestroyPlayerSignal.AddListener(OnGlobalDestroyPlayer);
            activateShieldSignal.AddListener(OnActivateShield);
            activateFlashSignal.AddListener(OnActivateFlash);
            view.destroyCharacterSignal.AddListener(OnDestroyCharacter);
            sendBubbleMsgSignal.AddListener(OnSendBubbleMsgSignal);
            showCompletedSignal.AddListener(OnShowCompletedSignal);
            // Switches the shared UI to its in-game state once the player is registered.
            changeUIStateSignal.Dispatch(UIState.GAME);
            reviveSignal.AddListener(OnRevive);
        }

        public override void OnRemove()
        {
            globalDestroyPlayerSignal.RemoveListener(OnGlobalDestroyPlayer);
            activateShieldSignal.RemoveListener(OnActivateShield);
            activateFlashSignal.RemoveListener(OnActivateFlash);
            view.destroyCharacterSignal.RemoveListener(OnDestroyCharacter);
            sendBubbleMsgSignal.RemoveListener(OnSendBubbleMsgSignal);
            showCompletedSignal.RemoveListener(OnShowCompletedSignal);
            reviveSignal.RemoveListener(OnRevive);
        }

        /// <summary>
        /// Stores the text on the view and shows it in the parent's speech bubble for 2 seconds of
        /// game time.
        /// </summary>
        private void OnSendBubbleMsgSignal(string msg)
        {
            view.msg = msg;
            routineRunner.StartPausableCoroutine(showBubble(2f, msg));
        }

        /// <summary>
        /// Follows the same 2-second pattern, but ends in the level-completed screen instead of
        /// hiding a bubble.
        /// </summary>
        private void OnShowCompletedSignal(string msg)
        {
            view.msg = msg;
            routineRunner.StartPausableCoroutine(showCompleted(2f, msg));
        }

        private IEnumerator showBubble(float waitTime, string msg)
        {
            // The bubble is looked up on this object or its parents each time a message arrives.
            SpeechBubble speechBubble = gameObject.GetComponentInParent <SpeechBubble>();
            speechBubble.setCaption(msg);
            speechBubble.ShowBubble();

            // The pausable runner reads a yielded float as game seconds.
            yield return waitTime;

            speechBubble.HideBubble();
        }

        private IEnumerator showCompleted(float waitTime, string msg)
        {
            // Saving and scoring happen before the 2-second wait, and the score uses the seconds
            // since the level loaded at this moment.
            saveStatus();
            Score.calculateScore(Time.timeSinceLevelLoad);
            yield return waitTime;
            // The completed screen is switched on first, then the pause signal is dispatched.
            changeUIStateSignal.Dispatch(UIState.LEVEL_COMPLETED);
            pauseGameSignal.Dispatch();
        }

        /// <summary>
        /// Runs once per frame (yield null) for as long as the runner keeps it. Input sources are
        /// tried in the order controller, joystick, keyboard. A later source is read only when the
        /// earlier ones report NONE, so controller input hides keyboard input in the same frame.
        /// </summary>
        private IEnumerator UpdateMovement()
        {
            while (true)
            {
                int input = controllerInput.GetInput();
                if (InputHelper.CheckInput(input, GameInputEvent.NONE))
                {
                    input = joystickInput.GetInput();
                    if (InputHelper.CheckInput(input, GameInputEvent.NONE))
                    {
                        input = keyboardInput.GetInput();
                    }
                }
                view.SetInput(input);
                // A bomb request is dispatched on every frame that CheckInput reports PLANT_BOMB,
                // not only on the first one.
                if (InputHelper.CheckInput(input, GameInputEvent.PLANT_BOMB))
                    placeBombSignal.Dispatch();

                // The network is fetched anew each frame, so changes from the path finder take
                // effect on the next step.
                List<Vector3> waypointNetwork = pathFinder.GetWaypointNetwork();

                movementControl.Move(input, waypointNetwork, this.gameObject, characterController, playerModel.speed);

                yield return null;
            }
        }

        /// <summary>
        /// Raised by the view when a hit finds hp at 1 or less. Forwards the event to every
        /// listener of the global destroy signal, including this class's own OnGlobalDestroyPlayer,
        /// then shows the level-failed screen after 2 seconds.
        /// </summary>
        private void OnDestroyCharacter()
        {
            globalDestroyPlayerSignal.Dispatch();

            routineRunner.StartPausableCoroutine (showRescuePopup(2f));
        }

        /// <summary>
        /// Ignored while the player is blinking after a hit. At hp 1 or below the timer stops, the
        /// death animation plays and hp drops, e.g. from 1 to 0. Above 1, hp only drops by one,
        /// e.g. from 3 to 2.
        /// </summary>
        private void OnGlobalDestroyPlayer()
        {
            if (!playerModel.blinkActivated)
            {
                if (GameWorldLevel.hp <= 1)
                {
                    //control time
                    GameTime.StopTimer();
                    view.DestroyCharacter();
                    GameWorldLevel.hp--;
                }
                else if (GameWorldLevel.hp > 0)
                {
                    GameWorldLevel.hp--;
                }
            }
        }

        /// <summary>
        /// Undoes a death: resumes game time, re-enables the character's colliders with a 5-second
        /// blink, and refills the shared hp from the model's HP.
        /// </summary>
        private void OnRevive()
        {
            GameTime.Resume();
            view.ReviveCharacter();
            playerModel.isPlayerAlive = true;
            GameWorldLevel.hp = playerModel.HP;
        }

        private void DestroyCharacter()
        {
            if (GameWorldLevel.hp == 0 && !view.isFlashActivated)
            {
                routineRunner.RemovePausableCoroutine(coroutine);
                Destroy(this.gameObject, commonConfig.timeAfterDeadCharactersDisappear);
            }
        }

        private void OnActivateShield(bool isShieldActivated)
        {
            view.isShieldActivated = isShieldActivated;
        }

        private void OnActivateFlash(bool isFlashActivated)
        {
            view.isFlashActivated = isFlashActivated;
        }

        private IEnumerator showRescuePopup(float waitTime)
        {
            yield return waitTime;
            changeUIStateSignal.Dispatch(UIState.LEVEL_FAILED);
        }

        /// <summary>
        /// Doubles each double quote so the value can sit inside a double-quoted SQL literal; null
        /// becomes an empty string.
        /// </summary>
        private static string QuoteValue(string value)
        {
            return value == null ? string.Empty : value.Replace("\"", "\"\"");
        }

        /// <summary>
        /// Reads the saved progress for this device, computes the level after the one just
        /// finished, adds the level's gold and diamonds to the running totals, and writes them
        /// back. The row is keyed by the Encrypt result of the device identifier, and each stored
        /// value goes through the same Encrypt call.
        /// </summary>
        private void saveStatus()
        {
            AnoCrypt crypt = new AnoCrypt();
            string guid = crypt.Encrypt(SystemInfo.deviceUniqueIdentifier);
            SqliteDatabase sqlDB = new SqliteDatabase("config.db");
            string query = "SELECT level_completed FROM `player` WHERE guid = \"" + QuoteValue(guid) + "\" LIMIT 1 ";
            DataTable dt = sqlDB.ExecuteQuery(query);
            // Stays empty when this device has no row yet.
            string level = string.Empty;

            if (dt.Rows.Count != 0)
            {
                // The query is limited to one row, so this loop sets level at most once.
                foreach (DataRow dr in dt.Rows)
                {
                    level = crypt.Decrypt((string)dr["level_completed"]);
                }
            }

            int savedWorld = 0;
            int savedLevel = 0;

            // Index 0 is read as the world and index 1 as the level. A failed parse leaves
            // TryParse's output at 0, so unreadable progress counts as world 0, level 0.
            int.TryParse(WorldLevelExtractor.getWorldLevel(0, level), out savedWorld);
            int.TryParse(WorldLevelExtractor.getWorldLevel(1, level), out savedLevel);

            int nextLevel = 0;
            int nextWorld = 0;

            int.TryParse(WorldLevelExtractor.getWorldLevel(1, GameWorldLevel.currentWorldLevel), out nextLevel);
            int.TryParse(WorldLevelExtractor.getWorldLevel(0, GameWorldLevel.currentWorldLevel), out nextWorld);

            // Levels run 0 to 9 within a world: finishing 1-9 gives 2-0, while finishing 2-4 gives
            // 2-5.
            if (nextLevel == 9)
            {
                nextLevel = 0;
                nextWorld = nextWorld + 1;
            }
            else
            {
                nextLevel = nextLevel + 1;
            }

            string newLevel = string.Empty;

            // From part 3 onward with a level of 1 or more, the stored level is pinned to 3-0;
            // nextWorld is set to -1 so the comparison below never sees it as further progress.
            if (nextWorld >= 3 && nextLevel >= 1)
            {
                nextWorld = -1;
                newLevel = crypt.Encrypt("3-0");
            }
            else
            {
                newLevel = crypt.Encrypt(nextWorld.ToString() + "-" + nextLevel.ToString());
            }

            // Each gold unit collected in the level adds 100 to the total, e.g. 3 collected adds
            // 300, while diamonds are added one to one. Both totals are raised in memory whether
            // or not progress advanced.
            commonConfig.playerGold = commonConfig.playerGold + (playerModel.gold * 100);
            commonConfig.playerDiamonds = commonConfig.playerDiamonds + playerModel.diamonds;

            // Progress is written only when the next level comes after the saved one, comparing
            // world first and then level. With 2-5 saved and 2-3 next, 2-5 stays, but gold and
            // diamonds are written in both branches.
            if (nextWorld > savedWorld || (nextWorld == savedWorld && nextLevel > savedLevel))
            {
                query = "UPDATE `player` SET level_completed = \"" + QuoteValue(newLevel) + "\", diamond = \"" + QuoteValue(crypt.Encrypt(commonConfig.playerDiamonds.ToString())) + "\", gold = \"" + QuoteValue(crypt.Encrypt(commonConfig.playerGold.ToString())) + "\"  WHERE guid = \"" + QuoteValue(guid) + "\"";
                sqlDB.ExecuteNonQuery(query);
            }
            else
            {
                query = "UPDATE `player` SET diamond = \"" + QuoteValue(crypt.Encrypt(commonConfig.playerDiamonds.ToString())) + "\", gold = \"" + QuoteValue(crypt.Encrypt(commonConfig.playerGold.ToString())) + "\"  WHERE guid = \"" + QuoteValue(guid) + "\"";
                sqlDB.ExecuteNonQuery(query);
            }            
        }
    }
}
