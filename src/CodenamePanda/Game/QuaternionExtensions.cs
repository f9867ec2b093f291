using System;
using UnityEngine;

namespace CodenamePanda.Game
{
	public static class QuaternionExtensions
	{
		/// <summary>
		/// The rotation about the vertical axis for an Orientation letter of the level files; no
		/// letter faces north.
		/// </summary>
		public static Quaternion GetRotation(string orientation)
		{
			if (string.IsNullOrEmpty(orientation))
				return Quaternion.identity;
			switch ((Orientation)Enum.Parse(typeof(Orientation), orientation))
			{
				case Orientation.S: return Quaternion.Euler(0, 180, 0);
				case Orientation.W: return Quaternion.Euler(0, 270, 0);
				case Orientation.E: return Quaternion.Euler(0, 90, 0);
				default: return Quaternion.identity;
			}
		}
	}
}
