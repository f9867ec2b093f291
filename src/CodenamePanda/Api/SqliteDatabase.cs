/*
 * Runs SQL on a SQLite file under persistentDataPath and creates the file from a schema script the
 * first time. ExecuteQuery and ExecuteNonQuery each open a new connection, build a command through
 * Command, and dispose both when done; with pooling off, the file is not held open between calls.
 * ExecuteQuery copies every row into a DataTable by column name.
 */
using System;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

namespace CodenamePanda.Api
{
	/// <summary>
	/// The game's SQLite database in persistentDataPath, created from the schema in
	/// StreamingAssets (config.db from config.sql) when it does not exist yet. Query values are
	/// passed as parameters @p0, @p1...
	/// </summary>
	public class SqliteDatabase
	{
		private readonly string connectionString;

		public SqliteDatabase(string dbName)
		{
			string path = Path.Combine(Application.persistentDataPath, dbName);
			connectionString = new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString();
			if (!File.Exists(path))
			{
				// Opening a missing file creates it, so the schema runs on an empty database; for
				// "config.db" the script is config.sql in StreamingAssets.
				string schema = Path.Combine(Application.streamingAssetsPath, Path.GetFileNameWithoutExtension(dbName) + ".sql");
				ExecuteNonQuery(File.ReadAllText(schema));
			}
		}

		public DataTable ExecuteQuery(string query, params object[] parameters)
		{
			DataTable dataTable = new DataTable();
			using (SqliteConnection connection = Open())
			using (SqliteCommand command = Command(connection, query, parameters))
			using (SqliteDataReader reader = command.ExecuteReader())
			{
				while (reader.Read())
				{
					DataRow row = new DataRow();
					for (int i = 0; i < reader.FieldCount; i++)
					{
						object value = reader.IsDBNull(i) ? null : reader.GetValue(i);
						// SQLite integers come back as long and are stored as int; Convert.ToInt32
						// throws OverflowException beyond the int range, and NULL columns are
						// stored as null.
						row[reader.GetName(i)] = value is long ? (object)Convert.ToInt32(value) : value;
					}
					dataTable.Rows.Add(row);
				}
			}
			return dataTable;
		}

		public void ExecuteNonQuery(string query, params object[] parameters)
		{
			using (SqliteConnection connection = Open())
			using (SqliteCommand command = Command(connection, query, parameters))
			{
				command.ExecuteNonQuery();
			}
		}

		private SqliteConnection Open()
		{
			SqliteConnection connection = new SqliteConnection(connectionString);
			connection.Open();
			return connection;
		}

		private static SqliteCommand Command(SqliteConnection connection, string query, object[] parameters)
		{
			SqliteCommand command = connection.CreateCommand();
			command.CommandText = query;
			for (int i = 0; i < parameters.Length; i++)
			{
				// Parameters are named by position, so the first argument binds @p0; null is bound
				// as SQL NULL.
				command.Parameters.AddWithValue("@p" + i, parameters[i] ?? DBNull.Value);
			}
			return command;
		}
	}
}
