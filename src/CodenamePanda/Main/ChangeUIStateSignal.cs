using UnityEngine;
using strange.extensions.signal.impl;

using CodenamePanda.UI;

namespace CodenamePanda.Main {
	/// <summary>
	/// Signal carrying the UIState to switch to.
	/// </summary>
	public class ChangeUIStateSignal : Signal<UIState> {}
	
}
