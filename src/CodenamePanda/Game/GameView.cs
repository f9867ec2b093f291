/*
 * Names the game screen's buttons and screen states and exposes four signals. Button presses, the
 * joystick's integer input, the detonator flag and the explosion radius reach their listeners
 * through these signals. Listeners are attached to the signals, not to the enums.
 */
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace CodenamePanda.Game
{
    /// <summary>
    /// The game's side of the screen: the buttons and the joystick hand their presses on through
    /// its signals.
    /// </summary>
    public class GameView : View
    {
        public enum PushButton
        {
            START_GAME,
            PAUSE_GAME,
            UNPAUSE_GAME,
            RESTART_GAME,
            QUIT_TO_MENU,
            CHANGE_CAMERA_VIEW,
            PLACE_BOMB,
            DETONATE_BOMBS,
            SETSHIELD,
            FB_SHARE,
        }

        public enum ScreenState
        {
            GAME,
            PAUSE_MENU,
            MENU,
        }

        /// <summary>
        /// Each dispatch pairs a PushButton with an untyped argument, so a listener must cast the
        /// argument to whatever that button's sender passes.
        /// </summary>
        public Signal<PushButton, object> gameActionSignal = new Signal<PushButton, object>();
        public Signal<int> gameInputSignal = new Signal<int>();
        public Signal<bool> hasDetonatorSignal = new Signal<bool>();
        public Signal<int> explosionRadiusChangeSignal = new Signal<int>();

        public void init()
        {
        }

        public void SetWorlds(List<World> worlds)
        {
        }

        public void SetState(ScreenState state)
        {
        }
    }
}
