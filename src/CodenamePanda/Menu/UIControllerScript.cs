using UnityEngine;
using UnityEngine.UI;

namespace CodenamePanda.Menu
{
	/// <summary>
	/// The uGUI button over the menu map; it is usable again whenever the script is enabled.
	/// </summary>
	public class UIControllerScript : MonoBehaviour
	{
		public Button button;

		void OnEnable()
		{
			button.interactable = true;
		}
	}
}
