using Jalvivio.Security;
using CodenamePanda.Api;
using CodenamePanda.EveryplayControl;
using SmartLocalization;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using strange.extensions.mediation.impl;
using UnityEngine;


namespace CodenamePanda.Menu
{
    public class LevelSelectorGUI : View
    {

        /// <summary>
        /// Its enabled flag follows childPopupShown: Update turns it off, together with its button,
        /// while a child popup is open.
        /// </summary>
        public UIControllerScript ui;

        public Texture2D sideBarBackground;
        public Texture2D ratingBackground;
        public Texture2D bush;
        public Texture2D pandaSad;
        public Texture2D pandaSmile;
        public Texture2D settingsButton;
        public Texture2D settingsButtonPressed;
        public Texture2D settingsButtonFocused;
		public Texture2D controllerHelpButton;
		public Texture2D controllerHelpButtonPressed;
		public Texture2D controllerHelpButtonFocused;
        public Texture2D quitButton;
        public Texture2D quitButtonPressed;
        public Texture2D quitButtonFocused;
        public Texture2D cancelButton;
        public Texture2D cancelButtonPressed;
        public Texture2D cancelButtonFocused;
        public Texture2D closeButton;
        public Texture2D closeButtonPressed;
        public Texture2D reallyQuitButton;
        public Texture2D reallyQuitButtonPressed;
        public Texture2D reallyQuitButtonFocused;
        /// <summary>
        /// Fetched again from the language manager at the start of every OnGUI, so the quit
        /// window's title follows the current language.
        /// </summary>
        private Texture2D exitTitle;
        public Texture2D exitBackground;
        public Texture2D gray;
        public Texture2D everyplayButton;
        public Texture2D everyplayButtonPressed;
        public Texture2D embossedLogo;
		public Texture2D tutorialImageNvidia;
		public Texture2D tutorialImageGeneral;
		public Texture2D inlayBackground;
        
        public Texture2D gamesSignedIn;
        public Texture2D gamesSignedInPressed;
        public Texture2D gamesSignedInFocused;
        public Texture2D gamesSignedOut;
        public Texture2D gamesSignedOutPressed;
        public Texture2D gamesSignedOutFocused;

        public Texture2D circleSignedIn;
        public Texture2D circleSignedInPressed;
        public Texture2D circleSignedInFocused;
        public Texture2D circleSignedOut;
        public Texture2D circleSignedOutPressed;
        public Texture2D circleSignedOutFocused;
        
        private Texture2D likeButton;
        private Texture2D likeButtonPressed;
        private Texture2D likeButtonFocused;
        
        private Texture2D pandaButton;

        private Texture2D coinImage;
        private Texture2D diamondImage;
        private Texture2D trophyImage;
				
		private Texture2D blast;
				
        /// <summary>
        /// Encodes which control the gamepad is on: 3 is the level markers (no GUI control focused,
        /// the current marker turns green), 2 settings, 1 controller help, 0 quit, -1 sign out, -2
        /// leaderboards, -3 achievements, and -4 or lower the games-service button. Left and right
        /// move within 0..3; up and down move into the negative range. OnGUI maps the value to a
        /// control name at the end of each frame.
        /// </summary>
        private int focusControlOption = 3;
		public Font defaultFont;
		public Font mbFont;
		public Font cnFont;
		private Font displayFont;

        public bool popupShown { get; set; }
        public bool childPopupShown { get; set; }
        private bool showDeveloperMenu;
		/// <summary>
		/// Polled once per Update; OnEnable starts it, and the quit and tutorial windows read its
		/// button states too.
		/// </summary>
		private PadController padC = new PadController();
        public bool quitWanted { get; set; }
        /// <summary>
        /// Pad choice inside the quit window: 0 is the button that quits, 1 the button that
        /// cancels. It starts at 1, so pressing A straight away keeps the game running.
        /// </summary>
        int quitOptionNum = 1;
        /// <summary>
        /// -1 means no score loaded; OnGUI fetches the chosen level's score once and caches it here
        /// until the level help is left or OpenOverview runs.
        /// </summary>
        private int displayScore = -1;

        private EveryplayView everyplayView = null;

        /// <summary>
        /// Kept sorted after InitializeValues so that an index built from world and level numbers
        /// points at the matching marker.
        /// </summary>
        private List<LevelSelectorView> levelSelectorMarkers;
        private int selectedMarkerIndex;
        /// <summary>
        /// Highest marker index pad navigation may reach, taken from the completed-level progress
        /// at start.
        /// </summary>
        private int maxMarkerIndex;
        /// <summary>
        /// Vector from the ground point at the viewport centre to the camera, measured just before
        /// a pad-driven pan so the view keeps the same framing relative to the new marker.
        /// </summary>
        private Vector3 groundCamOffset;
        private Vector3 camTarget;
		/// <summary>
		/// Reference resolution handed to GUISizer; all the rectangles below are in these scaled
		/// units rather than raw pixels.
		/// </summary>
		private float referenceWidth = 1280;
		private float referenceHeight = 800;
		
		[Inject]
		public ICommonConfig commonConfig { get; set; }

		[Inject]
		public GlobalUIStatusSignal changeUIStateSignal { get; set; }

        /// <summary>
        /// Taken from the main camera in InitializeValues; disabled whenever an overlay opens so
        /// dragging over it does not pan the map.
        /// </summary>
        public SmoothMousePan cameraMovingScript { get; set; }

		private AnoCrypt crypt = new AnoCrypt();

        /// <summary>
        /// Time of the last accepted pad step; repeated steps need more than 0.2 seconds between
        /// them, so a held stick moves one item about five times a second.
        /// </summary>
        private float scrollTime;

        private int inv_bombs;
        private int inv_speed;
        private int inv_flame;

        /// <summary>
        /// Parallel to enemyImages: entry i of each describes the same enemy, so both must be
        /// cleared and filled together.
        /// </summary>
        private List<String> enemies = new List<String>();
        private List<Texture2D> enemyImages = new List<Texture2D>();
        private float smileTime;
        private Font font;
        private PopUpGUI popUp;

        private Rect sidebarRect;
        private Rect popUpRect;
        private Rect quitRect;
		private Rect tutorialRect;
		private bool showControllerHelp { get; set; }
        
        // Rating
        int selGridIntQ1 = 4;
        string[] selCaptionsQ1 = new string[] {"Like it", "Neutral", "Hate it"};    

        int selGridIntQ2 = 4;
        string[] selCaptionsQ2 = new string[] {"Easy", "Normal", "Hard"};     

        int selGridIntQ3 = 4;
        string[] selCaptionsQ3 = new string[] {"Nice", "Boring", "Terrible"}; 

        int selGridIntQ4 = 3;
        string[] selCaptionsQ4 = new string[] {"Nothing", "$1 or more"};

        /// <summary>
        /// Power tier minus one, subtracted from each enemy's bomb count in doHelp. Update rewrites
        /// it from GameWorldLevel.power every frame.
        /// </summary>
        private int currentPowerModifier;
        /// <summary>
        /// True while the sidebar shows the achievements, leaderboards and sign-out submenu; it
        /// also changes how up and down move focusControlOption.
        /// </summary>
        private bool gamesServicesOpen;

        private LanguageManager thisLanguageManager;
        LanguageApi LangApi = new LanguageApi();
        /// <summary>
        /// Language name read from LangApi in Localize; "None" or "ENG" there means the system
        /// language is used instead.
        /// </summary>
        private string ingameLanguage = String.Empty;
        GoogleAnalyticsV3 googleAnalytics;

        void Awake() {
        }

        /// <summary>
        /// Each time the object is enabled, the rating prompt gets a chance to appear and the pad
        /// controller is started.
        /// </summary>
        void OnEnable(){
            UniRate.Instance.TryToPrompt();
            padC.Start ();
        }

        /// <summary>
        /// Sets up everything Update and OnGUI depend on; music and sound only pass through to the
        /// settings popup. Needs a GameObject tagged "GAv3" and a main camera with a SmoothMousePan
        /// component.
        /// </summary>
        public void InitializeValues(bool music, bool sound) {
            GameObject analyticsObject = GameObject.FindGameObjectWithTag("GAv3");
            googleAnalytics = analyticsObject.GetComponent<GoogleAnalyticsV3>();                            

            thisLanguageManager = LanguageManager.Instance;
			
            displayFont = defaultFont;
            // Starts with no level chosen, so OnGUI shows the logo panel rather than level help.
            GameWorldLevel.currentWorldLevel = String.Empty;
            pandaButton = pandaSad;
            
            coinImage = (Texture2D) Resources.Load("Menu/coin");
            diamondImage = (Texture2D) Resources.Load("Menu/diamond");
            trophyImage = (Texture2D)Resources.Load("Menu/trophy");
					
			blast = (Texture2D) Resources.Load("Menu/images/helper/bombBlast");
			
            likeButton = (Texture2D) Resources.Load("Menu/buttonFacebook0");
            likeButtonPressed = (Texture2D) Resources.Load("Menu/buttonFacebook1");
            likeButtonFocused = (Texture2D) Resources.Load("Menu/buttonFacebookFocused");
            // Runs before the rectangles below, which are all measured by dividing Screen size by
            // GUISizer.scale.
            GUISizer.BeginGUI(referenceWidth, referenceHeight, false);
            cameraMovingScript = Camera.main.GetComponent<SmoothMousePan>();

            // Get all the level markers in the scene.
            LevelSelectorView[] tempLevelSelectorMarkers = FindObjectsOfType(typeof(LevelSelectorView)) as LevelSelectorView[];

            // Transfer them to a generic List for easier access.
            levelSelectorMarkers = new List<LevelSelectorView>(tempLevelSelectorMarkers);

            // Put them in the correct order.
            levelSelectorMarkers.Sort();

            // Progress is stored as "world-level"; the marker index is world * 10 + level, so
            // "1-3" gives 13. This assumes ten markers per world in sorted order, and
            // levelCompleted must be non-null here or Split throws.
            string[] levelCompleted = commonConfig.levelCompleted.Split('-');
            selectedMarkerIndex = Convert.ToInt32(levelCompleted[0]) * 10 + Convert.ToInt32(levelCompleted[1]);

            // The player starts on the furthest completed marker and pad navigation can step up to
            // it, not past it.
            maxMarkerIndex = selectedMarkerIndex;

            // Sidebar: the left 30% of the scaled screen, full height.
            sidebarRect = new Rect(0,
                                   0,
                                   Screen.width / GUISizer.scale * 0.3f,
                                   Screen.height / GUISizer.scale);

            // Settings popup area: begins 2.5% past the sidebar and spans 65% by 95%. At scale 1
            // on a 1280-wide screen, x = 384 + 32 = 416 and width = 832.
            popUpRect = new Rect(Screen.width / GUISizer.scale * 0.3f + Screen.width / GUISizer.scale * 0.025f,
                                 Screen.height / GUISizer.scale * 0.025f,
                                 Screen.width / GUISizer.scale * 0.65f,
                                 Screen.height / GUISizer.scale * 0.95f);

            // Quit window sits inside the popup area, inset 20 units on each side and 100 units
            // from top and bottom.
            quitRect = new Rect(popUpRect.x + 20,
                                 popUpRect.y + 100,
                                 popUpRect.width - 40,
                                 popUpRect.height - 200);

            // Controller help fills everything right of the sidebar.
            tutorialRect = new Rect(Screen.width / GUISizer.scale * 0.3f,
                                 0,
                                 Screen.width / GUISizer.scale * 0.70f,
                                 Screen.height / GUISizer.scale);

            // Created after popUpRect is set because the popup keeps that rectangle for its own
            // drawing.
            popUp = new PopUpGUI(PopUpType.SETTINGS,
                                 this,
                                 popUpRect,
                                 music,
                                 sound);

            // Localize runs before the rating texts below so they are read in the chosen language.
            Localize();

            UniRate.Instance.messageTitle = thisLanguageManager.GetTextValue("HeroPanda.rateus");
            UniRate.Instance.rateButtonLabel = thisLanguageManager.GetTextValue("HeroPanda.rateus");
            UniRate.Instance.message = thisLanguageManager.GetTextValue("HeroPanda.rateusdescription");
            UniRate.Instance.remindButtonLabel = thisLanguageManager.GetTextValue("HeroPanda.remind");
            UniRate.Instance.cancelButtonLabel = thisLanguageManager.GetTextValue("HeroPanda.cancel");
        }

        /// <summary>
        /// Runs before OnGUI each frame: syncs the ui component, opens the quit window on Escape,
        /// refreshes the power tier and handles pad input and marker colouring.
        /// </summary>
        void Update() {
            if (childPopupShown)
            {
                ui.button.interactable = false;
                ui.enabled = false;
            }
            else
            {
                ui.enabled = true;
            }

            // Escape opens the quit window only when no overlay is already open; closing it is
            // left to the window's buttons or the pad.
            if (Input.GetKeyDown(KeyCode.Escape) && !popupShown && !childPopupShown && !quitWanted && !showControllerHelp) {
                quitWanted = true;
            }

            // Power tiers start at 1, so tier 1 gives modifier 0 and leaves bomb counts unchanged.
            currentPowerModifier = GameWorldLevel.power-1;
            padC.Update();
			
			// Pad navigation runs only with a pad connected, no settings, child or help overlay
			// open, and the tutorial's OK control unfocused. The selected marker is green while
			// focus is on the markers (3) and yellow in every other case, including when no pad is
			// present.
			if (padC.PadCount() > 0 && !popupShown && !childPopupShown && !showControllerHelp && GUI.GetNameOfFocusedControl() != "TUTORIALOK") {
				handleControllerInput();
			    if(focusControlOption == 3 ) {
                    levelSelectorMarkers[selectedMarkerIndex].transform.gameObject.renderer.material.color = Color.green;
                } else {
					levelSelectorMarkers[selectedMarkerIndex].transform.gameObject.renderer.material.color = Color.yellow;
				}

			} else {
                levelSelectorMarkers[selectedMarkerIndex].transform.gameObject.renderer.material.color = Color.yellow;
			}
        }

		/// <summary>
		/// A stick direction counts only when it passes 0.5 while the other axis stays under 0.5,
		/// so diagonal pushes are ignored; the d-pad works alongside the stick. Either the quit
		/// window or the main screen is driven, chosen by quitWanted.
		/// </summary>
		private void handleControllerInput() {
			float leftStickX = padC.getAnalog (ControllerAnalogs.LEFTX);
			float leftStickY = padC.getAnalog (ControllerAnalogs.LEFTY);
			
			// In the quit window, left selects quit (0), right selects cancel (1), and A carries
			// out the selection; cancelling restores colliders and camera panning.
			if (quitWanted) {
				if ((Mathf.Abs(leftStickY) < 0.5f && leftStickX<-0.5f) || padC.isPressed(ControllerButtons.LEFT)) {
					if(quitOptionNum == 1) {
						quitOptionNum = 0;
					}
				} else if((Mathf.Abs(leftStickY) < 0.5f && leftStickX>0.5f) || padC.isPressed(ControllerButtons.RIGHT)) {
					if(quitOptionNum == 0) {
						quitOptionNum = 1;
					}
				} else if(padC.isPressed(ControllerButtons.BUTA)) {
					if(quitOptionNum == 0) {
						Application.Quit();
					}
					if(quitOptionNum == 1) {
						toggleColliders(true);
						cameraMovingScript.enabled = true;
						quitWanted = false;
					}
				}						
			} else {
				if ((Mathf.Abs(leftStickY) < 0.5f && leftStickX < -0.5f) || padC.isPressed (ControllerButtons.LEFT)) {
					// Left stops at 0 and is throttled. From any negative value it does nothing,
					// because the test needs a value above 0.
					if (focusControlOption>0 && Time.time - scrollTime > 0.2f) {
						scrollTime = Time.time;
						focusControlOption--;
					}
				} else if ((Mathf.Abs(leftStickY) < 0.5f && leftStickX > 0.5f) || padC.isPressed (ControllerButtons.RIGHT)) {
					// Right from the games column (any negative value) jumps straight back to the
					// markers without waiting for the throttle, e.g. -2 becomes 3.
					if (focusControlOption < 0) {
						focusControlOption = 3;
					} else if (focusControlOption<3 && Time.time - scrollTime > 0.2f) {
						scrollTime = Time.time;
						focusControlOption++;
					}
				} else if (padC.isPressed (ControllerButtons.BUTA)) {
					// OK
					if(focusControlOption <= -4) {
						if(GamesServicesManager.Instance.Authenticated == true) {
							gamesServicesOpen = !gamesServicesOpen;
						} else {
							GamesServicesManager.Instance.Authenticate();
						}
					} 
					if(focusControlOption == -3) {
						GamesServicesManager.Instance.ShowAchievementsUI();
					}
					if(focusControlOption == -2) {
						GamesServicesManager.Instance.ShowLeaderboardUI();
					}
					// Sign-out stores gamesAutoSign = 0 in the settings table, closes the submenu
					// and moves focus onto the games button, because the submenu items it pointed
					// at are no longer drawn.
					if(focusControlOption == -1) {
						GamesServicesManager.Instance.SignOut();
						SqliteDatabase db = new SqliteDatabase("config.db");
						string sqlQuery = "UPDATE 'settings' SET gamesAutoSign = 0";
						db.ExecuteNonQuery(sqlQuery);
						gamesServicesOpen = false;
						focusControlOption = -4;
					}
					if (focusControlOption == 0) {
						quitWanted = true;
					}
					if (focusControlOption == 1) {
						showControllerHelp = true;
					}
					// Settings opens the popup, starts the popup's own pad controller and freezes
					// markers and camera.
					if (focusControlOption == 2) {
                        toggleColliders(false);
                        popupShown = true;
						popUp.padC.Start();
						cameraMovingScript.enabled = false;
					}
					// On the markers, A clicks the selected one; markers 1 and 3 also carry a
					// tutorial view, and when it opens, that marker's input is disabled so the
					// popup receives the presses.
					if (focusControlOption == 3) {
						levelSelectorMarkers[selectedMarkerIndex].performClick();
						if (selectedMarkerIndex == 1) {
							MenuTutorialView tutorialView = levelSelectorMarkers[selectedMarkerIndex].gameObject.GetComponent<MenuTutorialView>();
					        if (tutorialView.Open()) {
						        levelSelectorMarkers[selectedMarkerIndex].disableInputForPopup();
					        }
						}
						if (selectedMarkerIndex == 3) {
							MenuTutorialView tutorialView = levelSelectorMarkers[selectedMarkerIndex].gameObject.GetComponent<MenuTutorialView>();
					        if (tutorialView.Open()) {
						        levelSelectorMarkers[selectedMarkerIndex].disableInputForPopup();
					        }
						}
					}
				} else if ((Mathf.Abs(leftStickX) < 0.5f && leftStickY<-0.5f) || padC.isDown(ControllerButtons.UP)) {
					//UP
					if(Time.time - scrollTime > 0.2f ) {
						scrollTime = Time.time;
						if(focusControlOption == 3) {
							if(selectedMarkerIndex < maxMarkerIndex) {
								levelSelectorMarkers[selectedMarkerIndex].transform.gameObject.renderer.material.color = Color.yellow;
								selectedMarkerIndex++;
								// Keeps the view framing: ground point under the centre, offset to
								// the camera, then only the camera's z is set to marker z plus
								// offset z. With camera z -10 and ground centre z 5 the offset is
								// -15; a marker at z 20 puts the camera at z 5. x and y stay as
								// they were.
								Vector3 oldGroundPos = GetWorldPosAtViewportPoint(0.5f, 0.5f);
			                    groundCamOffset = Camera.main.transform.position - oldGroundPos;
			                    camTarget = Camera.main.transform.position;
			              	    Vector3 newGround = levelSelectorMarkers[selectedMarkerIndex].transform.position;
			                    camTarget.z = (newGround + groundCamOffset).z;
			                    Camera.main.transform.position = camTarget;
							}
						} else {
							// With the submenu open, up walks any bottom-row item down through -1,
							// -2, -3 to -4. With it closed, subtracting 6 lands on the games
							// button: 2 becomes -4 and 0 becomes -6, both drawn as "GoogleGames".
							if(gamesServicesOpen) {
								if(focusControlOption>=0) {
									focusControlOption = -1;
								} else if(focusControlOption == -1) {
									focusControlOption = -2;					
								} else if(focusControlOption == -2) {
									focusControlOption = -3;
								} else if(focusControlOption == -3) {
									focusControlOption = -4;
								}
							} else {
								if(focusControlOption>=0) {
									focusControlOption-=6;
								}
							}
						}
					}
				} else if ((Mathf.Abs(leftStickX) < 0.5f && leftStickY>0.5f) || padC.isDown(ControllerButtons.DOWN)) {
					//DOWN
					if(Time.time - scrollTime > 0.2f ) {
						scrollTime = Time.time;
						if(focusControlOption == 3) {
							if(selectedMarkerIndex > 0) {
								scrollTime = Time.time;
								levelSelectorMarkers[selectedMarkerIndex].transform.gameObject.renderer.material.color = Color.yellow;
								selectedMarkerIndex--;
								Vector3 oldGroundPos = GetWorldPosAtViewportPoint(0.5f, 0.5f);
			                    groundCamOffset = Camera.main.transform.position - oldGroundPos;
			                    camTarget = Camera.main.transform.position;
			              	    Vector3 newGround = levelSelectorMarkers[selectedMarkerIndex].transform.position;
			                    camTarget.z = (newGround + groundCamOffset).z;
			                    Camera.main.transform.position = camTarget;
							}
						} else {
							// Open submenu: -4 or lower goes to -3, then -2, -1, and from -1 out
							// to controller help (1). Closed submenu: adding 6 undoes the jump up,
							// so -4 returns to 2 and -6 to 0.
							if(gamesServicesOpen) {
								if(focusControlOption <= -4) {
									focusControlOption = -3;
								} else if(focusControlOption == -3) {
									focusControlOption = -2;					
								} else if(focusControlOption == -2) {
									focusControlOption = -1;
								} else if(focusControlOption == -1) {
									focusControlOption = 1;
								}
							} else {
								if(focusControlOption <= -4) {
									focusControlOption+=6;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Casts a ray through a viewport point and intersects it with the ground plane y = 0;
		/// (0.5, 0.5) gives the ground point at the screen centre, which the pan code measures the
		/// camera offset from.
		/// </summary>
		private Vector3 GetWorldPosAtViewportPoint(float vx, float vy) {
            Ray ray = Camera.main.ViewportPointToRay(new Vector3(vx, vy, 0));   //create a Ray starting at the camera and moving through the world coordinates of the viewport

            Plane p = new Plane(Vector3.up, Vector3.zero);
            float dist;
            p.Raycast(ray, out dist);   //use the Plane to determine where the ray hit

            Vector3 center_3d = ray.GetPoint(dist);     //get the exact location where the ray hit the p

            return center_3d;   //camera's x,z (y==0)
        }

        /// <summary>
        /// Immediate-mode pass, run by Unity for each GUI event: sets up the shared skin, draws the
        /// sidebar's top row, middle panel and bottom buttons, then any overlay, and last applies
        /// pad focus. Overlays come after the sidebar so they draw on top.
        /// </summary>
        void OnGUI() {
            exitTitle = (Texture2D) thisLanguageManager.GetTexture("HeroPanda.wanttoquit");
            GUISizer.BeginGUI(referenceWidth, referenceHeight, false);

            // GUI.skin is global and each button below overwrites its backgrounds, so they are
            // cleared at the start of every pass to stop the previous pass's textures leaking onto
            // the first controls.
            GUI.skin.button.normal.background = null;
            GUI.skin.button.active.background = null;
            GUI.skin.button.focused.background = null;
            GUI.skin.button.hover.background = null;
            GUI.skin.font = displayFont;
            GUI.skin.label.font = displayFont;
            GUI.skin.textArea.font = displayFont;
            GUI.skin.textField.font = displayFont;
            GUI.skin.window.font = displayFont;
            GUI.skin.button.font = displayFont;
            GUI.skin.label.fontSize = 35;
            GUI.skin.button.fontSize = 25;
            GUI.skin.toggle.fontSize = 26;
            RectOffset box = new RectOffset(0,0,0,0);
            GUI.skin.box.padding = box;
            GUI.skin.box.margin = box;
            GUI.skin.box.normal.background = sideBarBackground;
            GUI.DrawTexture(sidebarRect, sideBarBackground);
            // The bush starts above and left of the sidebar's corner and hangs over the top third
            // of the sidebar.
            GUI.DrawTexture(new Rect(-100,
                                     -20,
                                     600,
                                     sidebarRect.height/3),
                            bush);

            GUILayout.BeginArea(sidebarRect);
                // The top row takes one fifth of the sidebar height, with flexible space centring
                // the games button and the counters.
                GUILayout.BeginHorizontal(GUILayout.Height(sidebarRect.height / 5));
                    GUILayout.FlexibleSpace();

                    GUILayout.BeginVertical();

                        GUILayout.FlexibleSpace();

                        // The button texture set shows the sign-in state; pressing it has the same
                        // effect as A on focus -4.
                        if(GamesServicesManager.Instance.Authenticated == true) {
                            GUI.skin.button.normal.background = gamesSignedIn;
                            GUI.skin.button.active.background = gamesSignedInPressed;
                            GUI.skin.button.focused.background = gamesSignedInFocused;
                        } else {
                            GUI.skin.button.normal.background = gamesSignedOut;
                            GUI.skin.button.active.background = gamesSignedOutPressed;
                            GUI.skin.button.focused.background = gamesSignedOutFocused;
                        }

                        // Named so the focus switch at the end of OnGUI can reach it by pad.
                        GUI.SetNextControlName("GoogleGames");
                        if(GUILayout.Button(string.Empty, GUILayout.Width(sidebarRect.width / 3), GUILayout.Height(sidebarRect.width / 3))) {
                            if(GamesServicesManager.Instance.Authenticated == true) {
                                gamesServicesOpen = !gamesServicesOpen;
                            } else {
                                GamesServicesManager.Instance.Authenticate();
                            }
                        }

                        GUILayout.FlexibleSpace();

                    GUILayout.EndVertical();
                    
                    GUILayout.BeginVertical();

                        GUILayout.FlexibleSpace();

                        GUILayout.BeginHorizontal();
                            GUILayout.FlexibleSpace();
                            GUILayout.Label(new GUIContent(" " + commonConfig.playerGold, coinImage), GUILayout.Width(sidebarRect.width / 2), GUILayout.Height(50));
                            GUILayout.FlexibleSpace();
                        GUILayout.EndHorizontal();

                        GUILayout.BeginHorizontal();
                            GUILayout.FlexibleSpace();
                            GUILayout.Label(new GUIContent(" " + commonConfig.playerDiamonds, diamondImage), GUILayout.Width(sidebarRect.width / 2), GUILayout.Height(50));
                            GUILayout.FlexibleSpace();
                        GUILayout.EndHorizontal();

                        // An empty currentWorldLevel or "0-0" both mean no level is chosen: the
                        // score row is hidden and the cache reset so the next level reloads.
                        if (GameWorldLevel.currentWorldLevel != String.Empty && GameWorldLevel.currentWorldLevel != "0-0") {
                            if (displayScore < 0) {
                                displayScore = Score.getScoreForLevel(GameWorldLevel.currentWorldLevel);
                            }
                            GUILayout.BeginHorizontal();
                                GUILayout.FlexibleSpace();
                                GUILayout.Label(new GUIContent(" " + displayScore, trophyImage), GUILayout.Width(sidebarRect.width / 2), GUILayout.Height(50));
                                GUILayout.FlexibleSpace();
                            GUILayout.EndHorizontal();
                        } else {
                            displayScore = -1;
                        }
                        GUILayout.FlexibleSpace();

                    GUILayout.EndVertical();

                    GUILayout.FlexibleSpace();

                GUILayout.EndHorizontal();

                GUILayout.FlexibleSpace();

                GUILayout.BeginHorizontal();

                    GUILayout.FlexibleSpace();
                    GUILayout.BeginVertical();
                    

                    // Middle panel picks one view in priority order: developer menu, games
                    // submenu, level help, then the logo.
                    if (showDeveloperMenu) {
                        doDeveloperMenu();
                    } else if(gamesServicesOpen) {
                            GUIStyle boxy = new GUIStyle();
                            boxy.normal.background = inlayBackground;
                            // This area is placed at a fixed position inside the sidebar area, a
                            // quarter down and 60% tall, over the inlay background.
                            GUILayout.BeginArea(new Rect(0, sidebarRect.height * 0.25f, sidebarRect.width*0.9f, sidebarRect.height*0.6f), boxy);
                                GUILayout.BeginHorizontal();
                                    GUILayout.FlexibleSpace();
                                    GUILayout.BeginVertical();
                               

                                        GUILayout.FlexibleSpace();

                                        GUILayout.BeginHorizontal();
                                        GUILayout.FlexibleSpace();
                                            GUILayout.Label(GamesServicesManager.Instance.PlayerName, GUILayout.Width(sidebarRect.width * 0.7f), GUILayout.Height(sidebarRect.height * 0.1f));
                                        GUILayout.FlexibleSpace();
                                        GUILayout.EndHorizontal();

                                        // Plain text buttons: backgrounds are cleared and pad
                                        // focus is shown instead by green text on the matching
                                        // focusControlOption value.
                                        GUI.skin.button.normal.background = null;
                                        GUI.skin.button.active.background = null;
                                        GUI.skin.button.focused.background = null;

                                        GUILayout.BeginHorizontal();
                                            GUILayout.FlexibleSpace();
                                             GUI.skin.button.normal.textColor = focusControlOption == -3 ? Color.green : Color.white;
                                             GUI.SetNextControlName("Achievements");
                                             if(GUILayout.Button("Achievements", GUILayout.Width(sidebarRect.width * 0.8f), GUILayout.Height(sidebarRect.height * 0.1f))) {
                                                 GamesServicesManager.Instance.ShowAchievementsUI();
                                             }
                                        GUILayout.FlexibleSpace();
                                        GUILayout.EndHorizontal();
                                        GUILayout.BeginHorizontal();
                                            GUILayout.FlexibleSpace();
                                             GUI.skin.button.normal.textColor = focusControlOption == -2 ? Color.green : Color.white;
                                             GUI.SetNextControlName("Leaderboards");
                                             if(GUILayout.Button("Leaderboards", GUILayout.Width(sidebarRect.width * 0.8f), GUILayout.Height(sidebarRect.height * 0.1f))) {
                                                 GamesServicesManager.Instance.ShowLeaderboardUI();
                                             }
                                        GUILayout.FlexibleSpace();
                                        GUILayout.EndHorizontal();
                                        GUILayout.BeginHorizontal();
                                            GUILayout.FlexibleSpace();
                                             GUI.skin.button.normal.textColor = focusControlOption == -1 ? Color.green : Color.white;
                                             GUI.SetNextControlName("Signout");
                                             // Mouse sign-out writes gamesAutoSign = 0 and closes
                                             // the submenu like the pad path, but leaves
                                             // focusControlOption as it is.
                                             if(GUILayout.Button("Sign out", GUILayout.Width(sidebarRect.width * 0.8f), GUILayout.Height(sidebarRect.height * 0.1f))) {
                                                 GamesServicesManager.Instance.SignOut();
                                                 SqliteDatabase db = new SqliteDatabase("config.db");
                                                 string sqlQuery = "UPDATE 'settings' SET gamesAutoSign = 0";
                                                 db.ExecuteNonQuery(sqlQuery);
                                                 gamesServicesOpen = false;
                                             }
                                        GUILayout.FlexibleSpace();
                                        GUILayout.EndHorizontal(); 

                                        GUILayout.FlexibleSpace();

                                    GUILayout.EndVertical();
                                    GUILayout.FlexibleSpace();
                                GUILayout.EndHorizontal();
                            GUILayout.EndArea();
                        }
                        else if (GameWorldLevel.currentWorldLevel != String.Empty && GameWorldLevel.currentWorldLevel != "0-0") {
                            // The enemy list is built once per chosen level; an empty list is the
                            // sign that it still needs loading.
                            if (enemies.Count == 0) {
                                getEnemies();
                            }
                            
                            doHelp();
                        } else {

                            // With no stored progress, "0-0" stands in so the world and level
                            // extraction below has a value to read.
                            if (commonConfig.levelCompleted == null) {
                                commonConfig.levelCompleted = "0-0";
                            }

                            String currentWorld = WorldLevelExtractor.getWorldLevel(0, commonConfig.levelCompleted);
                            String currentLevel = WorldLevelExtractor.getWorldLevel(1, commonConfig.levelCompleted);
                                                            
                            GUIStyle boxyTextBlack = new GUIStyle();
                            GUIStyle boxyTextGreen = new GUIStyle();
                            GUIStyle boxyText = new GUIStyle();
                            
                            boxyTextBlack.fontSize = 26;
                            boxyTextBlack.normal.textColor = Color.white;
                            boxyTextBlack.wordWrap = true;
                            boxyTextBlack.fixedWidth = sidebarRect.width - 30;

                            boxyTextGreen.fontSize = 26;
                            boxyTextGreen.normal.textColor = Color.green;
                            boxyTextGreen.wordWrap = true;
                            boxyTextGreen.fixedWidth = sidebarRect.width - 30;

                            boxyText.fontSize = 20;
                            boxyText.normal.textColor = Color.white;
                            boxyText.wordWrap = true;
                            boxyText.fixedWidth = (sidebarRect.width-30)/3;
                            boxyText.fixedHeight = 80;
                            boxyText.clipping = TextClipping.Overflow;
                                                
                            // GUI.skin is global, so this replaces the toggle style for any toggle
                            // drawn afterwards.
                            GUI.skin.toggle = boxyText;
                            
                            GUILayout.Label(embossedLogo, GUILayout.Width(sidebarRect.width * 0.9f), GUILayout.Height(sidebarRect.height * 0.6f));
                            // Returning to the logo empties both parallel lists, so choosing a
                            // level next time loads its enemies afresh.
                            if (enemies.Count > 0) {
                                enemies.Clear();
                                enemyImages.Clear();
                            }
                        }
                    GUILayout.EndVertical();
                    GUILayout.FlexibleSpace();
                GUILayout.EndHorizontal();

                GUILayout.FlexibleSpace();

                GUILayout.BeginHorizontal();

                // Bottom row: quit, an optional recording button, controller help when a pad is
                // present, and settings, separated by flexible space.
                GUI.skin.button.normal.background = quitButton;
                GUI.skin.button.active.background = quitButtonPressed;
                GUI.skin.button.focused.background = quitButtonFocused;

                GUI.SetNextControlName("QuitButton");
                if (GUILayout.Button("", GUILayout.Width(100), GUILayout.Height(100))) {
                    quitWanted = true;
                }
                GUILayout.FlexibleSpace();

                // The recording button appears only on devices whose unique identifier matches one
                // of these values; pressing it shows the view found under the "EveryplayObj" tag
                // and freezes markers and camera.
                if (SystemInfo.deviceUniqueIdentifier == "b30f361970512b02c07c0b6159583a91"
                    || SystemInfo.deviceUniqueIdentifier == "d0f8c88883cdf014c5cb252cbaf61da2"
                    || SystemInfo.deviceUniqueIdentifier == "1b021fc52e8d898e40f44deb913491978da37430"
                    || SystemInfo.deviceUniqueIdentifier == "a7d031b6b2d0802d530a44c4c6b40406")
                {
                    GUI.skin.button.normal.background = everyplayButton;
                    GUI.skin.button.active.background = everyplayButtonPressed;
                    GUI.skin.button.focused.background = everyplayButtonPressed;

                    GUI.SetNextControlName("EveryplayButton");
                    if (GUILayout.Button("", GUILayout.Width(100), GUILayout.Height(100)))
                    {
                        GameObject EveryplayObj = GameObject.FindGameObjectWithTag("EveryplayObj");
                        everyplayView =
                            EveryplayObj.GetComponentInChildren(typeof (EveryplayView)) as EveryplayView;
                        everyplayView.displayed = true;
                        toggleColliders(false);
                        cameraMovingScript.enabled = false;
                    }
                    GUILayout.FlexibleSpace();
                }
				
				// Controller help is offered only while at least one pad is connected.
				if (padC.PadCount() > 0) {
					GUI.skin.button.normal.background = controllerHelpButton;
	                GUI.skin.button.active.background = controllerHelpButtonPressed;
	                GUI.skin.button.focused.background = controllerHelpButtonFocused;

	                GUI.SetNextControlName("ControllerHelpButton");
	                if (GUILayout.Button("", GUILayout.Width(100), GUILayout.Height(100)))
	                {
						showControllerHelp = true;
	                }
				}
                GUILayout.FlexibleSpace();

                GUI.skin.button.normal.background = settingsButton;
                GUI.skin.button.active.background = settingsButtonPressed;
                GUI.skin.button.focused.background = settingsButtonFocused;

                GUI.SetNextControlName("SettingsButton");
                // Opening settings freezes markers and camera; the popup is then drawn each pass
                // while popupShown stays set.
                if (GUILayout.Button("", GUILayout.Width(100), GUILayout.Height(100)))
                {
                    toggleColliders(false);
                    popupShown = true;
                    cameraMovingScript.enabled = false;
                }
                GUILayout.FlexibleSpace();

                GUILayout.EndHorizontal();
                GUI.skin.button.normal.background = null;
                GUI.skin.button.active.background = null;

            GUILayout.EndArea();

            // The gray texture dims the whole screen, measured from the current resolution in
            // scaled units, before the popup draws itself.
            if (popupShown) {
                GUI.DrawTexture(new Rect(0,
                                         0,
                                         Screen.currentResolution.width / GUISizer.scale,
                                         Screen.currentResolution.height / GUISizer.scale),
                                         gray);

                popUp.OnGUI();
            }

            // While quitWanted holds, colliders and panning are switched off again every pass.
            // Setting GUI.skin to null restores the default skin before the window background is
            // set.
            if (quitWanted) {
                toggleColliders(false);
                cameraMovingScript.enabled = false;
                GUI.skin = null;
                GUI.skin.window.normal.background = exitBackground;
                GUI.skin.window.onNormal.background = exitBackground;
                GUI.DrawTexture(new Rect(0, 0, Screen.currentResolution.width / GUISizer.scale, Screen.currentResolution.height / GUISizer.scale), gray);
                // ModalWindow returns the window's rectangle, stored back so its position carries
                // from one pass to the next.
                quitRect = GUI.ModalWindow(2, quitRect, doQuitConfirmationWindow, string.Empty);
            }
			
			// Controller help draws the same way as the quit window, with the rating background
			// and the tutorial rectangle.
			if (showControllerHelp) {
                toggleColliders(false);
                cameraMovingScript.enabled = false;
                GUI.skin = null;
                GUI.skin.window.normal.background = ratingBackground;
                GUI.skin.window.onNormal.background = ratingBackground;
                GUI.DrawTexture(new Rect(0, 0, Screen.currentResolution.width / GUISizer.scale, Screen.currentResolution.height / GUISizer.scale), gray);
                tutorialRect = GUI.ModalWindow(2, tutorialRect, doControllerTutorial, string.Empty);
            }

            // Pad focus is applied only when no overlay is open. Case 3 clears focus so no sidebar
            // button looks selected while the markers are active; default covers -4 and lower,
            // including -6.
            if(!popupShown && !childPopupShown && !quitWanted && !showControllerHelp) {
                switch (focusControlOption) {
                    case -3:
                        GUI.FocusControl("Achievements");
                        break;
                    case -2:
                        GUI.FocusControl("Leaderboards");
                        break;
                    case -1:
                        GUI.FocusControl("Signout");
                        break;
                    case 0:
                        GUI.FocusControl("QuitButton");
                        break;
                    case 1:
                        GUI.FocusControl("ControllerHelpButton");
                        break;
                    case 2:
                        GUI.FocusControl("SettingsButton");
                        break;
                    case 3:
                        GUI.FocusControl(string.Empty);
                        break;
                    default:
                        GUI.FocusControl("GoogleGames");
                        break;
                }
            }                       		
            
            GUISizer.EndGUI();
        }

        /// <summary>
        /// Only unlocked markers are touched: their colliders follow value, and their popupShown is
        /// cleared in either case.
        /// </summary>
        public void toggleColliders(bool value) {
            foreach (LevelSelectorView marker in levelSelectorMarkers) {
                if (marker.isUnlocked)
                {
                    marker.collider.enabled = value;
                    marker.popupShown = false;
                }
            }
        }

        /// <summary>
        /// Body of the quit modal. An off-screen empty label named "DUMMY_FOCUS" gives focus a
        /// place to rest when no pad is connected, so neither button appears selected for mouse or
        /// touch users.
        /// </summary>
        private void doQuitConfirmationWindow(int windowID) {

            GUI.SetNextControlName("DUMMY_FOCUS");
            GUI.skin.font = displayFont;
            GUI.skin.label.font = displayFont;
            GUI.skin.textArea.font = displayFont;
            GUI.skin.textField.font = displayFont;
            GUI.skin.window.font = displayFont;
            GUI.skin.button.font = displayFont;

            GUI.Label(new Rect(-100,-100, 1, 1), String.Empty);
            GUI.DrawTexture(new Rect(quitRect.width * 0.3f,
                0,
                quitRect.width * 0.7f,
                quitRect.width * 0.35f),
                exitTitle);
                        
            GUI.skin.button.normal.background = reallyQuitButton;
            GUI.skin.button.active.background = reallyQuitButtonPressed;
            GUI.skin.button.focused.background = reallyQuitButtonFocused;

            GUI.skin.button.fontStyle = FontStyle.Bold;
            GUI.skin.button.fontSize = 36;
            GUI.skin.button.normal.textColor = Color.white;

            // The control named "NO" carries the localized yes text and quits; the pad reaches it
            // with quitOptionNum 0.
            GUI.SetNextControlName("NO");
            if (GUI.Button(new Rect(quitRect.width * 0.1f, quitRect.height * 0.62f, quitRect.width * 0.35f, quitRect.width * 0.15f), thisLanguageManager.GetTextValue("HeroPanda.yes"))) {
                Application.Quit();
            }

            GUI.skin.button.normal.background = cancelButton;
            GUI.skin.button.active.background = cancelButtonPressed;
            GUI.skin.button.focused.background = cancelButtonFocused;

            GUI.skin.button.fontStyle = FontStyle.Bold;
            GUI.skin.button.fontSize = 36;
            GUI.skin.button.normal.textColor = Color.white;

            // The control named "OK" carries the localized no text and closes the window,
            // restoring colliders and camera panning.
            GUI.SetNextControlName("OK");
            if (GUI.Button(new Rect(quitRect.width * 0.5f, quitRect.height * 0.6f, quitRect.width * 0.4f, quitRect.width * 0.2f), thisLanguageManager.GetTextValue("HeroPanda.no"))) {
                toggleColliders(true);
                cameraMovingScript.enabled = true;
                quitWanted = false;
            }
			
            // Focus follows quitOptionNum while a pad is connected; otherwise it rests on the
            // dummy label.
            if (padC.PadCount() > 0 && quitOptionNum == 0) {
                GUI.FocusControl("NO");
            } else if (padC.PadCount() > 0 && quitOptionNum == 1) {
                GUI.FocusControl("OK");
            } else {
                GUI.FocusControl("DUMMY_FOCUS");
            }
        }
		
		/// <summary>
		/// Body of the controller-help modal: shows one of two images depending on the connected
		/// pad's name, and closes on the OK button or on pad A or B.
		/// </summary>
		private void doControllerTutorial(int windowID) {
            GUI.SetNextControlName("DUMMY_FOCUS");
            GUI.Label(new Rect(-100,-100, 1, 1), String.Empty);
            if (padC.isNameConnected("NVIDIA")) {
				GUI.DrawTexture(new Rect(0,
					tutorialRect.height*0.05f,
					tutorialRect.width,
					tutorialRect.width*0.7f),
				tutorialImageNvidia);
			} else {
				GUI.DrawTexture(new Rect(0,
					tutorialRect.height*0.05f,
					tutorialRect.width,
					tutorialRect.width*0.7f),
				tutorialImageGeneral);
			}
			
            GUI.skin.font = displayFont;
            GUI.skin.label.font = displayFont;
            GUI.skin.textArea.font = displayFont;
            GUI.skin.textField.font = displayFont;
            GUI.skin.window.font = displayFont;
            GUI.skin.button.font = displayFont;                
            GUI.skin.button.normal.background = cancelButton;
            GUI.skin.button.active.background = cancelButtonPressed;
            GUI.skin.button.focused.background = cancelButtonFocused;

            GUI.skin.button.fontStyle = FontStyle.Bold;
            GUI.skin.button.fontSize = 36;
            GUI.skin.button.normal.textColor = Color.white;
			
            GUI.SetNextControlName("OK");
            if (GUI.Button(new Rect(tutorialRect.width * 0.4f, tutorialRect.height * 0.8f, tutorialRect.width * 0.2f, tutorialRect.width * 0.09f), "OK")) {
                toggleColliders(true);
                cameraMovingScript.enabled = true;
                showControllerHelp = false;
            }
			
			// Pad A or B closes the help in the same way the OK button does.
			if (padC.PadCount() > 0) {

				if (padC.isPressed(ControllerButtons.BUTA) || padC.isPressed(ControllerButtons.BUTB)) {
	                toggleColliders(true);
	                cameraMovingScript.enabled = true;
	                showControllerHelp = false;
				}
			}
			
			if (padC.PadCount() > 0) {
				GUI.FocusControl("OK");
			} else {
				GUI.FocusControl("DUMMY_FOCUS");
			}
		}

        /// <summary>
        /// Three rows of two buttons adjusting gold and diamonds, then a row setting stored
        /// progress.
        /// </summary>
        private void doDeveloperMenu() {
            GUILayout.BeginHorizontal();

                        GUI.skin.font = displayFont;
                        GUI.skin.label.font = displayFont;
                        GUI.skin.textArea.font = displayFont;
                        GUI.skin.textField.font = displayFont;
                        GUI.skin.window.font = displayFont;
                        GUI.skin.button.font = displayFont;
                        GUI.skin.button.normal.background = null;

            if (GUILayout.Button(new GUIContent("+100 gold"), GUILayout.Width(150), GUILayout.Height(80))) {
                SetGold(100);
            }
            if (GUILayout.Button(new GUIContent("+1 diamond"), GUILayout.Width(180), GUILayout.Height(80))) {
                SetDiamonds(1);
            }

            GUILayout.EndHorizontal();
            GUILayout.BeginHorizontal();


            if (GUILayout.Button(new GUIContent("+500 gold"), GUILayout.Width(150), GUILayout.Height(80))) {
                SetGold(500);
            }
            if (GUILayout.Button(new GUIContent("+5 diamonds"), GUILayout.Width(180), GUILayout.Height(80))) {
                SetDiamonds(5);
            }

            GUILayout.EndHorizontal();
            GUILayout.BeginHorizontal();


            // SetGold and SetDiamonds treat an amount of 0 as reset to zero rather than add
            // nothing.
            if (GUILayout.Button(new GUIContent("gold to 0"), GUILayout.Width(150), GUILayout.Height(80))) {
                SetGold(0);
            }
            if (GUILayout.Button(new GUIContent("diamonds to 0"), GUILayout.Width(180), GUILayout.Height(80))) {
                SetDiamonds(0);
            }

            GUILayout.EndHorizontal();
            GUILayout.BeginHorizontal();


            // Progress strings are zero-based: "w1 lvl5" stores "0-4" and "w3 lvl10" stores "2-9".
            // Only the database row changes here, not commonConfig.levelCompleted or the marker
            // range.
            if (GUILayout.Button(new GUIContent("w1 lvl5"), GUILayout.Width(150), GUILayout.Height(80))) {
                setLevel("0-4");
            }
            if (GUILayout.Button(new GUIContent("w3 lvl10"), GUILayout.Width(180), GUILayout.Height(80))) {
                setLevel("2-9");
            }

            GUILayout.EndHorizontal();


        }

        /// <summary>
        /// Lists each enemy image with one blast icon per bomb needed, in two rows of at most five.
        /// The count is the first run of digits in the enemy name, with four names overridden, less
        /// currentPowerModifier, never below 1. Each enemy name must contain digits or int.Parse
        /// fails.
        /// </summary>
        private void doHelp() {

            int count = 1;
            int bombs = 0;

            //Make sure all enemies get bombed. Tigers should get 6 bombs
            for( int i=0; i<enemies.Count; i++ ) {
                bombs = int.Parse(Regex.Match(enemies[i], @"\d+").Value);
                // Example: "tiger5" reads 5 but is set to 6; at power tier 2 the modifier is 1, so
                // count is 5, filling the first row and leaving the second empty.
                if (enemies[i] == "tiger5") {
                    bombs = 6;
                }
                if (enemies[i] == "rat5") {
                    bombs = 5;
                }
                if (enemies[i] == "boar5") {
                    bombs = 6;
                }
                if (enemies[i] == "yak5") {
                    bombs = 10;
                }
                // The floor of 1 keeps at least one icon per enemy even when the power modifier is
                // larger than the bomb count.
                count = bombs - currentPowerModifier;
                if (count < 1) {
                    count = 1;
                }

                GUI.skin.font = displayFont;
                GUI.skin.label.font = displayFont;
                GUI.skin.textArea.font = displayFont;
                GUI.skin.textField.font = displayFont;
                GUI.skin.window.font = displayFont;
                GUI.skin.button.font = displayFont;

                GUILayout.BeginHorizontal();

                GUILayout.Label(new GUIContent(string.Empty, enemyImages[i]), GUILayout.Width(110), GUILayout.Height(110));

                GUILayout.BeginVertical(GUILayout.Height(110));
                GUILayout.FlexibleSpace();
                GUILayout.BeginHorizontal(GUILayout.Height(55));

                // The first row shows min(count, 5) icons and the second min(count - 5, 5); for
                // counts under 6 the second bound is zero or negative, so that loop draws nothing.
                // At most ten icons are shown.
                for (int j = 0; j < Math.Min(count, 5); ++j) {
                    GUILayout.Label(blast, GUILayout.Width(45), GUILayout.Height(60));
                }

                GUILayout.EndHorizontal();
                GUILayout.BeginHorizontal(GUILayout.Height(55));
                for (int j = 0; j < Math.Min(count-5, 5); ++j) {
                    GUILayout.Label(blast,GUILayout.Width(45), GUILayout.Height(60));
                }
                GUILayout.EndHorizontal();
                GUILayout.FlexibleSpace();
                GUILayout.EndVertical();

                GUILayout.EndHorizontal();             
            }
        }

        /// <summary>
        /// Reads the current level's data file and collects the distinct enemy names in it, sorted,
        /// with a matching image for each. enemyImages is appended to, so callers empty both lists
        /// first.
        /// </summary>
        private void getEnemies(){
    
            HashSet<string> tempEnemies = new HashSet<string>();

            // currentWorldLevel is "world-level"; both parts index commonConfig.worlds and its
            // levels directly.
            int world = int.Parse(WorldLevelExtractor.getWorldLevel(0, GameWorldLevel.currentWorldLevel));
            int level = int.Parse(WorldLevelExtractor.getWorldLevel(1, GameWorldLevel.currentWorldLevel));

            string levelJson = "worlds/" + commonConfig.worlds[world].folder + "/" + commonConfig.worlds[world].levels[level].file;
			TextAsset textAsset = Resources.Load(levelJson) as TextAsset;
			
			AnoCrypt crypt = new AnoCrypt();
			string encrypted = textAsset.text;
			// The resource text is decrypted before it can be parsed as JSON.
			string decrypted = crypt.Decrypt(encrypted);

            var levelNode = JSONNode.Parse(decrypted);
            String tempString = String.Empty;

            // Walks every item of every field; only items in the CHARACTER category whose type
            // contains "badGuy" count as enemies.
            foreach (JSONNode field in levelNode["fields"].AsArray)
            {
                foreach (JSONNode item in field["items"].AsArray)
                {
                    if (JSONLevelHelper.GetCategory(item["category"]) == LevelObjectCategory.CHARACTER)
                    {
                        tempString = item["type"];

                        if (tempString.Contains("badGuy"))
                        {
                            // The enemy name is the part after the first underscore, e.g.
                            // "badGuy_tiger5" gives "tiger5". The type must contain an underscore
                            // or parts[1] is out of range.
                            String[] parts = tempString.Split('_');
                            tempEnemies.Add(parts[1]);
                        }
                    }
                }
            }

            // The HashSet keeps each enemy once however often it appears; sorting gives a fixed
            // alphabetical order that the image loading then follows.
            enemies = new List<string>(tempEnemies);
            enemies.Sort();

            foreach (string enemy in enemies) {
                enemyImages.Add((Texture2D) Resources.Load("Menu/images/helper/npc/" + enemy));
            }
        }

        /// <summary>Shows the help of the chosen level: its score and enemies are loaded afresh.</summary>
        public void OpenOverview(World world, Level level) {
            // world and level are not read here; OnGUI takes the level from
            // GameWorldLevel.currentWorldLevel and reloads score and enemies because these are
            // reset.
            displayScore = -1;
            enemies.Clear();
            enemyImages.Clear();
        }

        /// <summary>Opens or closes the games-service submenu.</summary>
        public void ToggleSocial() {
            gamesServicesOpen = !gamesServicesOpen;
        }

        public void CloseSocial() {
            gamesServicesOpen = false;
        }

        /// <summary>Leaves the level help for the logo.</summary>
        public void CloseOverview() {
            // With currentWorldLevel empty, the next OnGUI pass draws the logo, resets the score
            // cache and empties the enemy lists.
            GameWorldLevel.currentWorldLevel = String.Empty;
        }

        /// <summary>The enemy hit counts follow the power tier chosen in the preparation popup.</summary>
        public void UpdateList(int currentPower) {
            // Update overwrites this every frame from GameWorldLevel.power, so the value set here
            // holds only until the next Update.
            currentPowerModifier = currentPower - 1;
        }

        /// <summary>
        /// An amount of 0 resets gold to zero; any other amount is added, e.g. 250 plus 100 stores
        /// 350. The new total and the device identifier are encrypted, and single quotes are
        /// doubled so that a quote in the ciphertext does not end the SQL string literal.
        /// </summary>
        public void SetGold(Int32 amount) {
			
			string guid = crypt.Encrypt(SystemInfo.deviceUniqueIdentifier).Replace("'", "''");
            commonConfig.playerGold = amount == 0 ? 0 : commonConfig.playerGold + amount;

            SqliteDatabase configDb = new SqliteDatabase("config.db");
			string sqlQuery = "UPDATE 'player' SET gold='" + crypt.Encrypt(commonConfig.playerGold.ToString()).Replace("'", "''") + "' WHERE guid = '" + guid + "'";
            DataTable result = configDb.ExecuteQuery(sqlQuery);
        }

        /// <summary>
        /// Same as SetGold, applied to diamonds and the diamond column.
        /// </summary>
        public void SetDiamonds(Int32 amount) {
			
			string guid = crypt.Encrypt(SystemInfo.deviceUniqueIdentifier).Replace("'", "''");
            commonConfig.playerDiamonds = amount == 0 ? 0 : commonConfig.playerDiamonds + amount;

            SqliteDatabase configDb = new SqliteDatabase("config.db");
			string sqlQuery = "UPDATE 'player' SET diamond='" + crypt.Encrypt(commonConfig.playerDiamonds.ToString()).Replace("'", "''") + "' WHERE guid = '" + guid + "'";
            DataTable result = configDb.ExecuteQuery(sqlQuery);
        }

        /// <summary>
        /// Writes the encrypted "world-level" string into level_completed of the row whose guid
        /// matches the encrypted device identifier.
        /// </summary>
        private void setLevel(String level) {
            
			string guid = crypt.Encrypt(SystemInfo.deviceUniqueIdentifier).Replace("'", "''");

            SqliteDatabase configDb = new SqliteDatabase("config.db");
            string sqlQuery = "UPDATE 'player' SET level_completed='" + crypt.Encrypt(level).Replace("'", "''") + "' WHERE guid = '" + guid + "'";
            configDb.ExecuteNonQuery(sqlQuery);
        }
		
		/// <summary>
		/// Fonts set here take effect from the next OnGUI pass, which copies displayFont into every
		/// skin style it draws with.
		/// </summary>
		private void setMBFont(Font font) {
			displayFont = font;
		}
		
		/// <summary>
		/// A stored language of "None" or "ENG" means none is chosen yet: the system language picks
		/// the locale and its name is stored, so later starts take the second branch. Example:
		/// system French gives "fr", stores "French" and keeps the default font. Japanese uses
		/// mbFont, Chinese uses cnFont and every other language the default font; unknown languages
		/// fall back to English.
		/// </summary>
		private void Localize() {			
			thisLanguageManager = LanguageManager.Instance;
			ingameLanguage = LangApi.getLanguage();
			
			if( ingameLanguage.Equals("None") || ingameLanguage.Equals("ENG")) {
                switch (Application.systemLanguage.ToString()) {
                case "Slovak":
                    thisLanguageManager.ChangeLanguage("sk-rSK");
                    LangApi.setLanguage("Slovak");
                    setMBFont(defaultFont);
                    break;
                case "Japanese":
                    thisLanguageManager.ChangeLanguage("ja-rJP");
                    LangApi.setLanguage("Japanese");
                    setMBFont(mbFont);
                    break;
                case "Chinese":
                    thisLanguageManager.ChangeLanguage("zh-rCN");
                    LangApi.setLanguage("Chinese");
                    setMBFont(cnFont);
                    break;
                case "English":
                    thisLanguageManager.ChangeLanguage("en");
                    LangApi.setLanguage("English");
                    setMBFont(defaultFont);
                    break;
                case "Spanish":
                    thisLanguageManager.ChangeLanguage("es");
                    LangApi.setLanguage("Spanish");
                    setMBFont(defaultFont);
                    break;
                case "German":
                    thisLanguageManager.ChangeLanguage("de");
                    LangApi.setLanguage("German");
                    setMBFont(defaultFont);
                    break;
                case "French":
                    thisLanguageManager.ChangeLanguage("fr");
                    LangApi.setLanguage("French");
                    setMBFont(defaultFont);
                    break;
                case "Portuguese":
                    thisLanguageManager.ChangeLanguage("pt-rBR");
                    LangApi.setLanguage("Portuguese");
                    setMBFont(defaultFont);
                    break;
                default:
                    thisLanguageManager.ChangeLanguage("en");
                    LangApi.setLanguage("English");
                    setMBFont(defaultFont);
                    break;
                }
            } else {
                 // A stored language is applied without being written back; names outside the list
                 // fall back to English with the default font.
                 switch (ingameLanguage) {
                 case "Slovak":
                    thisLanguageManager.ChangeLanguage("sk-rSK");
                    setMBFont(defaultFont);
                    break;
                 case "Japanese":
                    thisLanguageManager.ChangeLanguage("ja-rJP");
                    setMBFont(mbFont);
                    break;
                 case "Chinese":
                    thisLanguageManager.ChangeLanguage("zh-rCN");
                    setMBFont(cnFont);
                    break;
                 case "English":
                    thisLanguageManager.ChangeLanguage("en");
                    setMBFont(defaultFont);
                    break;
                 case "Spanish":
                    thisLanguageManager.ChangeLanguage("es");
                    setMBFont(defaultFont);
                    break;
                 case "German":
                    thisLanguageManager.ChangeLanguage("de");
                    setMBFont(defaultFont);
                    break;
                 case "French":
                    thisLanguageManager.ChangeLanguage("fr");
                    setMBFont(defaultFont);
                    break;
                 case "Portuguese":
                    thisLanguageManager.ChangeLanguage("pt-rBR");
                    setMBFont(defaultFont);
                    break;
				 default:
					thisLanguageManager.ChangeLanguage("en");
                    setMBFont(defaultFont);
					break;
                 }
            }
		}
    }
}
