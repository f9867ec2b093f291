/*
 * Background-music singleton that persists across scene loads. The first instance wins and any
 * later one destroys its own game object. It reads musicOn and soundsOn from the first row of the
 * settings table in config.db and then plays or stops audioBGM. Init repeats that read so a
 * changed setting can be reapplied. While GameScene is loaded, it moves itself every frame to the
 * object tagged Player.
 */
using UnityEngine;
using System;

using CodenamePanda.Api;

namespace CodenamePanda.Main {
	public class bgm : MonoBehaviour {

		private static bgm instance = null;

		private Transform target;

		public AudioSource audioBGM;

		public float speed = 0.01f;

		bool musicOn;
		bool soundsOn;

		[Inject]
		public GlobalUIStatusSignal changeUIStateSignal { get; set; }

		public static bgm Instance {
			get {
				return instance;
			}
		}


		void Awake() {
			// The duplicate returns before reading settings or calling DontDestroyOnLoad.
			if (instance != null && instance != this) {
				Destroy(this.gameObject);
				return;
			} else {
				instance = this;
			}

			SqliteDatabase sqldb = new SqliteDatabase("config.db");
			String sql = "SELECT * FROM `settings` LIMIT 1";
			DataTable result = sqldb.ExecuteQuery(sql);
			foreach(DataRow dr in result.Rows){
				// Any nonzero value counts as on; if the table is empty both flags stay false and
				// music is stopped.
				musicOn = ((int)dr["musicOn"]==0)?false:true;
				soundsOn = ((int)dr["soundsOn"]==0)?false:true;
			}

			if(musicOn){
				StartMusic();
			}else{
				StopMusic();
			}

			DontDestroyOnLoad(this.gameObject);
		}

		public void Init(){
			SqliteDatabase sqldb = new SqliteDatabase("config.db");
			String sql = "SELECT * FROM `settings` LIMIT 1";
			DataTable result = sqldb.ExecuteQuery(sql);
			foreach(DataRow dr in result.Rows){
				musicOn = ((int)dr["musicOn"]==0)?false:true;
				soundsOn = ((int)dr["soundsOn"]==0)?false:true;
			}
			if(musicOn){
				StartMusic();
			}else{
				StopMusic();
			}
		}

		public void StartMusic(){
			audioBGM.Play();
		}

		public void StopMusic(){
			audioBGM.Stop();
		}

		public bool isPlaying(){
			return audioBGM.isPlaying;
		}

		void Update () {
			if (Application.loadedLevelName.Equals ("GameScene")) {
				try{
					// With no Player-tagged object, the lookup returns null and .transform throws;
					// the catch logs the message and leaves the position unchanged.
					target = GameObject.FindGameObjectWithTag ("Player").transform;
					transform.position = target.position;
				}catch(Exception e){
					Debug.Log(e.Message);
				}
			}
		}
	}	

}
