using System.Collections.Generic;
using System.Linq;
using strange.extensions.pool.api;
using UnityEngine;

namespace CodenamePanda
{
	public static class Extensions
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

		/// <summary>Destroys the children, at once when asked to, else at the end of the frame.</summary>
		public static void DestroyChildren(this Transform parent, bool immediate = false)
		{
			foreach (Transform child in parent.Cast<Transform>().ToList())
			{
				if (immediate)
					Object.DestroyImmediate(child.gameObject);
				else
					Object.Destroy(child.gameObject);
			}
		}

		/// <summary>Hides the children in use and gives them back to their pool.</summary>
		public static void DestroyPooledChildren(this Transform parent, IPool<GameObject> pool)
		{
			foreach (Transform child in parent)
			{
				if (!child.gameObject.activeSelf)
					continue;
				child.gameObject.SetActive(false);
				pool.ReturnInstance(child.gameObject);
			}
		}

		/// <summary>Stops or resumes the animations and sounds under the transform.</summary>
		public static void PauseObjectsInHierarchy(this Transform parent, bool pause)
		{
			foreach (Animator animator in parent.GetComponentsInChildren<Animator>(true))
				animator.enabled = !pause;
			foreach (AudioSource audio in parent.GetComponentsInChildren<AudioSource>(true))
			{
				if (pause)
					audio.Pause();
				else
					audio.UnPause();
			}
		}

		public static int GetActiveChildCount(this Transform parent)
		{
			int count = 0;
			foreach (Transform child in parent)
				if (child.gameObject.activeSelf)
					count++;
			return count;
		}

		/// <summary>The index of the position nearest to the given one.</summary>
		public static int GetClosestPosition(this List<Vector3> positions, Vector3 position)
		{
			int closest = 0;
			for (int i = 1; i < positions.Count; i++)
				if (Vector3.Distance(positions[i], position) < Vector3.Distance(positions[closest], position))
					closest = i;
			return closest;
		}
	}
}
