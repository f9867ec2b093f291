/*
 * Draws an empty GUI window each frame, applying the optional skin first and keeping the rectangle
 * GUI.Window returns.
 */
using UnityEngine;

public class GameStatus : MonoBehaviour {
	
	public GUISkin SkinGUI;
	
	private Rect GameStatusPanel_rect = new Rect(0.0f, 0.0f, 400, 100 );
	
	
	void OnGUI () 
	{
		if (SkinGUI != null) 
        {
			GUI.skin = SkinGUI;
		}
		
		GameStatusPanel_rect = GUI.Window(0, GameStatusPanel_rect, WindowFunc, new GUIContent(string.Empty, null,string.Empty));
    }
	
	void WindowFunc (int winID)
	{
		
	}
}
