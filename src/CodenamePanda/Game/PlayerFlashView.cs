using strange.extensions.mediation.impl;
using UnityEngine;

namespace CodenamePanda.Game
{
	/// <summary>
	/// Blinks the shield while it is about to end.
	/// </summary>
	public class PlayerFlashView : View
	{
		public bool flashing { get; set; }
		private const float blinkSeconds = 0.2f;

		void Update()
		{
			Renderer shown = GetComponent<Renderer>();
			if (shown != null)
				shown.enabled = !flashing || (int)(Time.time / blinkSeconds) % 2 == 0;
		}
	}
}
