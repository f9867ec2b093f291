using System.Collections.Generic;

namespace CodenamePanda.Game
{
	/// <summary>
	/// Moves between the walkable cells of the grid, one step up, down, left or right; an action
	/// is the cell it leads to.
	/// </summary>
	public class ShortestPathInGrid : IShortestPath<Vector2i, Vector2i>
	{
		private HashSet<Vector2i> walkable = new HashSet<Vector2i>();

		public List<Vector2i> walkableCoordinates
		{
			set { walkable = new HashSet<Vector2i>(value); }
		}

		public IEnumerable<Vector2i> Expand(Vector2i state)
		{
			Vector2i[] steps = { new Vector2i(state.x + 1, state.y), new Vector2i(state.x - 1, state.y), new Vector2i(state.x, state.y + 1), new Vector2i(state.x, state.y - 1) };
			foreach (Vector2i step in steps)
				if (walkable.Contains(step))
					yield return step;
		}

		public Vector2i ApplyAction(Vector2i state, Vector2i action)
		{
			return action;
		}

		public float ActionCost(Vector2i state, Vector2i action)
		{
			return 1;
		}

		public float Heuristic(Vector2i from, Vector2i to)
		{
			return System.Math.Abs(from.x - to.x) + System.Math.Abs(from.y - to.y);
		}
	}
}
