using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace CodenamePanda.Game
{
	/// <summary>
	/// A round gauge that empties over its duration (game time), as the shield runs out.
	/// </summary>
	public class CircularProgress : MonoBehaviour
	{
		public float duration = 10f;
		private const float step = 0.1f;

		public IEnumerator RadialProgress()
		{
			Image image = GetComponent<Image>();
			for (float elapsed = 0; elapsed < duration; elapsed += step)
			{
				if (image != null)
					image.fillAmount = 1 - elapsed / duration;
				yield return step;
			}
			if (image != null)
				image.fillAmount = 0;
		}
	}
}
