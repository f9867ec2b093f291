using UnityEngine;

namespace CodenamePanda.UI
{
	/// <summary>
	/// The panel of special power-up selectors that the HUD's arrow button opens.
	/// </summary>
	public class SpecialsSelectorView : MonoBehaviour
	{
	}
}
