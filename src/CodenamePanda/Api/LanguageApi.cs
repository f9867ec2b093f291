namespace CodenamePanda.Api
{
	/// <summary>
	/// Reads and stores the chosen language name in the settings table of config.db.
	/// </summary>
	public class LanguageApi
	{
		public string getLanguage()
		{
			SqliteDatabase sql = new SqliteDatabase("config.db");
			DataTable dataTable = sql.ExecuteQuery("SELECT language FROM settings LIMIT 1");
			return dataTable.Rows.Count > 0 ? (string)dataTable.Rows[0]["language"] : "None";
		}

		public void setLanguage(string language)
		{
			SqliteDatabase sql = new SqliteDatabase("config.db");
			sql.ExecuteNonQuery("UPDATE settings SET language = @p0", language);
		}
	}
}
