/*
 * Connects the camera view to game signals. It initialises the view with the injected game camera,
 * follows a player when activated, and deactivates when an activation carries no player. It also
 * forwards global camera-change requests to the view.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace CodenamePanda.Game
{
    public class CameraMediator : Mediator
    {
        [Inject]
        public CameraView view { get; set; }

        [Inject]
        public CameraActivationSignal cameraActivationSignal { get; set; }

        [Inject]
        public GlobalChangeCameraSignal globalChangeCameraSignal { get; set; }

        [Inject(CodenamePandaElement.GAME_CAMERA)]
        public Camera gameCamera { get; set; }

        public override void OnRegister()
        {
            view.Init(gameCamera);
            cameraActivationSignal.AddListener(OnCameraActivation);
            globalChangeCameraSignal.AddListener(OnChangeCamera);
        }

        /// <summary>
        /// The listeners are removed so a removed view no longer receives camera signals.
        /// </summary>
        public override void OnRemove()
        {            
            cameraActivationSignal.RemoveListener(OnCameraActivation);
            globalChangeCameraSignal.RemoveListener(OnChangeCamera);
        }

        private void OnCameraActivation(GameObject player)
        {
            // A null player is the request to deactivate, not a failure case.
            if(player != null)
            {
                view.ActivateCamera(player);            
            } 
            else
            {
                view.DeactivateCamera();
            }
        }

        private void OnChangeCamera()
        {
            view.ChangeCamera();
        }
    }
}
