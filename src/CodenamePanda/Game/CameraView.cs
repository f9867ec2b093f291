/*
 * Drives the game camera. Init builds three camera presets, reads the music setting from the
 * settings table of config.db, and sets up the looping background track, playing it when musicOn
 * is 1. ActivateCamera attaches a player and finds the status panel, and Update then moves the
 * camera each frame while a player is attached. ChangeCamera cycles the active preset and disables
 * the status panel on the static one. DeactivateCamera clears the player so Update stops moving
 * the camera. Init must run before ActivateCamera, and ActivateCamera before ChangeCamera, because
 * each relies on state the earlier call sets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CodenamePanda.Api;

namespace CodenamePanda.Game
{
    public class CameraView : strange.extensions.mediation.impl.View
    {
        /// <summary>
        /// Presets indexed by currentCameraViewIndex; the modulo in ChangeCamera assumes exactly
        /// the three entries Init adds.
        /// </summary>
        private List<CameraView.CustomCameraView> cameraViews;
        private int currentCameraViewIndex;
        private Camera gameCamera;
        private GameObject player;
        private Vector3 targetPosition; //target position for camera

        // backgroud music check
        public AudioSource audioBGM;
        public Main.bgm bgm;

        // data from db
        private int musicOn;
        private int soundsOn;

        // UI
        private GameStatusPanel gameStatusPanel;

        //camera position
        private Vector3 initialPosition = new Vector3(8f, 15f, 6f);
        private Vector3 lookAtDefault = new Vector3(8f, 0, 7f);

        //Camera parameter
        public float distanceAway = 4f;
        public float distanceUp = 3f;
        public float smooth = 5f;

        public void Init(Camera gameCamera)
        {
            this.gameCamera = gameCamera;

            cameraViews = new List<CustomCameraView>();
            // Arguments are distanceAway, distanceUp, isStatic. The third preset is static, so
            // Update ignores its distances and uses initialPosition and lookAtDefault instead.
            cameraViews.Add(new CustomCameraView(3, 6, false));
            cameraViews.Add(new CustomCameraView(2, 10, false));
            cameraViews.Add(new CustomCameraView(1.5f, 15, true));

            // get settings from config.db
            SqliteDatabase database = new SqliteDatabase("config.db");
            string sql = "SELECT * FROM `settings`";

            DataTable dataTableSettings = database.ExecuteQuery(sql);

            int musicOn = 0;
            int soundsOn = 0;

            if (dataTableSettings.Rows.Count != 0)
            {
                // If the table holds several rows, the last row's values win. A failed parse
                // leaves the value at 0, so music stays off.
                foreach (DataRow row in dataTableSettings.Rows)
                {
                    Int32.TryParse(row["musicOn"].ToString(), out musicOn);
                    Int32.TryParse(row["soundsOn"].ToString(), out soundsOn);
                }
            }

            // init background music
            GameObject backgroundAudioObject = GameObject.FindGameObjectWithTag("BGM");

            bgm = backgroundAudioObject.GetComponent<CodenamePanda.Main.bgm>();
            bgm.audioBGM.clip = Resources.Load("sounds/041275512-china") as AudioClip;
            bgm.audioBGM.loop = true;
            bgm.audioBGM.volume = 0.5f;

            if (musicOn == 1)
            {
                bgm.audioBGM.Play();
            }
        }

        public void ActivateCamera(GameObject player)
        {
            // Starts far above the board so the first Update frames lerp the camera down toward
            // its target.
            gameCamera.transform.position = new Vector3(8, 100, 8f);

            this.player = player;

            /// find DataView by name
            GameObject dataView = GameObject.Find("DataView(Clone)");
            // Expects the instantiated DataView prefab to exist already; its GameStatusPanel is
            // what ChangeCamera toggles.
            gameStatusPanel = dataView.GetComponent<GameStatusPanel>();
        }

        public void DeactivateCamera()
        {
            player = null;
        }

        public void ChangeCamera()
        {
            currentCameraViewIndex++;
            // Cycles 0, 1, 2, 0: from 2 the increment gives 3, and 3 % 3 returns to 0. The status
            // panel is enabled on every preset except the static third one.
            currentCameraViewIndex = currentCameraViewIndex % 3;

            gameStatusPanel.enabled = (currentCameraViewIndex == 2) ? false : true;
        }


        void Update()
        {
            if (player != null)
            {
                // Follow mode. Example with preset 0 (distanceAway 3, distanceUp 6) and the player
                // at (4, 0, 4): the target is (4, 6, 1). The lerp factor Time.deltaTime * smooth
                // is about 0.083 at 60 FPS, so the camera covers roughly 8% of the remaining gap
                // each frame.
                if (cameraViews[currentCameraViewIndex].isStatic == false)
                {
                    // Calculate the target position for the camera
                    targetPosition = player.transform.position +
                                     Vector3.up * cameraViews[currentCameraViewIndex].distanceUp +
                                     Vector3.forward * (cameraViews[currentCameraViewIndex].distanceAway * -1);

                    // Lerp from current position to the target position for the camera using the "smooth" variable
                    gameCamera.transform.position =
                        Vector3.Lerp(gameCamera.transform.position, targetPosition, Time.deltaTime * smooth);

                    // look at player on the XZ plane
                    Vector3 pos = (Quaternion.LookRotation(player.transform.position - gameCamera.transform.position, Vector3.up)).eulerAngles;
                    // Zeroing the Y Euler angle drops the yaw, so only the pitch and roll of the
                    // look rotation are kept.
                    Quaternion xzRotation = Quaternion.Euler(new Vector3(pos.x, 0f, pos.z));

                    // set the camera's rotation
                    transform.rotation = Quaternion.Slerp(gameCamera.transform.rotation, xzRotation, Time.deltaTime * smooth);
                }
                else
                {
                    // Static mode eases toward the fixed point (8, 15, 6) and aims at (8, 0, 7)
                    // instead of following the player.
                    gameCamera.transform.position = Vector3.Lerp(gameCamera.transform.position, initialPosition, Time.deltaTime * smooth);

                    // look at player on the XZ plane
                    Vector3 pos = (Quaternion.LookRotation(lookAtDefault - gameCamera.transform.position, Vector3.up)).eulerAngles;
                    Quaternion xzRotation = Quaternion.Euler(new Vector3(pos.x, 0f, pos.z));

                    // set the camera's rotation
                    transform.rotation = Quaternion.Slerp(gameCamera.transform.rotation, xzRotation, Time.deltaTime * smooth);
                }
            }
        }

        private class CustomCameraView
        {
            public float distanceAway;
            public float distanceUp;
            public bool isStatic;

            public CustomCameraView(float distanceAway, float distanceUp, bool isStatic)
            {
                this.distanceAway = distanceAway;
                this.distanceUp = distanceUp;
                this.isStatic = isStatic;
            }
        }
    }
}
