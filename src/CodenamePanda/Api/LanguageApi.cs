using System;
using SmartLocalization;
using UnityEngine;

namespace CodenamePanda.Api
{
	/// <summary>
	/// Reads and stores the chosen language name in the settings table of config.db. The
	/// constants are the language codes of the texts.
	/// </summary>
	public class LanguageApi
	{
		public const string SLOVAK = "sk-rSK";
		public const string JAPANESE = "ja-rJP";
		public const string CHINESE = "zh-rCN";
		public const string ENGLISH = "en";
		public const string SPANISH = "es";
		public const string GERMAN = "de";
		public const string FRENCH = "fr";
		public const string PORTUGUESE = "pt-rBR";
		internal static readonly string[] names = { "Slovak", "Japanese", "Chinese", "English", "Spanish", "German", "French", "Portuguese" };
		private static readonly string[] codes = { SLOVAK, JAPANESE, CHINESE, ENGLISH, SPANISH, GERMAN, FRENCH, PORTUGUESE };

		public string getLanguage()
		{
			SqliteDatabase sql = new SqliteDatabase("config.db");
			DataTable dataTable = sql.ExecuteQuery("SELECT language FROM settings LIMIT 1");
			return dataTable.Rows.Count > 0 ? (string)dataTable.Rows[0]["language"] : "None";
		}

		/// <summary>
		/// Switches the texts to the stored language; with none stored, to the system language
		/// (English when the game has no texts for it), which is then stored.
		/// </summary>
		public static void Localize()
		{
			LanguageApi api = new LanguageApi();
			string language = api.getLanguage();
			if (language == "None" || language == "ENG")
			{
				language = Array.IndexOf(names, Application.systemLanguage.ToString()) >= 0 ? Application.systemLanguage.ToString() : "English";
				api.setLanguage(language);
			}
			int index = Array.IndexOf(names, language);
			LanguageManager.Instance.ChangeLanguage(index >= 0 ? codes[index] : "en");
		}

		public void setLanguage(string language)
		{
			SqliteDatabase sql = new SqliteDatabase("config.db");
			sql.ExecuteNonQuery("UPDATE settings SET language = @p0", language);
		}
	}
}
