/*
 * Keeps the shield between the player and the game camera each frame. Init takes the parent
 * transform as the player. LateUpdate runs after that frame's movement and places the shield one
 * unit toward the camera from a point half a unit above the player.
 */
using UnityEngine;
using strange.extensions.injector;
using strange.extensions.mediation.impl;

namespace CodenamePanda.Game
{
    public class PlayerShieldView : View
    {
        private Transform player;
        private Camera gameCamera;

        private float shieldDistanceFromPlayer = 1.0f;

        public void Init(Camera gameCamera)
        {
            player = transform.parent;
            this.gameCamera = gameCamera;
        }
        
        void LateUpdate()
        {
            Vector3 playerPos = player.position + Vector3.up * 0.5f;
            Vector3 direction = (gameCamera.transform.position - playerPos).normalized;

            transform.position = playerPos + direction * 1;
            // The look target lies far past the player on the side away from the camera, so the
            // shield's forward axis points away from the camera.
            transform.LookAt(gameCamera.transform.position - direction * 100);
        }
    }
}
