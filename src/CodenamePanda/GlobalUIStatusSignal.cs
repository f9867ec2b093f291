/*
 * Strange signal type carrying a UIState, injected by views to broadcast UI state changes.
 */
using UnityEngine;
using strange.extensions.signal.impl;

using CodenamePanda.UI;

namespace CodenamePanda {
	public class GlobalUIStatusSignal : Signal<UIState> {}
	
}
