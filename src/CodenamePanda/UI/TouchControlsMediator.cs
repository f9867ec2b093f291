using strange.extensions.mediation.impl;

namespace CodenamePanda.UI
{
	/// <summary>
	/// Lays out the touch HUD once it is registered, and keeps its state with the UI's.
	/// </summary>
	public class TouchControlsMediator : Mediator
	{
		[Inject]
		public TouchControlsView view { get; set; }

		[Inject]
		public IScreenUtil screenUtil { get; set; }

		[Inject]
		public GlobalUIStatusSignal changeUIStateSignal { get; set; }

		public override void OnRegister()
		{
			view.Init(screenUtil);
			changeUIStateSignal.AddListener(OnChangeUIState);
		}

		public override void OnRemove()
		{
			changeUIStateSignal.RemoveListener(OnChangeUIState);
		}

		private void OnChangeUIState(UIState state)
		{
			view.currentState = state;
		}
	}
}
