/*
 * Shows the shield object only while the shield signal says it is active. OnRegister hands the
 * injected game camera to the view, hides the object, then listens for ActivateShieldSignal, whose
 * bool is applied as the object's active state.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.injector;

namespace CodenamePanda.Game
{
    public class PlayerShieldMediator : Mediator
    {
        [Inject]
        public PlayerShieldView view { get; set; }

        [Inject]
        public ActivateShieldSignal activateShieldSignal { get; set; }

        [Inject(CodenamePandaElement.GAME_CAMERA)]
        public Camera gameCamera { get; set; }

        public override void OnRegister()
        {
            view.Init(this.gameCamera);
           
            // Starts hidden until the first activation.
            this.gameObject.SetActive(false);
            activateShieldSignal.AddListener(OnActivateShield);
        }

        public override void OnRemove()
        {
            activateShieldSignal.RemoveListener(OnActivateShield);
        }

        private void OnActivateShield(bool isShieldActivated)
        {
            this.gameObject.SetActive(isShieldActivated);
        }
    }
}
