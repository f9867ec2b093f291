/*
 * Copies each ActivateFlashSignal value into the view's flashing flag: true starts the blinking,
 * false stops it. The listener is dropped on removal.
 */
using strange.extensions.mediation.impl;

namespace CodenamePanda.Game
{
	public class PlayerFlashMediator : Mediator
	{
		[Inject] public PlayerFlashView view { get; set; }
		[Inject] public ActivateFlashSignal activateFlashSignal { get; set; }

		public override void OnRegister()
		{
			activateFlashSignal.AddListener(OnActivateFlash);
		}

		public override void OnRemove()
		{
			activateFlashSignal.RemoveListener(OnActivateFlash);
		}

		private void OnActivateFlash(bool isFlashActivated)
		{
			view.flashing = isFlashActivated;
		}
	}
}
