/*
 * Runs A* over any IShortestPath problem. Each round the open state with the lowest cost so far
 * plus heuristic is taken, cheaper routes to neighbours are recorded with the step that reached
 * them, and the goal's steps are rebuilt backward.
 */
using System.Collections.Generic;
using System.Linq;

namespace CodenamePanda.Game
{
	/// <summary>
	/// A* search: the actions that lead from one state to another at the lowest cost, or null
	/// when the goal cannot be reached.
	/// </summary>
	public class ShortestPathGraphSearch<TState, TAction>
	{
		private IShortestPath<TState, TAction> problem;

		public ShortestPathGraphSearch(IShortestPath<TState, TAction> problem)
		{
			this.problem = problem;
		}

		public void UpdateGraphData(IShortestPath<TState, TAction> problem)
		{
			this.problem = problem;
		}

		public List<TAction> GetShortestPath(TState from, TState to)
		{
			Dictionary<TState, float> cost = new Dictionary<TState, float> { { from, 0 } };
			Dictionary<TState, KeyValuePair<TState, TAction>> cameFrom = new Dictionary<TState, KeyValuePair<TState, TAction>>();
			HashSet<TState> open = new HashSet<TState> { from };
			HashSet<TState> closed = new HashSet<TState>();
			while (open.Count > 0)
			{
				// Every pick sorts the whole open set, so each round costs O(n log n) in its size.
				// Ties go to whichever state the set enumerates first.
				TState current = open.OrderBy(s => cost[s] + problem.Heuristic(s, to)).First();
				if (current.Equals(to))
				{
					List<TAction> path = new List<TAction>();
					// The start has no cameFrom entry, so the walk stops there. When from equals
					// to, the result is an empty list, not null.
					for (TState s = current; cameFrom.ContainsKey(s); s = cameFrom[s].Key)
						path.Insert(0, cameFrom[s].Value);
					return path;
				}
				open.Remove(current);
				closed.Add(current);
				foreach (TAction action in problem.Expand(current))
				{
					TState next = problem.ApplyAction(current, action);
					float nextCost = cost[current] + problem.ActionCost(current, action);
					// Closed states are never reopened, so results are shortest only with a
					// consistent heuristic, such as Manhattan distance with unit step costs.
					if (closed.Contains(next) || (cost.ContainsKey(next) && cost[next] <= nextCost))
						continue;
					cost[next] = nextCost;
					cameFrom[next] = new KeyValuePair<TState, TAction>(current, action);
					open.Add(next);
				}
			}
			return null;
		}
	}
}
