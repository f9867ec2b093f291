/*
 * Keeps the player's gold count, loading it from the encrypted gold column of config.db in Awake
 * and saving it to PlayerPrefs and the database after each Supply or Use.
 */
using System.Data;
using UnityEngine;
using System.Xml.Serialization;
using CodenamePanda;
using CodenamePanda.Api;
using Jalvivio.Security;

namespace CodenamePanda.Shop {
    public class GoldPack : MonoBehaviour {
		
		private const int MAX_GOLD = 100000;
		
		private int _nGold;
		private bool _isInfinite;
		
		[Inject]
		public ICommonConfig commonConfig { get; set; }
	
		[SerializeField]
		private AudioSource _reloadAudioSource;
		AnoCrypt crypt = new AnoCrypt();

		private void Awake() {

			string _guid = crypt.Encrypt(SystemInfo.deviceUniqueIdentifier);
			SqliteDatabase sql = new SqliteDatabase("config.db");
			string strSQL = "SELECT gold FROM 'player' WHERE guid = '"+_guid.Replace("'", "''")+"'";
			DataTable result = sql.ExecuteQuery(strSQL);
			int gold = 0;
			foreach(DataRow dRow in result.Rows){
				// A value that does not decrypt to an integer counts as 0. Values from several
				// matching rows add up.
				int.TryParse(crypt.Decrypt((string)dRow["gold"]), out gold);
				_nGold += gold;
			}
		}
		
		private void SaveData() {
		
			PlayerPrefs.SetInt("nGold", _nGold);

			SqliteDatabase wrData = new SqliteDatabase("config.db");
			string _guid = crypt.Encrypt(SystemInfo.deviceUniqueIdentifier);
			// The count is encrypted before it is stored, and the row is matched by the encrypted
			// device id, the same way Awake reads it.
			string wrQuery = "UPDATE 'player' SET gold='"+crypt.Encrypt(_nGold.ToString()).Replace("'", "''")+"' WHERE guid = '"+_guid.Replace("'", "''")+"'";
			DataTable wrResult = wrData.ExecuteQuery(wrQuery);
			
		}

		public int Count {
			get { return _nGold; }
		}
		
		public bool IsFull {
			// This is the only place MAX_GOLD is checked. Supply neither clamps nor rejects
			// negative amounts.
			get { return _nGold >= MAX_GOLD; }
		}
		
		public int Supply(int nGold) {
			_nGold += nGold;
			SaveData();							
			return _nGold;
		}
		
		public bool Use() {
			// With zero gold nothing happens and the method returns false. Otherwise it takes one
			// gold, may play the reload sound, sends "Reload" and saves.
			if (_nGold > 0) {
				_nGold--;
				if(commonConfig.soundsOn) {
					_reloadAudioSource.Play();
				}
				SendMessage("Reload");
				SaveData();
				return true;
			}
			return false;
		}

    }
}
