/*
 * Keeps a list of walkable positions alongside a grid of integer cells, and answers shortest-path
 * and random-position queries over that grid. Each 3D position becomes a Vector2i by rounding its
 * x and z, so height is dropped and nearby points can fall into the same cell. CreatePathGraph
 * must run before AddPath, RemovePath or GetRandomPosition, because those use the lists it
 * creates. Every change hands the cell list back to the search object so it rebuilds its data.
 * Paths come back as Vector3 with y set to zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CodenamePanda.Game
{
	public class AStarPathFinder : IPathFinder
	{
		private ShortestPathInGrid shortestPathInGrid;
		private ShortestPathGraphSearch<Vector2i, Vector2i> shortestPathGraphSearch;
		private List<Vector2i> pathFindingGraph;
		private List<Vector3> waypointNetwork;

		#region IPathFinding implementation
		public void CreatePathGraph(IEnumerable<Vector3> walkablePath)
		{
			// The caller's sequence is copied, so later changes to it do not reach the network.
			// The sequence is enumerated twice, here and in the loop below.
			waypointNetwork = new List<Vector3>(walkablePath);

			shortestPathInGrid = new ShortestPathInGrid();
			pathFindingGraph = new List<Vector2i>();

			foreach(Vector3 position in walkablePath)
			{
				Vector2i coordinates = new Vector2i(Mathf.RoundToInt(position.x), Mathf.RoundToInt(position.z));
				pathFindingGraph.Add(coordinates);
			}

			shortestPathInGrid.walkableCoordinates = pathFindingGraph;

			// The search object is built once and afterwards only updated, so repeated calls reuse
			// it.
			if(shortestPathGraphSearch == null)
			{
				shortestPathGraphSearch = new ShortestPathGraphSearch<Vector2i, Vector2i>(shortestPathInGrid);
			}
			else
			{
				shortestPathGraphSearch.UpdateGraphData(shortestPathInGrid);
			}
		}
		
		public void AddPath(Vector3 position)
		{
			waypointNetwork.Add(position);
			pathFindingGraph.Add(Vector2iFromVector3(position));
			shortestPathInGrid.walkableCoordinates = pathFindingGraph;
			shortestPathGraphSearch.UpdateGraphData(shortestPathInGrid);
		}
		
		public void RemovePath(Vector3 position)
		{
			waypointNetwork.Remove(position);
			// List.Remove drops only the first equal cell. If two positions rounded to the same
			// cell, one copy stays walkable.
			pathFindingGraph.Remove(Vector2iFromVector3(position));
			shortestPathInGrid.walkableCoordinates = pathFindingGraph;
			shortestPathGraphSearch.UpdateGraphData(shortestPathInGrid);
		}
		
		public List<Vector3> GetWaypointNetwork()
		{
			return waypointNetwork;
		}

		public IEnumerable<Vector3> GetPath(Vector3 from, Vector3 to)
		{
			Vector2i fromCoordinates = new Vector2i(Mathf.RoundToInt(from.x), Mathf.RoundToInt(from.z));
			Vector2i toCoordinates = new Vector2i(Mathf.RoundToInt(to.x), Mathf.RoundToInt(to.z));
		
			// Stays null when no graph has been built or the search returns null, so callers must
			// check for null.
			List<Vector3> path = null;

			if(shortestPathGraphSearch != null)
			{
				var searchResult = shortestPathGraphSearch.GetShortestPath(fromCoordinates, toCoordinates);
				
				if(searchResult != null)
				{
					path = new List<Vector3>();
				
					foreach(Vector2i coordinates in searchResult)
					{
						path.Add(new Vector3(coordinates.x, 0.0f, coordinates.y));
					}
				}
			}

			return path;
		}
		
		public Vector3 GetRandomPosition()
		{
			if(pathFindingGraph.Count == 0)
			{
				throw new ArgumentException("Graph is empty, cannot get path", "pathFindingGraph");
			}
			
			// Random.Range with int bounds excludes the upper bound, so the index runs from 0 to
			// Count - 1.
			Vector2i randomCoordinates = pathFindingGraph[UnityEngine.Random.Range(0, pathFindingGraph.Count)];
			
			return new Vector3(randomCoordinates.x, 0.0f, randomCoordinates.y);
		}



		#endregion
		private Vector2i Vector2iFromVector3(Vector3 position)
		{
			return new Vector2i(Mathf.RoundToInt(position.x), Mathf.RoundToInt(position.z));
		}
		
	}
}
