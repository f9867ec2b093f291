using UnityEngine;

namespace CodenamePanda
{
	/// <summary>
	/// The ad banner under the menu, hidden once the player has bought the ad-free version. No ad
	/// service is reached here, so there is no banner to hide.
	/// </summary>
	public class GoogleMobileAdsView : MonoBehaviour
	{
		public void hideBanner()
		{
		}
	}
}
