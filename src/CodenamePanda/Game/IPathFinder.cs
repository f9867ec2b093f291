using System.Collections.Generic;
using UnityEngine;

namespace CodenamePanda.Game
{
	/// <summary>
	/// Paths over the walkable floor of the level.
	/// </summary>
	public interface IPathFinder
	{
		void CreatePathGraph(IEnumerable<Vector3> walkablePath);
		void AddPath(Vector3 position);
		void RemovePath(Vector3 position);
		List<Vector3> GetWaypointNetwork();
		IEnumerable<Vector3> GetPath(Vector3 from, Vector3 to);
		Vector3 GetRandomPosition();
	}
}
