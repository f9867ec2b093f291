/*
 * Keeps the injected view visible only while the global UI state is EVERYPLAY and hidden in every
 * other state, by handling the UI-state signal from registration until removal.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace CodenamePanda.EveryplayControl
{
	public class EveryplayMediator : Mediator 
	{
		#region Dependency injection
		[Inject] public EveryplayView view { get; set; }
		[Inject] public GlobalUIStatusSignal changeUIStateSignal { get; set; }
		[Inject] public GlobalUnpauseGameSignal globalUnpauseGameSignal { get; set; }
		[Inject] public GlobalPauseGameSignal globalPauseGameSignal { get; set; }
		#endregion

		public override void OnRegister()
		{
			changeUIStateSignal.AddListener (OnChangeUIState);
		}

		public override void OnRemove()
		{				
			// Mirrors the AddListener in OnRegister; without it the signal would keep calling this
			// handler after the mediator is removed.
			changeUIStateSignal.RemoveListener (OnChangeUIState);
		}

		private void OnChangeUIState( UIState state )
		{
			switch (state) 
			{
				case UIState.GAME:
					view.displayed = false;
					break;
				case UIState.RESUME:
					view.displayed = false;
					break;
				case UIState.MENU:
					view.displayed = false;
					break;
				case UIState.EVERYPLAY:
					view.displayed = true;
					break;
				// Any other state value also hides the view.
				default:
					view.displayed = false;
					break;
			}
		}
	}
}
