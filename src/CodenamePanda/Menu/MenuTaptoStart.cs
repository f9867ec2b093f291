/*
 * Hides the level selector while this component exists and shows it again when the component is
 * destroyed. On start it reads the local settings database to decide whether to sign in to games
 * services automatically. If the stored row lacks the auto-sign column, it upgrades the row first.
 */
using UnityEngine;
using System.Security.Cryptography;
using CodenamePanda.Api;

namespace CodenamePanda.Menu
{
	public class MenuTaptoStart : MonoBehaviour
	{
		private GameObject scene;

		public MenuTaptoStart()
		{
		}

		private void Start(){
			scene = GameObject.FindGameObjectWithTag("LevelSelector");
			scene.SetActive(false);
			
			
			SqliteDatabase db = new SqliteDatabase("config.db");
			string sql = "SELECT * FROM settings LIMIT 1";
			DataTable results = db.ExecuteQuery(sql);
			
			// A three-column row is the older schema. The column is added with default 1 and then
			// set to 1, so existing players are signed in automatically.
			if (results.Rows[0].Count == 3) {
				sql = "ALTER TABLE settings ADD COLUMN gamesAutoSign INTEGER NOT NULL DEFAULT 1";
				db.ExecuteNonQuery(sql);
				sql = "UPDATE settings SET 'gamesAutoSign' = 1";
				db.ExecuteNonQuery(sql);

				GamesServicesManager.Instance.Authenticate();
			} else {
				DataRow row = results.Rows[0];
				int gamesAutoSign = (int)row["gamesAutoSign"];

				if (gamesAutoSign == 1) {
					GamesServicesManager.Instance.Authenticate();
				}
			}
		}

		private void OnDestroy() {
			if (scene != null)
				scene.SetActive(true);
		}

		void serviceNotReadyHandler(string error) {
			Debug.Log ("Service is not ready");
		}

		void serviceReadyHandler()
		{
			Debug.Log("Service is ready");
			GameCircleSocial.Instance.FillAchievements();
		}
	}
}
