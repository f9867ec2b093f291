using System.Collections.Generic;

/// <summary>
/// One result row: column name to value (INTEGER as int, REAL as double, TEXT as string).
/// </summary>
public class DataRow : Dictionary<string, object>
{
}
