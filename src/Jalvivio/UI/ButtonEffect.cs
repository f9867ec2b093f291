/*
 * Draws a GUI button every OnGUI pass, placed relative to the screen centre, and on each click
 * flips an up/down flag and sends methodToExecute with argument to the component found on this
 * GameObject by the type name in scriptName. The same OnGUI pass then eases the transform upward
 * while the flag is set, or back toward the position stored in Start while it is clear. The return
 * path relies on Start having run first.
 */
using System;
using UnityEngine;

namespace Jalvivio.UI
{
    [AddComponentMenu("Jalvivio/UI/Button Effect")]
    [ExecuteInEditMode]
    public class ButtonEffect : MonoBehaviour
    {
	    Vector3 oPos;
        bool move = false;

        public int speed = 10;

        public Color32 captionColor;

        public string caption = String.Empty;

        public Texture2D background;

        public bool borderedButton = true;

        public int buttonHeight = 50;

        public int buttonWidth = 200;

        public bool horizontalCentered = true;

        public bool verticalCentered = true;

        public int leftPosition;

        public int topPosition;

        public bool blinkEnabled = true;

        public string methodToExecute;

        public string argument;

        public string scriptName = String.Empty;

        public GUIStyle guiStyle;

        /// <summary>
        /// Sets the oPos.
        /// </summary>
        void Start()
	    {
		    oPos = transform.position;
	    }

        void OnGUI()
        {
            if (!borderedButton)
            {
                // GUI.backgroundColor is static, so the fully transparent colour also applies to
                // GUI drawn after this point.
                GUI.backgroundColor = new Color(0, 0, 0, 0);
            }

            // Centred by default: on an 800x600 screen with a 200x50 button, x = 300 and y = 275.
            int x = Screen.width / 2 - (buttonWidth / 2);
            int y = Screen.height / 2 - (buttonHeight / 2);

            if (!horizontalCentered)
            {
                // leftPosition and topPosition are offsets from the centred spot, not absolute
                // screen coordinates.
                x = Screen.width / 2 - (buttonWidth / 2) + leftPosition;
            }

            if (!verticalCentered)
            {
                y = Screen.height / 2 - (buttonHeight / 2) + topPosition;
            }

            if (blinkEnabled)
            {
                // The button is drawn, and so can be clicked, only in the first second of every
                // two-second cycle.
                if (Time.time % 2 < 1)
                {
                    if (GUI.Button(new Rect(x, y, buttonWidth, buttonHeight), background, guiStyle))
                    {
                        move = !move;
                        
                        Component script = GetComponent(scriptName);

                        script.SendMessage(methodToExecute, argument);
                        
                    }
                }
            }
            else
            {
                if (GUI.Button(new Rect(x, y, buttonWidth, buttonHeight), background, guiStyle))
                {
                    move = !move;

                    Component script = GetComponent(scriptName);

                    script.SendMessage(methodToExecute, argument);
                    
                }
            }

            if (move)
            {
                // The target is always one unit above the current position, so the object keeps
                // rising for as long as the flag stays set.
                transform.position = Vector3.Lerp(transform.position, transform.position + Vector3.up, Time.deltaTime * speed);
            }
            else
            {
                // Each pass covers a Time.deltaTime * speed fraction of the remaining gap, so the
                // object slows as it nears the stored position.
                transform.position = Vector3.Lerp(transform.position, oPos, Time.deltaTime * speed);
            }
        }                     
    }
}
