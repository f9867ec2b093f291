using UnityEngine;

namespace CodenamePanda
{
	/// <summary>
	/// The ad banner under the menu. It is hidden for good once the player has bought the ad-free
	/// version.
	/// </summary>
	public class GoogleMobileAdsView : MonoBehaviour
	{
		public bool bannerHidden { get; private set; }

		public void hideBanner()
		{
			bannerHidden = true;
		}
	}
}
