/*
 * Loads the game's settings and the player's saved state once, when injection completes, and
 * exposes them as settable properties. PostConstruct decrypts the "commonConfig" text asset into
 * JSON, reads paths, suffixes and timings from the `inittblname` table of config.db, then finds or
 * creates the `player` row keyed by the encrypted device identifier and reads the `settings` row.
 * It fills the JSON-backed properties last, and GetWorlds builds the world and level list from
 * further encrypted level files. One AnoCrypt instance both decrypts the resource and encrypts and
 * decrypts the player's stored fields.
 */
using System.Collections.Generic;
using System.Data;
using CodenamePanda.Api;
using UnityEngine;

namespace CodenamePanda
{
	public class CommonConfig : ICommonConfig
	{
		private string password = "PASSWORD_PLACEHOLDER";

		public CommonConfig ()
		{
		}

		[PostConstruct]
		public void PostConstruct()
		{
			TextAsset textAsset = Resources.Load("commonConfig") as TextAsset;

			var encrypt = new Jalvivio.Security.AnoCrypt();
			string textData = textAsset.text;
			var decrypted = encrypt.Decrypt(textData);
			var json = JSONNode.Parse(decrypted);

			var playerDb = new CodenamePanda.Api.SqliteDatabase ("config.db");

			var selectInitTblNameRows = "SELECT * FROM `inittblname`";
			var initTableNamesDt = playerDb.ExecuteQuery(selectInitTblNameRows);

			// timeVal and propVal are shared by every parse below; TryParse writes 0 on failure,
			// so a cell such as "abc" yields 0. With several rows the last one wins, and with none
			// these properties keep their defaults.
			float timeVal = 0;
			int propVal = 0;
			foreach(DataRow row in initTableNamesDt.Rows)
			{
				prefabsLocation = (string)row["prefabsLocation"];
				itemsLocation = (string)row["itemsLocation"];
				characterLocationNPC = (string)row["characterLocationNPC"];
				characterLocationPlayer = (string)row["characterLocationPlayer"];
				lightSuffix = (string)row["lightSuffix"];
				npcSuffix = (string)row["npcSuffix"];
				playerSuffix = (string)row["playerSuffix"];
				// The (string) cast requires a text cell; a DBNull or numeric value throws and
				// aborts PostConstruct.
				float.TryParse((string)row["bombExplosionDuration"], out timeVal);
				bombExplosionDuration = timeVal;
				float.TryParse((string)row["bombDetonationTime"], out timeVal);
				bombDetonationTime = timeVal;
				int.TryParse((string)row["precreatedBombsCount"], out propVal);
				precreatedBombsCount = propVal;
				int.TryParse((string)row["precreatedExplosionsCount"], out propVal);
				precreatedExplosionsCount = propVal;
				int.TryParse((string)row["levelWidth"], out propVal);
				levelWidth = propVal;
				int.TryParse((string)row["levelHeight"], out propVal);
				levelHeight = propVal;
				float.TryParse((string)row["timeAfterDeadCharactersDisappear"], out timeVal);
				timeAfterDeadCharactersDisappear = timeVal;
			}


			var jd = new CodenamePanda.Api
				.JulianDay();
			// Today's Julian day, stored as `lastplayed` by both the update and the insert below.
			var dayJd = jd.getJulianDay(System.DateTime.Now);

			// The stored guid is the encrypted identifier, so the lookup only matches if Encrypt
			// returns the same text for the same input on every start.
			var playerguid = encrypt.Encrypt(SystemInfo.deviceUniqueIdentifier);

			var selectRows = "SELECT * FROM `player` WHERE guid = \"" + playerguid +"\" LIMIT 1 ";
			var dt = playerDb.ExecuteQuery (selectRows);
			// The query's LIMIT 1 means this loop runs at most once.
			if (dt.Rows.Count > 0) {

				foreach(DataRow row in dt.Rows)
				{
					levelCompleted = encrypt.Decrypt((string)row["level_completed"]);

					var pGold = encrypt.Decrypt((string)row["gold"]);
					var pDiamond = encrypt.Decrypt ((string)row["diamond"]);
					// The -1 start values never survive: TryParse sets 0 when decryption yields
					// non-numeric text.
					var _gold = -1;
					var _diamond = -1;
					int.TryParse(pGold, out _gold);
					int.TryParse (pDiamond, out _diamond);
					playerGold = _gold;
					playerDiamonds = _diamond;
				}

				var updateL = "UPDATE `player` SET \"lastplayed\" = \"" + dayJd + "\" WHERE guid = \"" + playerguid + "\"";
				playerDb.ExecuteNonQuery(updateL);


			} else {
				// No row for this device: the in-memory state starts at level "0-0" with no
				// currency, and a new row with encrypted values is inserted.
				levelCompleted = "0-0";
				playerGold = 0;
				playerDiamonds = 0;

				var _levelCompleted = encrypt.Encrypt ("0-0");
				var _diamond = encrypt.Encrypt ("0");
				var _gold = encrypt.Encrypt ("0");
				var _defautLevelUnlocked = encrypt.Encrypt ("0");
				var insertPlayer = "INSERT INTO `player`(guid, level_completed, noads, diamond, gold, lastplayed, levelsUnlocked) " +
					"VALUES( \"" + playerguid + "\", \"" + _levelCompleted + "\", \"" + _diamond + "\", \"" + _gold + "\", \"" + _defautLevelUnlocked + "\", \"" + dayJd +"\", 'sjgELUrOvWoAwUf6LaeJRg==')";

				playerDb.ExecuteNonQuery (insertPlayer);
			}

			var selectSettings = "SELECT * FROM `settings` LIMIT 1";
			dt = playerDb.ExecuteQuery(selectSettings);
			foreach(DataRow row in dt.Rows)
			{
				languagePreference = (string)row["language"];
				// Any nonzero stored value means on; the (int) cast needs the cell to hold an int.
				musicOn = ((int)row ["musicOn"] == 0 ? false : true);
				soundsOn = ((int)row ["soundsOn"] == 0 ? false : true);

			}

			defaultLevelTimeSeconds = json["defaultLevelTimeSeconds"].AsFloat;
			collectablesLocation = (string)json["collectablesLocation"];
			worlds = GetWorlds(json["worlds"].AsArray);
			timelimitaddItemValue = json["timelimitaddItemValue"].AsFloat;
			bombObject = (string)json["items"]["bomb"];
			bombExplosionObject = (string)json["items"]["bombExplosion"];
		}

		private List<World> GetWorlds(JSONArray jsonWorlds)
		{
			List<World> worldsList = new List<World>();
			foreach (JSONNode item in jsonWorlds)
			{
				World world = new World();
				world.name = (string)item["name"];
				world.folder = (string)item["folder"];
				world.levels = new List<Level>();

				JSONArray levels = item["levels"].AsArray;
				foreach (JSONNode levelItem in levels)
				{
					Level level = new Level();
					level.name = (string)levelItem["name"];
					level.file = (string)levelItem["file"];

					TextAsset textAsset = Resources.Load("worlds/" + world.folder + "/" + level.file) as TextAsset;

					var encrypt = new Jalvivio.Security.AnoCrypt();
					string textData = textAsset.text;
					var decrypted = encrypt.Decrypt(textData);
					var json = JSONNode.Parse(decrypted);

					JSONNode initCounts = json["initialCounts"].AsObject;
					level.maxhp = initCounts["maxhp"].AsInt;
					level.maxpower = initCounts["maxpower"].AsInt;
					level.wincon = initCounts["wincon"].AsInt;
					level.maxbombs = initCounts["maxbombs"].AsInt;
					level.maxflames = initCounts["maxflames"].AsInt;
					level.maxspeed = initCounts["maxspeed"].AsInt;

					world.levels.Add(level);
				}

				worldsList.Add(world);
			}

			return worldsList;
		}

		public string prefabsLocation { get; set; }

		public string itemsLocation { get; set; }

		public string collectablesLocation { get; set; }

		public string characterLocationNPC { get; set; }

		public string characterLocationPlayer { get; set; }

		public string lightSuffix { get; set; }

		public string npcSuffix { get; set; }

		public string playerSuffix { get; set; }

		public float bombExplosionDuration { get; set; }

		public float bombDetonationTime { get; set; }

		public int precreatedBombsCount { get; set; }

		public int precreatedExplosionsCount { get; set; }

		public int levelWidth { get; set; }

		public int levelHeight { get; set; }

		public float timeAfterDeadCharactersDisappear { get; set; }

		public float defaultLevelTimeSeconds { get; set; }

		public float timelimitaddItemValue { get; set; }

		public string levelCompleted { get; set; }

		public int playerGold { get; set; }

		public int playerDiamonds { get; set; }

		public bool musicOn { get; set; }
		
		public bool soundsOn { get; set; }

		public string languagePreference { get; set; }

		public List<World> worlds { get; set; }

		public string bombObject { get; set; }

		public string bombExplosionObject { get; set; }

		public int winningCondition {
			get;
			set;
		}
	}
}
