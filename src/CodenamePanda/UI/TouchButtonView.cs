using CodenamePanda.Game;
using UnityEngine;

namespace CodenamePanda.UI
{
	/// <summary>
	/// A button of the in-game HUD. Set up as type 1 it hands its action on to the game (through
	/// GameView's gameActionSignal), or makes the action button it is tied to the active one; as
	/// type 2 it opens and closes its panel. A disabled button does nothing.
	/// </summary>
	public class TouchButtonView : MonoBehaviour
	{
		public GameView.PushButton action;
		public bool hasAction = true;
		private int type;
		private SpecialsSelectorView panel;
		private TouchButtonView actionButton;

		public void SetupButton(int type)
		{
			this.type = type;
		}

		public void SetupButton(int type, SpecialsSelectorView panel)
		{
			this.type = type;
			this.panel = panel;
		}

		public void SetupButton(int type, TouchButtonView actionButton)
		{
			this.type = type;
			this.actionButton = actionButton;
		}

		/// <summary>Shows the given action button in its slot, in place of the others of this panel.</summary>
		public void selectButtonAsActive(TouchButtonView button)
		{
			foreach (TouchButtonView selector in transform.parent.GetComponentsInChildren<TouchButtonView>(true))
				if (selector.actionButton != null)
					selector.actionButton.gameObject.SetActive(selector.actionButton == button);
		}

		public void PressBegan()
		{
		}

		public void PressEnded()
		{
			if (!enabled)
				return;
			if (type == 2 && panel != null)
				panel.Toggle();
			else if (actionButton != null)
				selectButtonAsActive(actionButton);
			else if (hasAction)
				Object.FindObjectOfType<GameView>().gameActionSignal.Dispatch(action, null);
		}

		void OnMouseUp()
		{
			PressEnded();
		}
	}
}
