using System;
using System.Collections.Generic;
using UnityEngine;
using SmartLocalization;
using CodenamePanda.Api;

namespace Jalvivio.UI
{
    /// <summary>
    /// Effect for moving a button in the GUI.
    /// </summary>
    [AddComponentMenu("Jalvivio/UI/ButtonEffect_Clickable")]
    public class ButtonEffect_clickable : MonoBehaviour
    {
        private Vector3 originalPosition;
        private bool move;
        public int speed = 10;
        public Color32 captionColor;
        /// <summary>
        /// Gets or sets the button caption.
        /// </summary>
        /// <value>The button caption.</value>
        public string caption = string.Empty;
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ButtonEffect_clickable"/> is bordered.
        /// </summary>
        /// <value><c>true</c> if bordered; otherwise, <c>false</c>.</value>
        public bool borderedButton = true;
        /// <summary>
        /// Gets or sets the background.
        /// </summary>
        /// <value>The background.</value>
        public Texture2D background;
        /// <summary>
        /// Gets or sets the height of the button.
        /// </summary>
        /// <value>The height of the button.</value>
        public int buttonHeight = 50;
        /// <summary>
        /// Gets or sets the width of the button.
        /// </summary>
        /// <value>The width of the button.</value>
        public int buttonWidth = 200;
        /// <summary>
        /// Gets or sets the left position.
        /// </summary>
        /// <value>The left position.</value>
        public int leftPosition;
        /// <summary>
        /// Gets or sets the top position.
        /// </summary>
        /// <value>The top position.</value>
        public int topPosition;
        /// <summary>
        /// Gets or sets a value indicating whether [horizontal centered].
        /// </summary>
        /// <value><c>true</c> if [horizontal centered]; otherwise, <c>false</c>.</value>
        public bool horizontalCentered = true;
        /// <summary>
        /// Gets or sets a value indicating whether [vertical centered].
        /// </summary>
        /// <value><c>true</c> if [vertical centered]; otherwise, <c>false</c>.</value>
        public bool verticalCentered = true;

        /// <summary>
        /// Gets or sets a value indicating whether [blink enabled].
        /// </summary>
        /// <value><c>true</c> if [blink enabled]; otherwise, <c>false</c>.</value>
        public bool blinkEnabled = true;
        /// <summary>
        /// Gets or sets the blink image.
        /// </summary>
        /// <value>The blink image.</value>
        public Texture2D blinkBackground;

        /// <summary>
        /// Gets or sets the name of the method to execute.
        /// </summary>
        /// <value>The name of the method to execute.</value>
        public string methodToExecute;
        /// <summary>
        /// Gets or sets the name of the script.
        /// </summary>
        /// <value>The name of the script.</value>
        public string scriptName = string.Empty;
        /// <summary>
        /// Gets or sets the argument.
        /// </summary>
        /// <value>The argument.</value>
        public string argument;


        //For Language internationalization
        private LanguageManager thisLanguageManager;
        private LanguageApi LangApi = new LanguageApi();
        private string ingameLanguage = string.Empty;
        private PadController padC = new PadController();

        public GUIStyle guiStyle;


        private int referenceWidth = 1280; // define here the width of the interface for which you made the gui
        private int referenceHeight = 800;

        /// <summary>
        /// Starts this instance.
        /// </summary>
        private void Start()
        {
            thisLanguageManager = LanguageManager.Instance;

            ingameLanguage = LangApi.getLanguage();

            // "None" means no language has been saved yet, so the device language decides. Any
            // device language not listed here falls back to "en".
            if (ingameLanguage.Equals("None"))
            {

                switch (Application.systemLanguage.ToString())
                {
                    case "Slovak":
                        thisLanguageManager.ChangeLanguage("sk-rSK");
                        break;
                    case "Japanese":
                        thisLanguageManager.ChangeLanguage("ja-rJP");
                        break;
                    case "Chinese":
                        thisLanguageManager.ChangeLanguage("zh-rCN");
                        break;
                    case "English":
                        thisLanguageManager.ChangeLanguage("en");
                        break;
                    case "Spanish":
                        thisLanguageManager.ChangeLanguage("es");
                        break;
                    case "German":
                        thisLanguageManager.ChangeLanguage("de");
                        break;
                    case "French":
                        thisLanguageManager.ChangeLanguage("fr");
                        break;
                    case "Portuguese":
                        thisLanguageManager.ChangeLanguage("pt-rBR");
                        // Only the Portuguese case saves its choice through LangApi. With any
                        // other device language nothing is stored, and this branch runs again on
                        // every Start.
                        LangApi.setLanguage("Portuguese");
                        break;
                    default:
                        thisLanguageManager.ChangeLanguage("en");
                        break;
                }
            }
            else
            {
                // Saved names are matched against the same spellings as the device-language
                // branch. An unrecognised saved name also falls back to "en".
                switch (ingameLanguage)
                {
                    case "Slovak":
                        thisLanguageManager.ChangeLanguage("sk-rSK");
                        break;
                    case "Japanese":
                        thisLanguageManager.ChangeLanguage("ja-rJP");
                        break;
                    case "Chinese":
                        thisLanguageManager.ChangeLanguage("zh-rCN");
                        break;
                    case "English":
                        thisLanguageManager.ChangeLanguage("en");
                        break;
                    case "Spanish":
                        thisLanguageManager.ChangeLanguage("es");
                        break;
                    case "German":
                        thisLanguageManager.ChangeLanguage("de");
                        break;
                    case "French":
                        thisLanguageManager.ChangeLanguage("fr");
                        break;
                    case "Portuguese":
                        thisLanguageManager.ChangeLanguage("pt-rBR");
                        break;
                    default:
                        thisLanguageManager.ChangeLanguage("en");
                        break;
                }
            }

            // This runs after ChangeLanguage, so the tap-to-start texture is fetched for the
            // language chosen above. With a pad connected, background keeps its inspector value.
            padC.Start();
            if (padC.PadCount() == 0)
            {
                background = thisLanguageManager.GetTexture("HeroPanda.taptostart") as Texture2D;
            }

            // This is the rest position that the button eases back to whenever move is false.
            originalPosition = transform.position;
        }

        /// <summary>
        /// Occurs when [GUI].
        /// </summary>
        private void OnGUI()
        {
            // OnGUI can run several times per frame, once per GUI event, so the pad state is
            // refreshed on each of those calls.
            padC.Update();
            if (padC.PadCount() > 0)
            {
                // Any face button, d-pad direction, stick press or shoulder button closes the
                // menu.
                if (padC.isPressed(ControllerButtons.BUTA) ||
                    padC.isPressed(ControllerButtons.BUTB) ||
                    padC.isPressed(ControllerButtons.BUTX) ||
                    padC.isPressed(ControllerButtons.BUTY) ||
                    padC.isPressed(ControllerButtons.DOWN) ||
                    padC.isPressed(ControllerButtons.LEFT) ||
                    padC.isPressed(ControllerButtons.RIGHT) ||
                    padC.isPressed(ControllerButtons.UP) ||
                    padC.isPressed(ControllerButtons.LAS_BUTTON) ||
                    padC.isPressed(ControllerButtons.RAS_BUTTON) ||
                    padC.isPressed(ControllerButtons.LEFTTOP) ||
                    padC.isPressed(ControllerButtons.RIGHTTOP))
                {
                    // The menu is found by name, so the object must stay named "MenuContext".
                    GameObject menuContext = GameObject.Find("MenuContext");
                    DestroyObject(menuContext);
                }
            }

            // All rects below are in the 1280x800 reference space given here. This call must stay
            // paired with EndGUI at the end of the method.
            GUISizer.BeginGUI(referenceWidth, referenceHeight, true);
            // This is an invisible button far larger than the 1280x800 reference area, so a tap
            // anywhere closes the menu.
            if (GUI.Button(new Rect(0f, 0f, 2000f, 2000f), string.Empty, guiStyle))
            {
                GameObject menuContext = GameObject.Find("MenuContext");
                DestroyObject(menuContext);
            }
            if (!borderedButton)
            {
                // A fully transparent backgroundColor hides the button frame. It stays in effect
                // for the rest of this OnGUI call.
                GUI.backgroundColor = new Color(0f, 0f, 0f, 0f);
            }

            // Integer centring with the defaults gives 1280/2 - 200/2 = 540 for left and 800/2 -
            // 50/2 = 375 for top.
            int left = referenceWidth / 2 - buttonWidth / 2;
            int top = referenceHeight / 2 - buttonHeight / 2;

            if (!horizontalCentered)
            {
                // leftPosition and topPosition are offsets from the centred spot, not absolute
                // coordinates. For example, leftPosition -100 gives 440.
                left += leftPosition;
            }

            if (!verticalCentered)
            {
                top += topPosition;
            }

            if (blinkEnabled)
            {
                // The two images swap every second on a two-second cycle. At Time.time 3.4 the
                // remainder is 1.4, so blinkBackground is shown.
                if (Time.time % 2f < 1f)
                {
                    if (GUI.Button(new Rect(left, top, buttonWidth, buttonHeight), background, guiStyle))
                    {
                        move = !move;
                    }
                }
                else
                {
                    if (GUI.Button(new Rect(left, top, buttonWidth, buttonHeight), blinkBackground, guiStyle))
                    {
                        move = !move;
                    }
                }
            }
            else
            {
                if (GUI.Button(new Rect(left, top, buttonWidth, buttonHeight), background, guiStyle))
                {
                    move = !move;
                }
            }

            if (move)
            {
                // The target is always one unit above the current position, so the button keeps
                // rising for as long as move is true. With speed 10 at 60 fps, each call covers
                // about 0.17 of that unit.
                transform.position = Vector3.Lerp(transform.position, transform.position + Vector3.up, Time.deltaTime * speed);
            }
            else
            {
                // Each call covers a fraction of the remaining distance, so the button approaches
                // originalPosition gradually rather than snapping to it.
                transform.position = Vector3.Lerp(transform.position, originalPosition, Time.deltaTime * speed);
            }
            GUISizer.EndGUI();
        }


    }
}
