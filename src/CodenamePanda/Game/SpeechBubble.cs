/*
 * While shown is set, draws caption each GUI pass in a 200 by 40 label, centred horizontally, with
 * its top 120 pixels above screen centre.
 */
using UnityEngine;

namespace CodenamePanda.Game
{
	/// <summary>
	/// A message over the player's head.
	/// </summary>
	public class SpeechBubble : MonoBehaviour
	{
		public string caption { get; private set; }
		public bool shown { get; private set; }

		public void setCaption(string text)
		{
			caption = text;
		}

		public void ShowBubble()
		{
			shown = true;
		}

		public void HideBubble()
		{
			shown = false;
		}

		void OnGUI()
		{
			if (shown)
				GUI.Label(new Rect(Screen.width / 2f - 100, Screen.height / 2f - 120, 200, 40), caption);
		}
	}
}
