using UnityEngine;

namespace CodenamePanda.UI
{
	/// <summary>
	/// The on-screen joystick is shown while this component is enabled.
	/// </summary>
	public class JoystickShowHideView : MonoBehaviour
	{
		void OnEnable()
		{
			Show(true);
		}

		void OnDisable()
		{
			Show(false);
		}

		private void Show(bool shown)
		{
			foreach (Renderer part in GetComponentsInChildren<Renderer>(true))
				part.enabled = shown;
		}
	}
}
