using System.Collections.Generic;

namespace CodenamePanda.Game
{
	/// <summary>
	/// A search problem: the actions from a state, where each leads, what it costs, and an
	/// estimate of the rest of the way.
	/// </summary>
	public interface IShortestPath<TState, TAction>
	{
		IEnumerable<TAction> Expand(TState state);
		TState ApplyAction(TState state, TAction action);
		float ActionCost(TState state, TAction action);
		float Heuristic(TState from, TState to);
	}
}
