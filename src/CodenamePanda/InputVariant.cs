using UnityEngine;

namespace CodenamePanda
{
	/// <summary>
	/// Tells which input the player uses: a connected gamepad, else touch on a phone, else mouse and
	/// keyboard. A change is raised as an InputChangeEvent.
	/// </summary>
	public static class InputVariant
	{
		private static InputMethod? last;

		public static InputMethod GetInputVariant()
		{
			InputMethod method;
			if (new PadController().PadCount() > 0)
				method = InputMethod.CONTROLLER;
			else if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
				method = InputMethod.TOUCH;
			else
				method = InputMethod.MOUSEKEYBOARD;
			if (last.HasValue && last.Value != method)
				EventManager.instance.Raise(new InputChangeEvent { inputMethod = method });
			last = method;
			return method;
		}
	}
}
