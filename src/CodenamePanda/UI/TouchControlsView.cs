/*
 * Places the on-screen touch buttons relative to the screen's bottom-right and top-right corners,
 * pairs each powerup selector with the action button it stands for, and each frame turns the
 * Escape key and gamepad buttons into simulated button taps. Init checks the serialized
 * references, lays everything out, starts dimmed and disabled selectors and starts padC. Update
 * then polls the pad in play-related states and unlocks a selector once playerModel reports the
 * matching powerup. activePowerupButton is shared between Update, which changes it on unlock, and
 * handleControllerInput, which presses it.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace CodenamePanda.UI
{
	public class TouchControlsView : View
	{
	
		
		/*
		 * Buttons
		 */
		public TouchButtonView pauseButton; // button for opening the global pause menu
		public TouchButtonView changeCameraButton; // button for manual cam adjustement

		public TouchButtonView plantBombButton; // bomb drop button

		public TouchButtonView detonateBombsButton; // button for detonating bombs, only shown when player has upgrade
		public TouchButtonView shieldButton; // button for activating the shield, only shown when player has upgrade
		public TouchButtonView tntButton; // button for dropping a TNT stack, only shown when player has upgrade

		public TouchButtonView detonatorSelector; // button for selecting the special weapon in the middle arrow
		public TouchButtonView shieldSelector; // button for selecting the special weapon in the middle arrow
		public TouchButtonView tntSelector; // button for selecting the special weapon in the middle arrow
		
		public TouchButtonView arrowButton; // invisible button in the middle that opens a menu at top for more powerups
		public TouchButtonView emptyButton; // fake button, shown when the player has no special powerup
		
		public SpecialsSelectorView specialsPanel; // panel displayed when tapping on the middle arrow button

		public TouchButtonView fbButton; // button which takes a screenshot & uploads it to facebook
		public TouchButtonView everyplayButton; // button which starts Everyplay recording and posting to everyplay
		
		/// <summary>
		/// Button pressed by the controller's X button; Init sets it to emptyButton and Update
		/// switches it to the detonator or shield button when one unlocks.
		/// </summary>
		public TouchButtonView activePowerupButton;
		/// <summary>
		/// Started at the end of Init and polled in Update only while currentState is GAME, RESUME
		/// or PAUSE_SHOP.
		/// </summary>
		public PadController padC = new PadController();

		[Inject]
		public IPlayerModel playerModel
		{
			get;
			set; 
		}

		/// <summary>
		/// Set from outside this class; decides what Escape presses and whether the gamepad is
		/// polled at all.
		/// </summary>
		public UIState currentState = UIState.GAME;

		/// <summary>
		/// Tint for selectors whose powerup the player does not have yet; brighter is plain white
		/// and restores an unlocked selector.
		/// </summary>
		private Color darker = new Color(0.3f, 0.3f, 0.3f);
		private Color brighter = new Color(1.0f, 1.0f, 1.0f);

		/// <summary>
		/// The null checks run before any positioning, so the first missing reference throws
		/// ArgumentNullException and nothing is moved.
		/// </summary>
		public void Init (IScreenUtil screenUtil)
		{
			if(pauseButton == null) throw new System.ArgumentNullException("pauseButton cannot be null");
			if(changeCameraButton == null) throw new System.ArgumentNullException("changeCameraButton cannot be null");
			if(plantBombButton == null) throw new System.ArgumentNullException("plantBombButton cannot be null");
			if(detonateBombsButton == null) throw new System.ArgumentNullException("detonateBombsButton cannot be null");
			if(shieldButton == null) throw new System.ArgumentNullException("shieldButton cannot be null");
			if(tntButton == null) throw new System.ArgumentNullException("tntButton cannot be null");
			if(detonatorSelector == null) throw new System.ArgumentNullException("detonatorSelector cannot be null");
			if(shieldSelector == null) throw new System.ArgumentNullException("shieldSelector cannot be null");
			if(tntSelector == null) throw new System.ArgumentNullException("tntSelector cannot be null");
			if(arrowButton == null) throw new System.ArgumentNullException("arrowButton cannot be null");
			if(emptyButton == null) throw new System.ArgumentNullException("emptyButton cannot be null");
			if(fbButton == null) throw new System.ArgumentNullException("fbButton cannot be null");
			if(everyplayButton == null) throw new System.ArgumentNullException("everyplayButton cannot be null");

			// positioning all the touch components in the scene
			Vector3 positionRB = screenUtil.GetAnchorPosition(ScreenAnchor.RIGHT,ScreenAnchor.BOTTOM);
			// Offsets are world units from the corner anchor. tntButton shares plantBombButton's x
			// and y and differs only in z, so both sit on the same spot; detonateBombsButton and
			// shieldButton share one exact position too.
			plantBombButton.transform.position = positionRB + new Vector3(-1.2f, 1.2f, -0.5f);
			tntButton.transform.position = positionRB + new Vector3(-1.2f, 1.2f, -0.6f);
			detonateBombsButton.transform.position = positionRB + new Vector3(-0.9f, 3.5f, -1.0f);
			shieldButton.transform.position = positionRB + new Vector3(-0.9f, 3.5f, -1.0f);
			emptyButton.transform.position = positionRB + new Vector3(-0.9f, 3.5f, -0.5f);
			arrowButton.transform.position = positionRB + new Vector3(-0.75f, 5.0f, -2.0f);
			specialsPanel.transform.position = positionRB + new Vector3(-1.0f, 6.5f, 0.0f);
			// Transform.FindChild returns null when no child named BG exists, and reading
			// .transform from it then throws.
			transform.FindChild("BG").transform.position = positionRB + new Vector3(-1.7f, 3.0f, 0.0f);
			detonatorSelector.transform.position = positionRB + new Vector3(-1.0f, 6.2f, -0.5f);
			shieldSelector.transform.position = positionRB + new Vector3(-2.4f, 5.6f, -0.5f);
			tntSelector.transform.position = positionRB + new Vector3(-3.0f, 4.2f, -0.5f);

			
			Vector3 positionRT = screenUtil.GetAnchorPosition(ScreenAnchor.RIGHT,ScreenAnchor.TOP);
			pauseButton.transform.position = positionRT + new Vector3(-1.0f, -0.8f, 0.0f);
			changeCameraButton.transform.position = positionRT + new Vector3(-2.5f, -0.8f, 0.0f);
			fbButton.transform.position = positionRT + new Vector3(-4.0f, -0.8f, 0.0f);
			// The Everyplay button is only shown, enabled and positioned on the four listed device
			// identifiers; on any other device its tagged object is deactivated and the component
			// disabled.
			if(SystemInfo.deviceUniqueIdentifier == "DEVICE_ID_1" //Iphone 4s
			   || SystemInfo.deviceUniqueIdentifier == "DEVICE_ID_2" //Ipad 3
			   || SystemInfo.deviceUniqueIdentifier == "DEVICE_ID_3" // Iphone 5
			   || SystemInfo.deviceUniqueIdentifier == "DEVICE_ID_4" // Ipod 5				
				)
			{
				GameObject everyplayButtonObject = GameObject.FindGameObjectWithTag("EveryplayButton");
				everyplayButtonObject.SetActive(true);
				everyplayButton.enabled = true;
				everyplayButton.transform.position = positionRT + new Vector3(-5.5f, -0.8f, 0.0f);
			}
			else
			{
				GameObject everyplayButtonObject = GameObject.FindGameObjectWithTag("EveryplayButton");
				everyplayButtonObject.SetActive(false);
				everyplayButton.enabled = false;
			}

					
			pauseButton.SetupButton(1);
			changeCameraButton.SetupButton(1);
			
			plantBombButton.SetupButton(1);
			detonateBombsButton.SetupButton(1);
			tntButton.SetupButton(1);
			shieldButton.SetupButton(1);
			
			// Only the arrow button gets a panel, specialsPanel, as its second argument.
			arrowButton.SetupButton(2, specialsPanel);
			emptyButton.SetupButton(1);
			
			fbButton.SetupButton(1);
			if(SystemInfo.deviceUniqueIdentifier == "DEVICE_ID_1"
			   || SystemInfo.deviceUniqueIdentifier == "DEVICE_ID_2"
			   || SystemInfo.deviceUniqueIdentifier == "DEVICE_ID_3"
			   || SystemInfo.deviceUniqueIdentifier == "DEVICE_ID_4")
			{
				everyplayButton.SetupButton(1);
			}
			
			// Each selector is handed the action button it stands for, which selectButtonAsActive
			// later brings forward.
			detonatorSelector.SetupButton(1, detonateBombsButton);
			shieldSelector.SetupButton(1, shieldButton);
			tntSelector.SetupButton(1, tntButton);

			// All three selectors start dimmed and disabled; their enabled flag then marks whether
			// the powerup has been unlocked.
			shieldSelector.transform.renderer.material.color = darker;
			shieldSelector.enabled = false;
			detonatorSelector.transform.renderer.material.color = darker;
			detonatorSelector.enabled = false;
			tntSelector.transform.renderer.material.color = darker;
			tntSelector.enabled = false;
			// Until a powerup unlocks, the controller's X button presses the placeholder button.
			activePowerupButton = emptyButton;
			
			padC.Start();
		}

		public void Update()
		{

			// Escape, which is also the Android back key in Unity, opens the pause menu during
			// play, or in the pause shop goes through the arrow button. PressBegan followed at
			// once by PressEnded simulates a full tap.
			if(Input.GetKeyUp(KeyCode.Escape)) 
			{
				if(currentState == UIState.GAME || currentState == UIState.RESUME )
				{
					if (pauseButton.enabled == true)
					{
						pauseButton.PressBegan();
				    	pauseButton.PressEnded();
					}
				}
				else if (currentState == UIState.PAUSE_SHOP)
				{
					if (arrowButton.enabled == true)
					{
						arrowButton.PressBegan();
				    	arrowButton.PressEnded();
					}
				}
			}

			// PadCount() > 0 keeps handleControllerInput from running when no pad is connected.
			if(currentState == UIState.GAME || currentState == UIState.RESUME || currentState == UIState.PAUSE_SHOP)
			{
				padC.Update();	
				if(padC.PadCount()>0)
					handleControllerInput();
			}
			
			// The enabled check makes each unlock block run once instead of every frame. If the
			// detonator and shield unlock in the same frame, the shield block runs last and its
			// button ends up as activePowerupButton.
			if(playerModel.hasDetonator == true && detonatorSelector.enabled == false)
			{
				detonatorSelector.transform.renderer.material.color = brighter;
				detonatorSelector.enabled = true;
				detonatorSelector.selectButtonAsActive(detonateBombsButton);
				activePowerupButton = detonateBombsButton;
			}
			
			if(playerModel.shield > 0 && shieldSelector.enabled == false)
			{
				shieldSelector.transform.renderer.material.color = brighter;
				shieldSelector.enabled = true;
				shieldSelector.selectButtonAsActive(shieldButton);
				activePowerupButton = shieldButton;
			}
			
			// Unlike the two blocks above, this one leaves the selector's tint and
			// activePowerupButton unchanged.
			if(playerModel.hasTNT == true && tntSelector.enabled == false)
			{
				tntSelector.enabled = true;
				tntSelector.selectButtonAsActive(tntButton);
			}
		}
		
		/// <summary>
		/// Maps pad buttons to the same taps as the touch buttons and only presses a button whose
		/// enabled flag is true: A plants a bomb, B pauses, the right-top button changes the
		/// camera, Y opens the arrow menu and X uses the active powerup.
		/// </summary>
		private void handleControllerInput()
		{
			// When both plantBombButton and tntButton are enabled, a single A press taps both,
			// bomb first.
			if(padC.isPressed(ControllerButtons.BUTA))
			{
				if(plantBombButton.enabled == true)
				{
					plantBombButton.PressBegan();
					plantBombButton.PressEnded();
				}
				if(tntButton.enabled == true)
				{
					tntButton.PressBegan();
					tntButton.PressEnded();
				}
			}
			
			if(padC.isPressed(ControllerButtons.BUTB) && pauseButton.enabled == true)
			{
				pauseButton.PressBegan();
				pauseButton.PressEnded();
			}
			if(padC.isPressed(ControllerButtons.RIGHTTOP) && changeCameraButton.enabled == true)
			{
				changeCameraButton.PressBegan();
				changeCameraButton.PressEnded();
			}
			
			if(padC.isPressed(ControllerButtons.BUTY) && arrowButton.enabled == true)
			{
				arrowButton.PressBegan();
				arrowButton.PressEnded();
			}
			
			if(padC.isPressed(ControllerButtons.BUTX) && activePowerupButton.enabled == true)
			{
				activePowerupButton.PressBegan();
				activePowerupButton.PressEnded();
			}
		}
	}
}
