using System.Collections.Generic;

/// <summary>
/// The rows that a query of CodenamePanda.Api.SqliteDatabase returned.
/// </summary>
public class DataTable
{
	public List<DataRow> Rows = new List<DataRow>();
}
