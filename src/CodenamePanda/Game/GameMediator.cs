/*
 * Bridges the game view and the rest of the game. Button presses from the view become global
 * signals, and the view's screen state is switched to match. Raw input is forwarded as
 * gameInputSignal, and detonator and explosion-range changes are written to the player model.
 * OnRemove removes the same set of listeners that OnRegister adds. A mapping from UI states to the
 * same global signals, and a screenshot upload to Facebook, are also defined here.
 */
using System.Collections;
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using CodenamePanda.Api;

namespace CodenamePanda.Game
{
    public class GameMediator : Mediator
    {
        [Inject] public GlobalStartGameSignal globalStartGameSignal { get; set; }
        [Inject] public GlobalPauseGameSignal globalPauseGameSignal { get; set; }
        [Inject] public GlobalUnpauseGameSignal globalUnpauseGameSignal { get; set; }
        [Inject] public GlobalRestartGameSignal globalRestartGameSignal { get; set; }
        [Inject] public GlobalQuitToMenuSignal globalQuitToMenuSignal { get; set; }
        [Inject] public GlobalChangeCameraSignal globalChangeCameraSignal { get; set; }
        [Inject] public GlobalPlaceBombSignal globalPlaceBombSignal { get; set; }
        [Inject] public GlobalDetonateBombsSignal globalDetonateSignal { get; set; }
        [Inject] public GameInputSignal gameInputSignal { get; set; }
        [Inject] public GlobalSetShieldSignal globalSetShieldSignal { get; set; }
        [Inject] public GlobalUIStatusSignal changeUIStateSignal { get; set; }

        [Inject] public GameView view { get; set; }
        [Inject] public ICommonConfig commonConfig { get; set; }
        [Inject] public IGameModel gameModel { get; set; }
        [Inject] public IPlayerModel playerModel { get; set; }

        public override void OnRegister()
        {
            view.init();
            view.SetWorlds(commonConfig.worlds);
            view.gameActionSignal.AddListener(OnGameAction);
            view.gameInputSignal.AddListener(OnGameInput);
            view.hasDetonatorSignal.AddListener(OnHasDetonator);
            view.explosionRadiusChangeSignal.AddListener(OnExplosionRadiusChange);
        }

        public override void OnRemove()
        {
            view.gameActionSignal.RemoveListener(OnGameAction);
            view.gameInputSignal.RemoveListener(OnGameInput);
            view.hasDetonatorSignal.RemoveListener(OnHasDetonator);
            view.explosionRadiusChangeSignal.RemoveListener(OnExplosionRadiusChange);
        }

        private void OnGameAction(GameView.PushButton button, object obj)
        {
            switch (button)
            {
                case GameView.PushButton.START_GAME:
                    // obj carries the level path; if it is not a string, as yields null, and that
                    // null is dispatched.
                    string levelPath = obj as string;
                    globalStartGameSignal.Dispatch(levelPath);
                    view.SetState(GameView.ScreenState.GAME);
                    break;
                case GameView.PushButton.PAUSE_GAME:
                    globalPauseGameSignal.Dispatch();
                    // Pausing both stops the game through the global signal and asks the UI layer
                    // to show its pause menu.
                    changeUIStateSignal.Dispatch(UIState.PAUSE_MENU);
                    view.SetState(GameView.ScreenState.PAUSE_MENU);
                    break;
                case GameView.PushButton.UNPAUSE_GAME:
                    globalUnpauseGameSignal.Dispatch();
                    view.SetState(GameView.ScreenState.GAME);
                    break;
                case GameView.PushButton.RESTART_GAME:
                    // Restart reuses the level path the game model recorded, so the same level
                    // reloads.
                    globalRestartGameSignal.Dispatch(gameModel.loadedLevelPath);
                    view.SetState(GameView.ScreenState.GAME);
                    break;
                case GameView.PushButton.QUIT_TO_MENU:
                    globalQuitToMenuSignal.Dispatch();
                    view.SetState(GameView.ScreenState.MENU);
                    break;
                case GameView.PushButton.CHANGE_CAMERA_VIEW:
                    // Camera switching, bomb placing, detonation and shield only forward a global
                    // signal, without changing the screen state.
                    globalChangeCameraSignal.Dispatch();
                    break;
                case GameView.PushButton.PLACE_BOMB:
                    globalPlaceBombSignal.Dispatch();
                    break;
                case GameView.PushButton.DETONATE_BOMBS:
                    globalDetonateSignal.Dispatch();
                    break;
                case GameView.PushButton.SETSHIELD:
                    globalSetShieldSignal.Dispatch();
                    break;
                // Sharing is a no-op here; nothing is dispatched.
                case GameView.PushButton.FB_SHARE:
                    break;
            }
        }

        private void OnGameInput(int input)
        {
            gameInputSignal.Dispatch(input);
        }

        private void OnHasDetonator(bool hasDetonator)
        {
            // The view's detonator and radius changes go only to the player model; nothing is
            // dispatched.
            playerModel.hasDetonator = hasDetonator;
        }

        private void OnExplosionRadiusChange(int explosionRange)
        {
            playerModel.explosionRange = explosionRange;
        }

        private void OnChangeUIState(UIState state)
        {
            switch (state)
            {
                case UIState.GAME:
                    // GAME starts the level stored in GameWorldLevel.value rather than one passed
                    // in.
                    string levelPath = GameWorldLevel.value;
                    globalStartGameSignal.Dispatch(levelPath);
                    break;
                case UIState.PAUSE_MENU:
                    // Both PAUSE_MENU and MENU dispatch unpause, and SHARE does nothing.
                    globalUnpauseGameSignal.Dispatch();
                    break;
                case UIState.RESTART:
                    globalRestartGameSignal.Dispatch(gameModel.loadedLevelPath);
                    break;
                case UIState.QUIT:
                    globalQuitToMenuSignal.Dispatch();
                    break;
                case UIState.MENU:
                    globalUnpauseGameSignal.Dispatch();
                    break;
                case UIState.SHARE:
                    break;
            }
        }

        private IEnumerator TakeScreenshot()
        {
            // ReadPixels must run after rendering finishes, so the end of the frame is awaited
            // first.
            yield return new WaitForEndOfFrame();

            var width = Screen.width;
            var height = Screen.height;
            var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
            // Read screen contents into the texture
            tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
            // Apply uploads the pixels just read into the RGB24, mipmap-free texture before PNG
            // encoding.
            tex.Apply();
            byte[] screenshot = tex.EncodeToPNG();

            var wwwForm = new WWWForm();
            wwwForm.AddBinaryData("image", screenshot, "InteractiveConsole.png");
            Facebook.FacebookDelegate callback = null;

            // Posts the PNG to the Graph API me/photos endpoint as the image field; with a null
            // callback, the response is not handled.
            FB.API("me/photos", Facebook.HttpMethod.POST, callback, wwwForm);
        }
    }
}
