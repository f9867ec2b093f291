using UnityEngine;
public static class GUISizer 
{
	private static float w, h, aspect;
	
	public static float scale;				// scale of the graphics
	public static Vector3 offset; 	// offset to center the screen

	private static Matrix4x4 curMat;
	private static Matrix4x4 m = new Matrix4x4 ();
	
	/// <summary>
	/// Fits a width×height layout to the screen, keeping its aspect ratio. Call EndGUI afterwards to
	/// restore the previous matrix.
	/// </summary>
	public static void BeginGUI(float width, float height, bool withOffset)
	{
		curMat = GUI.matrix;		

		if(w!=Screen.width || h!=Screen.height)
		{
			m = new Matrix4x4 ();
			
			w=Screen.width;
			h=Screen.height;
			
			offset = Vector3.zero;
			aspect = w/h;
	
			scale=1;
			
			// On a narrower screen, fit the width and centre vertically. For example, a 1024×768
			// screen with a 1280×720 layout gives scale 0.8 and offset.y 96.
			if(aspect<width/height)
			{
				scale = Screen.width/width;
				if(withOffset)	
					offset.y=(Screen.height-height*scale)*.5f;
				else offset.y=0;
			}
			else
			{
				scale = Screen.height/height;
				if(withOffset)
					offset.x=(Screen.width-width*scale)*.5f;
				else offset.x=0;
			}
			
			m.SetTRS(offset,Quaternion.identity,Vector3.one*scale);
		}
		
		// The scale is combined with the existing GUI matrix rather than replacing it.
		GUI.matrix *= m;
	}

	public static void EndGUI()
	{
		GUI.matrix = curMat;
		
		//yea lets just force it every time, this is mostly for debugging ui scaling
		w=0; h=0;
	}
}
