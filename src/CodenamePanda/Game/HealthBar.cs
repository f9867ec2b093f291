using UnityEngine;

namespace CodenamePanda.Game
{
	/// <summary>
	/// The hit points left over an enemy's head.
	/// </summary>
	public class HealthBar : MonoBehaviour
	{
		private int full;
		private int left;

		public int HP
		{
			set { full = left = value; }
		}

		public void AddDamage()
		{
			if (left > 0)
				left--;
			transform.localScale = new Vector3(full > 0 ? (float)left / full : 0, transform.localScale.y, transform.localScale.z);
		}
	}
}
