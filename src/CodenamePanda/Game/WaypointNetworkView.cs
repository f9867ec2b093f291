/*
 * Draws the waypoints held by the view as editor gizmos: at each point, a blue wire sphere of
 * radius 0.2 around a red solid sphere of radius 0.1.
 */
using UnityEngine;
using System.Collections.Generic;
using strange.extensions.mediation.impl;

namespace CodenamePanda.Game
{
    public class WaypointNetworkView : View
    {
        private List<Vector3> waypointNetwork;

        void OnDrawGizmos() 
        {
            // Nothing is drawn until the mediator supplies a list.
            if (waypointNetwork != null)
            {
                foreach (Vector3 waypoint in waypointNetwork)
                {
                    Gizmos.color = Color.blue;
                    Gizmos.DrawWireSphere(waypoint, 0.2f);

                    Gizmos.color = Color.red;
                    Gizmos.DrawSphere(waypoint, 0.1f);
                }
            }
        }
        
        public void SetWaypointNetwork(List<Vector3> waypointNetwork)
        {
            this.waypointNetwork = waypointNetwork;
        }
    }
}
