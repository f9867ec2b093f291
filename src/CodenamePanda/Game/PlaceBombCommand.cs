/*
 * Plants the player's bomb at the nearest waypoint. The player is the first child of the player
 * holder, and the number of active bombs is capped at bombCount. The bomb snaps to the closest
 * waypoint only if no bomb is already there and the player is within 0.5 units of it. That
 * waypoint is then removed from the path graph, and CreateWaypointAtPositionCommand can add a
 * position back later.
 */
using System.Linq;
using CodenamePanda.Api;
using CodenamePanda.Game;
using strange.extensions.command.impl;
using UnityEngine;
using strange.extensions.pool.api;

namespace CodenamePanda.Game
{
    public class PlaceBombCommand : Command
    {
        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public ICommonConfig commonConfig { get; set; }

        [Inject(GameElement.PLAYER_HOLDER)]
        public GameObject playerHolder { get; set; }

        [Inject(GameElement.BOMBS_HOLDER)]
        public GameObject bombsHolder { get; set; }

        [Inject]
        public IPathFinder pathFinder { get; set; }

        [Inject(GameElement.BOMB_OBJECT)]
        public IPool<GameObject> bombObjectPool { get; set; }

        public override void Execute()
        {
            GameObject player = playerHolder.transform.GetChild(0).gameObject;
            if (player == null)
            {
                return;
            }

            //can't plant more than maximum defined bombs
            if (bombsHolder.transform.GetActiveChildCount() >= playerModel.bombCount)
            {
                return;
            }

            // we need to add position in Y axis also, so that's why all our nodes knows about that
            var waypointNetwork = pathFinder.GetWaypointNetwork();
            // For example, if the closest node is 0.3 from the player, the bomb is planted there;
            // if it is 0.6 away, nothing is planted.
            int index = waypointNetwork.GetClosestPosition(player.transform.position);
            Vector3 bombPosition = waypointNetwork[index];

            if (!isBombAtPosition(bombPosition) && Vector3.Distance(bombPosition, player.transform.position) < 0.5f)
            {
                CreateBomb(bombPosition, Quaternion.identity);
                pathFinder.RemovePath(bombPosition);
            }
        }

        private bool isBombAtPosition(Vector3 bombPosition)
        {
            return bombsHolder.transform.GetComponentsInChildren<BombView>().Where(b => b.transform.position.Equals(bombPosition)).ToArray().Length>0;
        }

        private GameObject CreateBomb(Vector3 bombPosition, Quaternion bombRotation)
        {
            // available is read before GetInstance. If it was 0, the pool handed out a new object,
            // which gets a BombView. A reused instance is expected to still have the BombView
            // added on an earlier call.
            int count = bombObjectPool.available;
            GameObject bomb = bombObjectPool.GetInstance();
            BombView bombView;

            bomb.transform.position = bombPosition;
            bomb.transform.parent = bombsHolder.transform;
            bomb.SetActive(true);

            if (count == 0)
            {
                bombView = bomb.AddComponent<BombView>();
            }
            else
            {
                bombView = bomb.GetComponent<BombView>();
            }

            // Arms the bomb with the configured detonation time and the player's current
            // explosionRange and hasDetonator. The last argument is always false here.
            bombView.ArmBomb(commonConfig.bombDetonationTime, playerModel.explosionRange, playerModel.hasDetonator, false);
            return bomb;
        }


    }
}
