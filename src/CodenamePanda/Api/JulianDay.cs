using System;

namespace CodenamePanda.Api
{
	/// <summary>
	/// Converts a date to its Julian day number, with the fraction of the day.
	/// </summary>
	public class JulianDay
	{
		public double getJulianDay(DateTime date)
		{
			return date.ToOADate() + 2415018.5;
		}
	}
}
