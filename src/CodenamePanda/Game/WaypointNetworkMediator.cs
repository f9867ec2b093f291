/*
 * Keeps the waypoint view's copy of the path finder's network current. Update polls the path
 * finder each frame and passes the list to the view only when a different list object comes back.
 */
using UnityEngine;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using strange.extensions.injector;
using strange.extensions.signal.impl;

namespace CodenamePanda.Game
{
    public class WaypointNetworkMediator : Mediator
    {
        private List<Vector3> currentWaypointNetwork;
    
        [Inject]
        public WaypointNetworkView view { get; set; }

        [Inject]
        public IPathFinder pathFinder { get; set; }
        
        public override void OnRegister()
        {
        }
        
        public override void OnRemove()
        {
        }
        
        void Update()
        {
            List<Vector3> waypointNetwork = pathFinder.GetWaypointNetwork();

            // This compares references: a list changed in place is not sent again, though the view
            // already holds that same list.
            if (currentWaypointNetwork != waypointNetwork)
            {
                currentWaypointNetwork = waypointNetwork;
                view.SetWaypointNetwork(currentWaypointNetwork);
            }
        }
    }

}
