/*
 * Connects the injected layout view to input-method change events: registering initializes the
 * view and subscribes, removal unsubscribes, and each event passes its input method to ChangeUI.
 */
using strange.extensions.mediation.impl;
using CodenamePanda.Api;
using UnityEngine;
namespace CodenamePanda.UI
{
	public class UILayoutMediator : Mediator
	{
		[Inject]
		public UILayoutView view {get; set;}

		public override void OnRegister()
		{
			view.Init ();
			EventManager.instance.AddListener<InputChangeEvent> (OnInputMethodChanged);
		}
		public override void OnRemove()
		{
			EventManager.instance.RemoveListener<InputChangeEvent> (OnInputMethodChanged);
		}
		void  OnInputMethodChanged(InputChangeEvent e)
		{
			view.ChangeUI (e.inputMethod);
		}

	}
}
