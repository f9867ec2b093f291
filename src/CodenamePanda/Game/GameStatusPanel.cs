using UnityEngine;

namespace CodenamePanda.Game
{
	/// <summary>
	/// The in-game status panel: the bomb, diamond, gold, flame and speed counts.
	/// </summary>
	public class GameStatusPanel : MonoBehaviour
	{
		public string bombCaption;
		public string diamondCaption;
		public string goldCaption;
		public string flameCaption;
		public string speedCaption;

		void OnGUI()
		{
			GUILayout.BeginArea(new Rect(0, 0, Screen.width, 40));
			GUILayout.BeginHorizontal();
			GUILayout.Label(bombCaption);
			GUILayout.Label(flameCaption);
			GUILayout.Label(speedCaption);
			GUILayout.Label(goldCaption);
			GUILayout.Label(diamondCaption);
			GUILayout.EndHorizontal();
			GUILayout.EndArea();
		}
	}
}
