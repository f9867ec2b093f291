/*
 * Shows the health or power tutorial popup at most once per topic, tracked in the tutorials table
 * of config.db. Start seeds both rows with wasShown 0 when they are absent. Open checks the row
 * chosen by forHealth, marks it shown and raises a flag. OnGUI then draws a dimmed backdrop and a
 * modal window until the OK button or a pad A/B press clears the flag and re-enables input on the
 * LevelSelectorView attached to the same GameObject.
 */
using UnityEngine;
using CodenamePanda.Menu;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using CodenamePanda.Api;

public class MenuTutorialView : MonoBehaviour {

	public bool forHealth;
	public bool forPower;
	/// <summary>
	/// Set by Open and cleared by the window callbacks; while a flag is true, OnGUI draws its popup
	/// every frame.
	/// </summary>
	private bool healthPopUpShown = false;
	private bool powerPopUpShown = false;
	private Rect tutorialRect;
	/// <summary>
	/// Passed to GUISizer.BeginGUI as the reference size that the layout coordinates are expressed
	/// in.
	/// </summary>
	private float referenceWidth = 1280;
	private float referenceHeight = 800;
	public Texture2D gray;
	public Texture2D okButton;
	public Texture2D okButtonPressed;
	public Texture2D background;
	public Texture2D healthTutorialImage;
	public Texture2D powerTutorialImage;
	
	private PadController padC = new PadController();

	void Start () {
		SqliteDatabase dbTutorials = new SqliteDatabase("config.db");
		string sqlTutorials = "SELECT * FROM `tutorials` WHERE level = 'health'";
		DataTable resultsTutorials = dbTutorials.ExecuteQuery(sqlTutorials);
		
		// Only the health row is checked; when it is missing, both the health and power rows are
		// inserted together.
		if (resultsTutorials.Rows.Count == 0)
		{
			sqlTutorials = "INSERT INTO 'tutorials' SELECT 'health' AS 'level', 0 AS 'wasShown' UNION SELECT 'power', 0";
			dbTutorials.ExecuteNonQuery(sqlTutorials);
		}
	}
	
	public bool Open () {
		// The window is right-aligned. With Screen.width/GUISizer.scale at 1280 and height at 800,
		// it spans x 256 to 1280 with width 1024 and the full height of 800.
		tutorialRect = new Rect (Screen.width/GUISizer.scale * 0.2f, 0f, Screen.width/GUISizer.scale * 0.8f, Screen.height/GUISizer.scale);
		
		// Pad input is polled only inside the window callbacks, which draw only after Open has
		// started the controller here.
		padC.Start();
		
		if (forHealth)
		{
			SqliteDatabase dbTutorials = new SqliteDatabase("config.db");
			string sqlTutorials = "SELECT * FROM `tutorials` WHERE level = 'health'";
			
			DataTable resultsTutorials = dbTutorials.ExecuteQuery(sqlTutorials);
			DataRow rowsTutorials = resultsTutorials.Rows[0];
			
			// Expects the row seeded in Start. Writing 1 before returning true means later calls
			// return false, even if the popup was closed at once.
			int wasShown = (int)rowsTutorials ["wasShown"];
			
			if (wasShown == 0)
			{
				healthPopUpShown = true;
				
				sqlTutorials = "UPDATE tutorials SET wasShown = 1 WHERE level = 'health'";
				dbTutorials.ExecuteNonQuery(sqlTutorials);
				
				return true;
			}
			
			return false;
		}
		else
		{
			SqliteDatabase dbTutorials = new SqliteDatabase("config.db");
			string sqlTutorials = "SELECT * FROM `tutorials` WHERE level = 'power'";
			
			DataTable resultsTutorials = dbTutorials.ExecuteQuery(sqlTutorials);
			DataRow rowsTutorials = resultsTutorials.Rows[0];
			
			int wasShown = (int)rowsTutorials ["wasShown"];
			
			if (wasShown == 0)
			{
				powerPopUpShown = true;
				
				sqlTutorials = "UPDATE tutorials SET wasShown = 1 WHERE level = 'power'";
				dbTutorials.ExecuteNonQuery(sqlTutorials);
				
				return true;
			}
			
			return false;
		}
	}
	
	public void OnGUI(){
		GUISizer.BeginGUI(referenceWidth, referenceHeight, false);
		
		if (healthPopUpShown)
		{	
			GUI.skin.window.normal.background = background;
			GUI.skin.window.onNormal.background = background;
			GUI.DrawTexture (new Rect(0f, 0f, Screen.currentResolution.width/GUISizer.scale, Screen.currentResolution.height/GUISizer.scale), gray);
			// Window id 4 is shared with the power popup; the else-if ensures that only one of
			// them draws in a frame.
			tutorialRect = GUI.ModalWindow (4, tutorialRect, doHealthTutorialWindow, string.Empty);
		}
		else if (powerPopUpShown)
		{	
			GUI.skin.window.normal.background = background;
			GUI.skin.window.onNormal.background = background;
			GUI.DrawTexture (new Rect(0f, 0f, Screen.currentResolution.width/GUISizer.scale, Screen.currentResolution.height/GUISizer.scale), gray);
			tutorialRect = GUI.ModalWindow (4, tutorialRect, doPowerTutorialWindow, string.Empty);
		}
		
		GUISizer.EndGUI();
	}
	
	private void doHealthTutorialWindow(int id){
		GUI.DrawTexture(new Rect(tutorialRect.width * 0.05f, tutorialRect.height * 0.1f, tutorialRect.width * 0.9f, tutorialRect.width * 0.6f), healthTutorialImage);
		
		// The button area starts at 80% of the window height: in the 800-high example it begins at
		// 640 and is 240 high.
		GUILayout.BeginArea(new Rect(0, tutorialRect.height * 0.8f, tutorialRect.width, tutorialRect.height * 0.3f));
		GUILayout.BeginHorizontal();
		
		GUILayout.FlexibleSpace();
		// These edits change the shared GUI skin, which is why the callback resets the backgrounds
		// to null at its end.
		GUI.skin.button.fontSize = 45;
		GUI.skin.button.normal.background = okButton;
		GUI.skin.button.active.background = okButtonPressed;
		GUI.skin.button.focused.background = okButton;
		GUI.SetNextControlName("TUTORIALOK");
		if (GUILayout.Button("OK", GUILayout.Width(345f), GUILayout.Height(120f)))
		{
			healthPopUpShown = false;
			
			LevelSelectorView levelView = gameObject.GetComponent<LevelSelectorView>();
			levelView.enableInputForPopup();
		}
		
		GUILayout.FlexibleSpace();
		
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
		
		padC.Update ();
		
		if ( padC.PadCount() > 0){
			
			// A or B on a connected pad closes the popup the same way as the OK button.
			if (padC.isPressed(ControllerButtons.BUTA) || padC.isPressed(ControllerButtons.BUTB))
			{
				healthPopUpShown = false;
				gameObject.GetComponent<LevelSelectorView>().enableInputForPopup();
			}
		}
		// Keeps focus on the OK button every frame, so keyboard or pad navigation cannot move it
		// away.
		GUI.FocusControl ("TUTORIALOK");

		GUI.skin.button.normal.background = null;
		GUI.skin.button.active.background = null;
		GUI.skin.button.focused.background = null;
		
	}
	
	private void doPowerTutorialWindow(int id){
		GUI.DrawTexture(new Rect(tutorialRect.width * 0.05f, tutorialRect.height * 0.05f, tutorialRect.width * 0.9f, tutorialRect.height * 0.8f), powerTutorialImage);
		
		GUILayout.BeginArea(new Rect(0, tutorialRect.height * 0.8f, tutorialRect.width, tutorialRect.height * 0.3f));
		GUILayout.BeginHorizontal();
		
		GUILayout.FlexibleSpace();
		GUI.skin.button.fontSize = 45;
		GUI.skin.button.normal.background = okButton;
		GUI.skin.button.active.background = okButtonPressed;
		GUI.skin.button.focused.background = okButton;
		GUI.SetNextControlName("TUTORIALOK");
		if (GUILayout.Button("OK", GUILayout.Width(345f), GUILayout.Height(120f)))
		{
			powerPopUpShown = false;
			
			LevelSelectorView levelView = gameObject.GetComponent<LevelSelectorView>();
			levelView.enableInputForPopup();
		}
		
		GUILayout.FlexibleSpace();
		
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
		
		padC.Update ();
		
		if ( padC.PadCount() > 0){
			
			if (padC.isPressed(ControllerButtons.BUTA) || padC.isPressed(ControllerButtons.BUTB))
			{
				powerPopUpShown = false;
				gameObject.GetComponent<LevelSelectorView>().enableInputForPopup();
			}
		}
		GUI.FocusControl ("TUTORIALOK");

		GUI.skin.button.normal.background = null;
		GUI.skin.button.active.background = null;
		GUI.skin.button.focused.background = null;
		
	}
}
