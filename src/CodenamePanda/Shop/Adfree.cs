using UnityEngine;
using CodenamePanda.Api;
using Jalvivio.Security;

namespace CodenamePanda.Shop {
	/// <summary>
	/// The bought ad-free state, kept in the player row's noads cell.
	/// </summary>
	public class Adfree : MonoBehaviour {
		private AnoCrypt crypt = new AnoCrypt();

		public void Supply(int noads) {
			new SqliteDatabase("config.db").ExecuteNonQuery("UPDATE player SET noads = @p0 WHERE guid = @p1", crypt.Encrypt(noads.ToString()), crypt.Encrypt(SystemInfo.deviceUniqueIdentifier));
		}
	}
}
