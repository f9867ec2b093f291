/*
 * Keeps the player's diamond count. Awake loads it from the encrypted diamond column in config.db,
 * and every Supply or Use writes it back to PlayerPrefs and the database.
 */
using System.Data;
using UnityEngine;
using System.Xml.Serialization;
using CodenamePanda;
using CodenamePanda.Api;
using Jalvivio.Security;

namespace CodenamePanda.Shop {
    public class DiamondPack : MonoBehaviour {
		
		private const int MAX_DIAMONDS = 100000;
		
		private int _nDiamonds;
		private bool _isInfinite;
		
		[Inject]
		public ICommonConfig commonConfig { get; set; }
	
		[SerializeField]
		private AudioSource _reloadAudioSource;
		AnoCrypt crypt = new AnoCrypt();

		private void Awake() {

			string _guid = crypt.Encrypt(SystemInfo.deviceUniqueIdentifier);
			SqliteDatabase sql = new SqliteDatabase("config.db");
			string strSQL = "SELECT diamond FROM 'player' WHERE guid = '"+_guid.Replace("'", "''")+"'";
			DataTable result = sql.ExecuteQuery(strSQL);
			int diamonds = 0;
			foreach(DataRow dRow in result.Rows){
				// If a value fails to decrypt or parse, TryParse sets diamonds to 0, so that row
				// adds nothing. If several rows match, their values are summed.
				int.TryParse(crypt.Decrypt((string)dRow["diamond"]), out diamonds);
				_nDiamonds += diamonds;
			}
		}
		
		private void SaveData() {
		
			// The same count goes to two stores: the plain value to PlayerPrefs and an encrypted
			// copy to the player row for this device.
			PlayerPrefs.SetInt("nDiamonds", _nDiamonds);

			SqliteDatabase wrData = new SqliteDatabase("config.db");
			string _guid = crypt.Encrypt(SystemInfo.deviceUniqueIdentifier);
			string wrQuery = "UPDATE 'player' SET diamond='"+crypt.Encrypt(_nDiamonds.ToString()).Replace("'", "''")+"' WHERE guid = '"+_guid.Replace("'", "''")+"'";
			DataTable wrResult = wrData.ExecuteQuery(wrQuery);
		}

		public int Count {
			get { return _nDiamonds; }
		}
		
		public bool IsFull {
			// MAX_DIAMONDS is used only here. Supply adds any amount, including negative ones,
			// without clamping.
			get { return _nDiamonds >= MAX_DIAMONDS; }
		}
		
		public int Supply(int nDiamonds) {
			_nDiamonds += nDiamonds;
			SaveData();							
			return _nDiamonds;
		}
		
		public bool Use() {
			// Spends one diamond only when the count is positive. It plays the sound if sounds are
			// on, sends "Reload" to this GameObject's components, and saves before returning true.
			if (_nDiamonds > 0) {
				_nDiamonds--;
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
