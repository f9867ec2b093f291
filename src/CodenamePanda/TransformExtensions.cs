using System.Collections.Generic;
using UnityEngine;

namespace CodenamePanda
{
	public static class TransformExtensions
	{
		/// <summary>Every descendant of the transform that has the tag.</summary>
		public static List<Transform> FindChildrenByTag(this Transform parent, string tag)
		{
			List<Transform> found = new List<Transform>();
			foreach (Transform child in parent)
			{
				if (child.CompareTag(tag))
					found.Add(child);
				found.AddRange(child.FindChildrenByTag(tag));
			}
			return found;
		}
	}
}
