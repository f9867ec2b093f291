/*
 * Controls one pooled bomb from arming to explosion. Arming reads the sound setting from a local
 * SQLite settings table, plays the pop sound and stores the range and detonator flags. It then
 * either starts a timed detonation or waits for the global detonate signal, and an explosion
 * touching the bomb forces detonation. Detonation runs once per arming: it returns the bomb to the
 * pool, moves and sizes a shared tagged explosion effect, then spreads explosion cells outward in
 * the four grid directions, one step at a time. Each arm stops at missing floor or an
 * indestructible cube, or after the cell of the first obstacle ahead.
 */
using System.Collections;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using strange.extensions.pool.api;
using UnityEngine;
using CodenamePanda.Api;
using System.Data;
using System;

namespace CodenamePanda.Game
{
    public class BombMediator : Mediator
    {
        private int explosionRange;
        private bool hasDetonator;
        private CoroutineNode coroutine;
        /// <summary>
        /// Set by DetonateBomb and reset on each arming, so a pooled bomb explodes once per use
        /// even when the timer, a chain reaction and the detonator all fire.
        /// </summary>
        private bool isDetonated;
        /// <summary>
        /// Blocks ignore the remote detonate signal and are left silent on arming; they explode by
        /// timer or when an explosion touches them.
        /// </summary>
        private bool isBlock;
        /// <summary>
        /// Chosen once in OnRegister from the graphics vendor and device name, or from one of four
        /// listed device identifiers. When it is set the full explosion effect is used; otherwise
        /// most sub-effects are turned off.
        /// </summary>
        private bool isNvidia;
        /// <summary>
        /// Values from the settings table, where 1 means on. A failed parse leaves 0, which counts
        /// as off.
        /// </summary>
        private int musicOnInt = 0;
        private int soundsOnInt = 0;

        [Inject]
        public BombView view { get; set; }

        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        [Inject(GameElement.BOMB_OBJECT)]
        public IPool<GameObject> bombObjectPool { get; set; }

        [Inject]
        public IPathFinder pathFinder { get; set; }

        [Inject]
        public CreateExplosionSignal createExplosionSignal { get; set; }

        [Inject]
        public DetonateBombsSignal detonateBombsSignal { get; set; }

        [Inject]
        public ICommonConfig commonConfig { get; set; }

        public override void OnRegister()
        {
            view.armBombSignal.AddListener(OnArmBomb);
            view.forceDetonationSignal.AddListener(OnForceDetonation);
            detonateBombsSignal.AddListener(OnDetonateBombs);
            GameObject explosionObj = GameObject.FindGameObjectWithTag("ExplosionObj");
            if (((SystemInfo.graphicsDeviceVendor == "NVIDIA Corporation") && (SystemInfo.graphicsDeviceName == "NVIDIA Tegra")) || (SystemInfo.deviceUniqueIdentifier == "b30f361970512b02c07c0b6159583a91" 
                || SystemInfo.deviceUniqueIdentifier == "d0f8c88883cdf014c5cb252cbaf61da2"
                || SystemInfo.deviceUniqueIdentifier == "1b021fc52e8d898e40f44deb913491978da37430"
                || SystemInfo.deviceUniqueIdentifier == "a7d031b6b2d0802d530a44c4c6b40406"))
            {
                isNvidia = true;
            }
            else
            {
                isNvidia = false;
            }
        }

        public override void OnRemove()
        {
            view.armBombSignal.RemoveListener(OnArmBomb);
            view.forceDetonationSignal.RemoveListener(OnForceDetonation);
            detonateBombsSignal.RemoveListener(OnDetonateBombs);
        }
        /// <summary>
        /// Reached through the view's arm signal each time a pooled bomb is placed; the parameters
        /// replace the values from the bomb's previous use.
        /// </summary>
        private void OnArmBomb(float detonationTime, int explosionRange, bool hasDetonator, bool isBlock)
        {

            // The table is re-read on every arming, so a changed sound setting applies to the next
            // bomb. With several rows the last row's values win, and an empty table keeps the
            // previous values.
            SqliteDatabase sqlDB = new SqliteDatabase("config.db");
            string query = "SELECT * FROM `settings`";
            DataTable dt = sqlDB.ExecuteQuery(query);
            
            if(dt.Rows.Count > 0)
            {                
                 foreach(DataRow dr in dt.Rows) {
                    Int32.TryParse(dr["musicOn"].ToString(), out musicOnInt);
                    Int32.TryParse(dr["soundsOn"].ToString(), out soundsOnInt);                    
                }
            }

            AudioSource audioSource = GetComponent<AudioSource>();
            audioSource.clip = Resources.Load("sounds/008873991-pop-vocal") as AudioClip;
            audioSource.Play();
            // The clip is left playing only when sounds are on and this is not a block; otherwise
            // it is stopped.
            if (soundsOnInt == 1 && !isBlock)
            {
                audioSource.Play();
            }
            else {
                audioSource.Stop();
            }

            this.explosionRange = explosionRange;
            this.hasDetonator = hasDetonator;
            this.isBlock = isBlock;
            // Reset because the object comes from a pool and may have detonated in an earlier use.
            isDetonated = false;
            // Detonator bombs start no timer; they explode only through OnDetonateBombs or
            // OnForceDetonation.
            if (!hasDetonator)
            {
                coroutine = routineRunner.StartPausableCoroutine(ArmBomb(detonationTime, explosionRange));
            }
        }

        private void OnDetonateBombs()
        {
            // Every bomb listening to the detonate signal receives it, but only armed detonator
            // bombs that are not blocks respond.
            if (hasDetonator && !isBlock)
            {
                routineRunner.StartPausableCoroutine(DetonateBomb(explosionRange));
            }
        }

        /// <summary>
        /// Raised by the view when an explosion collider touches the bomb, which is what produces
        /// chain reactions.
        /// </summary>
        private void OnForceDetonation()
        {
            if (isBlock)
            {
                GamesServicesManager.Instance.UnlockAchievement("DESTROY_WALL_ACHIEVEMENT_ID");
            }
            // Removes the pending timer so it cannot start another detonation; the isDetonated
            // guard in DetonateBomb covers any remaining overlap.
            if (coroutine != null)
            {
                routineRunner.RemovePausableCoroutine(coroutine);
            }
            routineRunner.StartPausableCoroutine(DetonateBomb(explosionRange));
        }

        private IEnumerator ArmBomb(float detonationTime, int explosionRange)
        {

            // The wait before detonation is left to the pausable runner, driven by the yielded
            // detonationTime.
            yield return detonationTime;
            routineRunner.StartPausableCoroutine(DetonateBomb(explosionRange));
        }

        private IEnumerator DetonateBomb(int explosionRange)
        {
            // Guards against a second detonation from the timer, a chain reaction or the detonator
            // signal during the same use.
            if (isDetonated)
            {
                yield break;
            }
            isDetonated = true;
            // The bomb's cell is handed back to the path finder before the bomb is pooled and
            // hidden.
            pathFinder.AddPath(transform.position);
            bombObjectPool.ReturnInstance(gameObject);
            // Hidden at once so the bomb disappears as the explosion begins; after this the
            // routine only reads the bomb's position.
            gameObject.SetActive(false);

            // Read again so the explosion's sound follows the current setting.
            SqliteDatabase sqlDB = new SqliteDatabase("config.db");
            string query = "SELECT * FROM `settings`";
            DataTable dt = sqlDB.ExecuteQuery(query);
            
            if(dt.Rows.Count > 0)
            {                
                 foreach(DataRow dr in dt.Rows) {
                    Int32.TryParse(dr["musicOn"].ToString(), out musicOnInt);
                    Int32.TryParse(dr["soundsOn"].ToString(), out soundsOnInt);                    
                }
            }

            // One shared effect object, found by tag, is reused by every detonation. When none
            // exists the visual effect is skipped, but the explosion cells are still created.
            GameObject explosionObj = GameObject.FindGameObjectWithTag("ExplosionObj");
            if(explosionObj != null)
            {
                explosionObj.transform.position = transform.position;
            }

            if (soundsOnInt == 1)
            {
                // The centre explosion is the only one that can carry sound; the arm explosions
                // from CreateExplosion are always silent.
                createExplosionSignal.Dispatch(transform.position, true);
                if(explosionObj != null)
                {
                    // The effect's own sound part follows the same setting as the centre
                    // explosion.
                    explosionObj.GetComponentInChildren<DetonatorSound>().enableSound = true;                    
                }                
            }
            else {                
                createExplosionSignal.Dispatch(transform.position, false);
                if(explosionObj != null)
                {
                    explosionObj.GetComponentInChildren<DetonatorSound>().enableSound = false;                    
                }

            }
            // Saved as the origin of all four arms.
            Vector3 rootPosition = transform.position;

            bool leftAvailable = true;
            bool rightAvailable = true;
            bool forwardAvailable = true;
            bool backAvailable = true;

            // Per-direction step counters. Each stays 0 until an obstacle is detected ahead, then
            // becomes 1 and rises by one each step; explosions are placed only while the counter
            // is 2 or less.
            int destructibleLeftCounter = 0;
            int destructibleRightCounter = 0;
            int destructibleForwardCounter = 0;
            int destructibleBackCounter = 0;

            if(explosionObj != null)
            {
                // With the device flag set, the cloud ring, smoke and auto-created light are
                // switched on. Otherwise the sparks, light, fireball, cloud ring and smoke
                // sub-effects and all listed auto-created parts are turned off.
                if (isNvidia == true)
                {
                    explosionObj.GetComponentInChildren<DetonatorCloudRing>().on = true;
                    explosionObj.GetComponentInChildren<DetonatorSmoke>().on = true;
                    explosionObj.GetComponentInChildren<Detonator>().autoCreateLight = true;
                }
                else
                {
                    explosionObj.GetComponentInChildren<DetonatorCloudRing>().on = false;
                    explosionObj.GetComponentInChildren<DetonatorSmoke>().on = false;
                    explosionObj.GetComponentInChildren<DetonatorSparks>().on = false;
                    explosionObj.GetComponentInChildren<DetonatorLight>().on = false;
                    explosionObj.GetComponentInChildren<DetonatorFireball>().on = false;

                    explosionObj.GetComponentInChildren<Detonator>().autoCreateLight = false;
                    explosionObj.GetComponentInChildren<Detonator>().autoCreateGlow = false;
                    explosionObj.GetComponentInChildren<Detonator>().autoCreateSmoke = false;
                    explosionObj.GetComponentInChildren<Detonator>().autoCreateFireball = false;
                    explosionObj.GetComponentInChildren<Detonator>().autoCreateSparks = false;
                    explosionObj.GetComponentInChildren<Detonator>().autoCreateShockwave = false;
                    explosionObj.GetComponentInChildren<Detonator>().autoCreateHeatwave = false;
                }
                // Sizes scale with the range: a range of 3 gives size 3 for the main and sound
                // parts and size 6 for the fireball and cloud ring.
                explosionObj.GetComponentInChildren<Detonator>().size = explosionRange;
                explosionObj.GetComponentInChildren<DetonatorSound>().size = explosionRange;
                explosionObj.GetComponentInChildren<DetonatorFireball>().size = explosionRange * 2;
                explosionObj.GetComponentInChildren<DetonatorCloudRing>().size = explosionRange * 2;
                explosionObj.GetComponentInChildren<Detonator>().direction.x = explosionRange;
                explosionObj.GetComponentInChildren<Detonator>().direction.z = explosionRange;
                explosionObj.GetComponentInChildren<Detonator>().Explode();
            }

            // Step 0 only probes from the bomb's own cell. The arms receive explosions from step 1
            // to explosionRange inclusive, so a range of 2 reaches two cells each way.
            for (int i = 0; i <= explosionRange; i++)
            {
                // Trace with unit-sized colliders and a crate two cells to the left: the step 1
                // probe hits it, so the counter becomes 1, cell 1 explodes and the counter rises
                // to 2. Step 2 explodes the crate's cell and the counter becomes 3, so step 3
                // places nothing. A crate directly beside the bomb is found at step 0, so only
                // cell 1 explodes.
                if (destructibleLeftCounter == 0 && IsDirectionNextDestructible(rootPosition + Vector3.left * i, Vector3.left))
                {
                    destructibleLeftCounter = 1;
                }
                if (destructibleRightCounter == 0 && IsDirectionNextDestructible(rootPosition + Vector3.right * i, Vector3.right))
                {
                    destructibleRightCounter = 1;
                }
                if (destructibleForwardCounter == 0 && IsDirectionNextDestructible(rootPosition + Vector3.forward * i, Vector3.forward))
                {
                    destructibleForwardCounter = 1;
                }
                if (destructibleBackCounter == 0 && IsDirectionNextDestructible(rootPosition + Vector3.back * i, Vector3.back))
                {
                    destructibleBackCounter = 1;
                }

                if (i != 0)
                {
                    // Once an arm is blocked it stays blocked, because IsDirectionAvailable
                    // returns false whenever its previous value was false.
                    leftAvailable = IsDirectionAvailable(Vector3.left * i + rootPosition, leftAvailable);
                    if (leftAvailable && destructibleLeftCounter <= 2)
                    {
                        CreateExplosion(Vector3.left, rootPosition, i);
                    }
                    rightAvailable = IsDirectionAvailable(Vector3.right * i + rootPosition, rightAvailable);
                    if (rightAvailable && destructibleRightCounter <= 2)
                    {
                        CreateExplosion(Vector3.right, rootPosition, i);
                    }
                    forwardAvailable = IsDirectionAvailable(Vector3.forward * i + rootPosition, forwardAvailable);
                    if (forwardAvailable && destructibleForwardCounter <= 2)
                    {
                        CreateExplosion(Vector3.forward, rootPosition, i);
                    }
                    backAvailable = IsDirectionAvailable(Vector3.back * i + rootPosition, backAvailable);
                    if (backAvailable && destructibleBackCounter <= 2)
                    {
                        CreateExplosion(Vector3.back, rootPosition, i);
                    }
                }


                if (destructibleLeftCounter != 0)
                {
                    destructibleLeftCounter++;
                }
                if (destructibleRightCounter != 0)
                {
                    destructibleRightCounter++;
                }
                if (destructibleForwardCounter != 0)
                {
                    destructibleForwardCounter++;
                }
                if (destructibleBackCounter != 0)
                {
                    destructibleBackCounter++;
                }
                // The arms spread outward one cell per step, with a short pause in between that is
                // yielded to the pausable runner.
                yield return 0.03f;
            }
        }

        /// <summary>
        /// Arm cells are dispatched without sound. For example, direction left, root (5,0,5) and i
        /// of 2 give (3,0,5).
        /// </summary>
        private void CreateExplosion(Vector3 direction, Vector3 rootPosition, int i)
        {
            Vector3 newExplosionPosition = direction * i + rootPosition;
            createExplosionSignal.Dispatch(newExplosionPosition, false);
        }

        private bool IsDirectionNextDestructible(Vector3 currentPosition, Vector3 direction)
        {
            // The ray starts half a unit above the cell. Its length of 1.4 reaches into the next
            // cell of a unit grid but not into the one after.
            Ray ray = new Ray(currentPosition+Vector3.up*0.5f, direction);

            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 1.4f))
            {
                // Any collider other than an explosion counts as an obstacle ahead; no hit within
                // range returns false.
                if (hit.collider.tag != "Explosion")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Sticky: a false currentValue is returned unchanged, so one blocked cell ends the whole
        /// arm.
        /// </summary>
        private bool IsDirectionAvailable(Vector3 currentPosition, bool currentValue)
        {
            if (!currentValue)
            {
                return false;
            }

            bool isDirectionAvailable = false;
            // A vertical ray from 10 units above, cast 20 units down, sees everything stacked on
            // the cell. The cell counts as open only if a Floor is hit and no UnDestroyableCube
            // lies anywhere along the ray; other tags do not block.
            RaycastHit[] hits = Physics.RaycastAll(currentPosition + 10 * Vector3.up, Vector3.down, 20);
            Array.Sort(hits, (h1, h2) => h1.distance.CompareTo(h2.distance));
            foreach (RaycastHit hit in hits)
            {
                if (hit.collider.tag.Equals("Floor"))
                {
                    isDirectionAvailable = true;
                }
                else if (hit.collider.tag.Equals("UnDestroyableCube"))
                {
                    return false;
                }
            }
            return isDirectionAvailable;
        }
    }
}
