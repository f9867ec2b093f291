/*
 * Rearranges the on-screen controls to suit the current input method. Init caches the joystick's
 * JoystickShowHideView and applies the starting layout from InputVariant; after that, ChangeUI is
 * called again whenever the method changes. Each case sets every configured element explicitly, so
 * layouts can be switched in any order without state left over from the previous one.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;
namespace CodenamePanda.UI
{
	public class UILayoutView :View
	{
		public Image[] hideButtons;
		public CanvasGroup[] disableButtons;
		public RectTransform[] resizeButtons;
		public GameObject joystick;
		JoystickShowHideView joystickHandler;
		public RectTransform pausePopup;
		public GameObject hintsController;
		public GameObject hintsKeyboard;
		public void Init()
		{
			// This must run before ChangeUI, which uses joystickHandler in every case, so a
			// missing component would throw on the first layout applied.
			joystickHandler = joystick.GetComponent<JoystickShowHideView> ();
			ChangeUI (InputVariant.GetInputVariant ());
		}
		public void ChangeUI(InputMethod newMethod)
		{
			// An input method not listed here leaves the current layout untouched.
			switch (newMethod) {
			case InputMethod.CONTROLLER:
				// Controller and mouse-keyboard hide the button images, stop them taking raycasts
				// and shrink them to 130 by 130; the two differ only in which hint object is
				// shown.
				foreach (Image but in hideButtons)
					but.enabled = false;
				foreach (CanvasGroup cg in disableButtons)
					cg.blocksRaycasts = false;
                foreach (RectTransform rt in resizeButtons)
                    rt.sizeDelta = new Vector2(130, 130);
                hintsController.SetActive(true);
				hintsKeyboard.SetActive(false);
				joystick.SetActive(false);
				joystickHandler.enabled = false;
                pausePopup.anchoredPosition = new Vector2 (-50, -40);
				break;
			case InputMethod.MOUSEKEYBOARD:
				foreach (Image but in hideButtons)
					but.enabled = false;
				foreach (CanvasGroup cg in disableButtons)
					cg.blocksRaycasts = false;
                foreach (RectTransform rt in resizeButtons)
                    rt.sizeDelta = new Vector2(130, 130);
                hintsController.SetActive(false);
				hintsKeyboard.SetActive(true);
				joystick.SetActive(false);
				joystickHandler.enabled = false;
				pausePopup.anchoredPosition = new Vector2 (-50, -40);
				break;
			case InputMethod.TOUCH:
				// Touch restores images and raycasts and enlarges the buttons to 220 by 220.
				foreach (Image but in hideButtons)
					but.enabled = true;
				foreach (CanvasGroup cg in disableButtons)
					cg.blocksRaycasts = true;
				foreach (RectTransform rt in resizeButtons)
					rt.sizeDelta = new Vector2 (220, 220);
				// Only touch turns the joystick on; the other layouts turn it off.
				joystick.SetActive (true);
				joystickHandler.enabled = true;
				hintsController.SetActive (false);
				hintsKeyboard.SetActive (false);
				// The pause popup's x offset is 0 for touch and -50 for the other layouts.
				pausePopup.anchoredPosition = new Vector2 (0, -40);

           
                break;
			}
		}
	}
}
