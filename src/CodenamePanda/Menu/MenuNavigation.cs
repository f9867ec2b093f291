using System.Linq;
using CodenamePanda.Api;
using CodenamePanda.Main;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.EventSystems;

namespace CodenamePanda.Menu
{
    /// <summary>
    /// Lets a controller or keyboard walk the level markers on the map, moving the camera to each
    /// and submitting opens the level.
    /// </summary>
    public class MenuNavigation : View,
        ISubmitHandler,
        IMoveHandler,
        ISelectHandler,
        IDeselectHandler
    {

        #region MEMBERS
        public GameObject SelectableAsLevelMarkers;

        // Cached instance of the markers
        private Color selectedColor = Color.green;
        private System.Collections.Generic.List<LevelSelectorView> levelSelectorMarkers;

        // Keep an index of the markers to control the Camera placement
        private int selectedMarkerIndex;

        // The maximum marker index we can reach, to keep the game flow and
        // story integrity
        private int maxMarkerIndex;

        // Camera positions work only in the ground portion of the Camera's frustum
        // to reach that we keep an offset as per the following vector
        private Vector3 groundCamOffset;

        // Keep a set position to where to move the Camera in Update if 'move' is true
        private Vector3 camTarget;

        // Mark access to move the Camera in next Update
        private bool move;

        // Keep record of the highest and lowest positions the Camera can have
        // to control movement
        private float maxY;
        private float minY;
        #endregion MEMBERS

        #region INJECTIONS
        [Inject]
        public ICommonConfig commonConfig { get; set; }
        #endregion INJECTIONS

        #region MONO
        protected override void Start()
        {
            base.Start();
            
            // Collect all level selectors
            levelSelectorMarkers = Object.FindObjectsOfType<LevelSelectorView>()
                .Where(m => m.WorldID != 6)
                .ToList();
            // As it is a List, simply sort it, no need to have an Array and sort inside a foreach
            levelSelectorMarkers.Sort();

            // Find out the maximum position the Camera can reach depending on the level
            // the player has completed
            var completedLevel =
                commonConfig.levelCompleted.Split(new[] {'-'});

            // If the player has completed all levels
            // move to the last one
            if (commonConfig.levelCompleted.Equals("5-5"))
            {
                // 54 is the last marker index; it equals 5 * 10 + 4, one less than "5-5" would
                // give by the formula below.
                selectedMarkerIndex = 54;
            }
            else
            {
                // Marker index is world times ten plus level, e.g. "2-3" gives 23; this assumes
                // ten markers per world in the sorted list.
                selectedMarkerIndex =
                    (System.Convert.ToInt32(completedLevel[0])*10) +
                    System.Convert.ToInt32(completedLevel[1]);
            }

            // Keep this number cached, it will never change after load
            maxMarkerIndex = selectedMarkerIndex;

            // Green marks the selection for controller and keyboard, yellow for touch; yellow is
            // also the unselected colour, so touch shows no difference.
            if (InputVariant.GetInputVariant() != InputMethod.TOUCH)
            {
                selectedColor = Color.green;
            }
            else
            {
                selectedColor = Color.yellow;
            }

            // Mark currently selected marker in the Camera
            levelSelectorMarkers[selectedMarkerIndex].transform.gameObject
                .GetComponent<Renderer>()
                .material
                .color = selectedColor;

            // The camera target is clamped to the same z range as mouse panning.
            var mousePan = Object.FindObjectOfType<SmoothMousePan>();
            minY = mousePan.minimumY;
            maxY = mousePan.maximumY;

            // The camera jumps to the marker on load without animating.
            GetCameraPosition();
            Camera.main.transform.position = camTarget;
        }

        private void Update()
        {
            if (move)
            {
                // If camera is not at target
                if (Vector3.Distance(Camera.main.transform.position, camTarget) > 0.1f)
                {
                    // Move the Camera towards its target
                    Camera.main.transform.position = Vector3.Lerp(
                        Camera.main.transform.position,
                        camTarget,
                        Time.smoothDeltaTime*5.0f
                    );
                }
                else
                {
                    // Set the Camera to its target and mark move to false
                    Camera.main.transform.position = camTarget;
                    move = false;
                }
            }
        }

        private void OnEnable()
        {
            EventManager.instance.AddListener<InputChangeEvent>(OnInputMethodChanged);
        }

        private void OnDisable()
        {
            EventManager.instance.RemoveListener<InputChangeEvent>(OnInputMethodChanged);
        }

        public void OnInputMethodChanged(InputChangeEvent e)
        {
            if (InputVariant.GetInputVariant() != InputMethod.TOUCH)
            {
                selectedColor = Color.green;
            }
            else
            {
                selectedColor = Color.yellow;
            }

            // Only repaints when this navigator holds the selection, so an unfocused marker keeps
            // its plain colour.
            if (EventSystem.current.currentSelectedGameObject == gameObject)
            {
                levelSelectorMarkers[selectedMarkerIndex].transform.gameObject
                    .GetComponent<Renderer>()
                    .material
                    .color = selectedColor;
            }
        }
        #endregion MONO

        #region METHODS

        /// <summary>
        /// Calculate world position from coordinates in viewport space
        /// </summary>
        /// <param name="vx">Horizontal valur in view space (0 to 1)</param>
        /// <param name="vy">Vertical value in view space (0 to 1)</param>
        /// <returns>World position from viewport coordinates</returns>
        private Vector3 GetWorldPosAtViewportPoint(float vx, float vy)
        {
            // Generate a ray from viewport space
            // and cast it into world space
            var ray = Camera.main.ViewportPointToRay(
                new Vector3(vx, vy, 0));

            // Generate a Y=0 plane to cast the ray onto it, the normal
            // is looking up into y space
            var plane = new Plane(Vector3.up, Vector3.zero);
            // The ray is assumed to hit the ground plane; for a ray that misses, dist is not a
            // useful distance.
            float dist;
            plane.Raycast(ray, out dist);

            // Calculate world position from the ray by the
            // distance 
            return ray.GetPoint(dist);
        }

        /// <summary>
        /// Selects a ControllerPress marker on a level to be controlled 
        /// by the Controller or keyboard
        /// </summary>
        /// <param name="levelSelectorView">The selector to be marked as selected</param>
        internal void SelectMarker(LevelSelectorView levelSelectorView)
        {
            // Revert material color to original from selected ControllerPress
            // levelMarkers 
            levelSelectorMarkers[selectedMarkerIndex].transform.gameObject
                .GetComponent<Renderer>()
                .material
                .color = Color.yellow;

            // Preserve the index
            selectedMarkerIndex = levelSelectorMarkers.IndexOf(levelSelectorView);

            // Tell EventSystem to track accordingly
            Singleton<EventSystemSelectedSwitch>.Instance.SwitchTo(SelectableAsLevelMarkers);

            // Paint with selection color
            levelSelectorMarkers[selectedMarkerIndex].transform.gameObject
                .GetComponent<Renderer>()
                .material
                .color = selectedColor;
        }

        /// <summary>
        /// Set offset between the current world-Camera space and world-Ground space
        /// </summary>
        private void GetCameraPosition()
        {
            // Get a world position from the center of the screen
            var worldPos = GetWorldPosAtViewportPoint(0.5f, 0.5f);

            // Calculate world-Camera offset from the previewsly calculated position
            groundCamOffset = Camera.main.transform.position - worldPos;
            // Mark Camera's world position as the target for the next Update call
            camTarget = Camera.main.transform.position;
            // Move the Camera's target to the selected Marker
            var newPos = levelSelectorMarkers[selectedMarkerIndex].transform.position +
                         groundCamOffset;
            // But constrayn it to the minimum and maximum positions we calculated earlier
            camTarget.z = Mathf.Clamp(newPos.z, minY, maxY);
        }
        #endregion METHODS

        #region INTERFACES
        /// <summary>
        /// Finishes any camera motion first so the level opens with the camera on its marker.
        /// </summary>
        public void OnSubmit(BaseEventData eventData)
        {
            // Move the level camera instantly to the selected marker
            Camera.main.transform.position = camTarget;
            move = false;
            // Tell selected marker that is has been clicked
            // passing null object as a ControllerPress Event
            levelSelectorMarkers[selectedMarkerIndex].OnPointerClick(null);
        }

        public void OnMove(AxisEventData eventData)
        {
            // We moved down
            if (eventData.moveDir == MoveDirection.Down)
            {
                // Check index boundaries
                if (selectedMarkerIndex > 0)
                {
                    // Mark marker as selected, but not being currently selected in next Update
                    levelSelectorMarkers[selectedMarkerIndex].transform.gameObject
                        .GetComponent<Renderer>()
                        .material
                        .color = Color.yellow;
                    // Decrease index of the ControllerPress marker array
                    selectedMarkerIndex--;
                    // Recalculate new Camera position based on 
                    // the newly selected marker
                    GetCameraPosition();
                    // Tell the Update call to move the camera
                    move = true;
                    // Paint the new selected marker
                    levelSelectorMarkers[selectedMarkerIndex].transform.gameObject
                        .GetComponent<Renderer>()
                        .material
                        .color = selectedColor;
                }
            }

            // We moved up
            else if (eventData.moveDir == MoveDirection.Up)
            {
                // Check maximum index is reached
                if (selectedMarkerIndex < maxMarkerIndex)
                {
                    // Mark marker as selected, but not being currently selected in next Update
                    levelSelectorMarkers[selectedMarkerIndex].transform.gameObject
                        .GetComponent<Renderer>()
                        .material
                        .color = Color.yellow;
                    // Increase index of the ControllerPress marker array
                    selectedMarkerIndex++;
                    // Recalculate new Camera position based on 
                    // the newly selected marker
                    GetCameraPosition();
                    // Tell the Update call to move the camera
                    move = true;
                    // Paint the new selected marker
                    levelSelectorMarkers[selectedMarkerIndex].transform.gameObject
                        .GetComponent<Renderer>()
                        .material
                        .color = selectedColor;
                }
            }
        }

        public void OnSelect(BaseEventData eventData)
        {
                levelSelectorMarkers[selectedMarkerIndex].transform.gameObject
                    .GetComponent<Renderer>()
                    .material
                    .color = selectedColor;
        }

        public void OnDeselect(BaseEventData eventData)
        {
                levelSelectorMarkers[selectedMarkerIndex].transform.gameObject
                    .GetComponent<Renderer>()
                    .material
                    .color = Color.yellow;
        }
        #endregion INTERFACES
    }
}
