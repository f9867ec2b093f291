/*
 * Clears everything a loaded level put into the scene. Level geometry, the waypoint network, NPCs,
 * items and the player are destroyed, while bombs and explosions are returned to their object
 * pools.
 */
using CodenamePanda.Api;
using CodenamePanda.Game;
using strange.extensions.command.impl;
using UnityEngine;
using strange.extensions.pool.api;

namespace CodenamePanda.Game
{
    public class DestroyLevelCommand : Command
    {
        [Inject(GameElement.LEVEL_HOLDER)]
        public GameObject levelHolder { get; set; }

        [Inject(GameElement.WAYPOINT_NETWORK_HOLDER)]
        public GameObject aiObjectsHolder { get; set; }

        [Inject(GameElement.NPC_HOLDER)]
        public GameObject npcHolder { get; set; }

        [Inject(GameElement.PLAYER_HOLDER)]
        public GameObject playerHolder { get; set; }

        [Inject(GameElement.BOMBS_HOLDER)]
        public GameObject bombsHolder { get; set; }

        [Inject(GameElement.EXPLOSIONS_HOLDER)]
        public GameObject explosionsHolder { get; set; }

        [Inject(GameElement.ITEMS_HOLDER)]
        public GameObject itemsHolder { get; set; }


        [Inject(GameElement.BOMB_OBJECT)]
        public IPool<GameObject> bombObjectPool { get; set; }

        [Inject(GameElement.BOMB_EXPLOSION_OBJECT_POOL)]
        public IPool<GameObject> bombExplosionObjectPool { get; set; }

        [Inject]
        public CameraActivationSignal cameraActivationSignal { get; set; }

        public override void Execute()
        {
            levelHolder.transform.DestroyChildren();
            aiObjectsHolder.transform.DestroyChildren(true);
            npcHolder.transform.DestroyChildren();

            // Bombs and explosions go back through their pools instead of being destroyed, so
            // later bomb and explosion commands get them again from GetInstance.
            bombsHolder.transform.DestroyPooledChildren(bombObjectPool);
            explosionsHolder.transform.DestroyPooledChildren(bombExplosionObjectPool);
            itemsHolder.transform.DestroyChildren();

            // The camera signal is sent null before the player is destroyed, replacing the player
            // object it was given at spawn.
            cameraActivationSignal.Dispatch(null);
            playerHolder.transform.DestroyChildren();
        }
    }
}
