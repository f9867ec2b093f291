using System.Collections.Generic;
using UnityEngine;

namespace CodenamePanda.Game
{
	/// <summary>
	/// Moves a character over the waypoint network, one tile at a time or along a path.
	/// </summary>
	public interface IMovementControl
	{
		bool IsMovingInPath { get; }
		Vector3 CurrentTarget { get; }
		void MovePath(List<Vector3> path, List<Vector3> waypointNetwork, GameObject obj, CharacterController characterController, float speed);
		void Move(int input, List<Vector3> waypointNetwork, GameObject obj, CharacterController characterController, float speed);
	}
}
