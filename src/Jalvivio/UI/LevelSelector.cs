/*
 * Turns a click, or a single touch that begins on this object's collider, into a message carrying
 * levelName, sent to a component found by the type name in scriptName.
 */
using UnityEngine;

namespace Jalvivio.UI
{
    [ExecuteInEditMode]
    [AddComponentMenu("Jalvivio/UI/Level Selector")]
    public class LevelSelector : MonoBehaviour
    {
        public string levelName;

        public string methodToExecute = "Load";

        public string scriptName = "GameMenuInterfaceMediator";

        void Start()
        {
        }

        void Update()
        {
            // Only a one-finger touch in its Began phase counts. A ray from the main camera must
            // hit this collider within 100 units before the click path runs.
            if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began)
            {
                Ray r = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                RaycastHit mHit;
                if (null != this.collider && this.collider.Raycast(r, out mHit, 100f))
                {
                    OnMouseDown();
                }
            }
        }

        void OnMouseDown()
        {
            Debug.Log("click " + levelName);

            Component script = GetComponent(scriptName);

            script.SendMessage(methodToExecute, levelName);
        }

        /// <summary>
        /// Loads the scene whose name matches subScene.
        /// </summary>
        public void Load(string subScene)
        {
            Application.LoadLevel(subScene);
        }
    }
}
