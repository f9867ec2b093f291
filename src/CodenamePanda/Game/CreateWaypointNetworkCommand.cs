/*
 * Builds the pathfinding graph for the current level. A waypoint network object with a
 * WaypointNetworkView is created under its holder. Every floor tile whose position is not shared
 * by a destroyable cube, undestroyable cube or bomb becomes a node, and the nodes are passed to
 * CreatePathGraph.
 */
using System.Linq;
using CodenamePanda.Api;
using CodenamePanda.Game;
using strange.extensions.command.impl;
using UnityEngine;

namespace CodenamePanda.Game
{
    public class CreateWaypointNetworkCommand : Command
    {
        [Inject(GameElement.WAYPOINT_NETWORK_HOLDER)]
        public GameObject waypointNetworkHolder { get; set; }

        [Inject(GameElement.LEVEL_HOLDER)]
        public GameObject levelHolder { get; set; }

        [Inject]
        public IPathFinder pathFinder { get; set; }

        public override void Execute()
        {
            // Uses the last child of the level holder, so it must run after the level is placed
            // there. If the holder is empty, GetChild receives -1 and throws.
            CreateWaypointNetwork(levelHolder.transform.GetChild(levelHolder.transform.childCount-1));
        }

        private void CreateWaypointNetwork (Transform level)
        {
            GameObject waypointNetwork = new GameObject(GameElement.WAYPOINT_NETWORK.ToString());
            waypointNetwork.AddComponent<WaypointNetworkView>();
            waypointNetwork.transform.parent = waypointNetworkHolder.transform;

            var floorObjects = level.FindChildrenByTag("Floor");
            var wallObjects = level.FindChildrenByTag("DestroyableCube");
            wallObjects.AddRange(level.FindChildrenByTag("UnDestroyableCube"));
            wallObjects.AddRange(level.FindChildrenByTag("Bomb"));

            var waypointsNetwork = new System.Collections.Generic.List<Vector3>();

            foreach (var obj in floorObjects)
            {
              // Positions must match exactly, so a blocking object that is slightly offset leaves
              // its floor tile walkable. Every floor tile is checked against every blocking
              // object.
              if (wallObjects.Where(d => d.position == obj.position).FirstOrDefault() == null)
              {
                waypointsNetwork.Add(obj.position);
              }
            }

            pathFinder.CreatePathGraph(waypointsNetwork);
        }
    }
}
