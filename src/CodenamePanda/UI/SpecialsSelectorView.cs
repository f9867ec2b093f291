using UnityEngine;

namespace CodenamePanda.UI
{
	/// <summary>
	/// The panel of special power-up selectors that the HUD's arrow button opens: open, it is the
	/// pause shop and the game is paused; closed, the shop closes as its Continue would.
	/// </summary>
	public class SpecialsSelectorView : MonoBehaviour
	{
		public void Toggle()
		{
			gameObject.SetActive(!gameObject.activeSelf);
			UiPopUpView popup = Object.FindObjectOfType<UiPopUpView>();
			if (gameObject.activeSelf)
				popup.changeUIStateSignal.Dispatch(UIState.PAUSE_SHOP);
			else
				popup.gameActionSignal.Dispatch(UiPopUpView.PushButton.UNPAUSE_GAME, null);
		}
	}
}
