/*
 * Strange mediator for MainView. It receives the global start, restart, pause, unpause,
 * quit-to-menu and UI-status signals by injection. It also keeps its own button-and-argument
 * action signal, a UI state, a scroll position and a world list.
 */
using UnityEngine;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

using static CodenamePanda.UI.UIView;

namespace CodenamePanda.Main {
	public class MainMediator : Mediator {

		[Inject]
		public MainView view { get; set; }
		[Inject]
		public GlobalStartGameSignal globalStartGameSignal { get; set; }
		[Inject]
		public GlobalRestartGameSignal globalRestartGameSignal { get; set; }
		[Inject]
		public GlobalPauseGameSignal globalPauseGameSignal { get; set; }
		[Inject]
		public GlobalUnpauseGameSignal globalUnpauseGameSignal { get; set; }
		[Inject]
		public GlobalQuitToMenuSignal globalQuitToMenuSignal { get; set; }
		[Inject]
		public GlobalUIStatusSignal changeUIStateSignal { get; set; }

		public Signal<PushButton, object> gameActionSignal = new Signal<PushButton, object>();

		private UIState state;

		private Vector2 scrollPosition = new Vector2();
		private List<World> worlds = new List<World>();

		/// <summary>
		/// Strange calls OnRegister after injecting the view and signals, and OnRemove when the
		/// view is destroyed.
		/// </summary>
		public override void OnRegister() {

		}

		public override void OnRemove() {
		}

	}

}
