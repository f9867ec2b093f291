/*
 * Reports whether the app runs in television UI mode: it reaches the Android UiModeManager from
 * the current Unity activity through the Java bridge, then compares that manager's current mode
 * type with the platform's television constant.
 */
using UnityEngine;

public class AndroidTvDetection  {

    public AndroidTvDetection()
    { }
	public bool IsAndroidTv()
	{
		AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaClass contextClass = new AndroidJavaClass("android.content.Context");
		AndroidJavaObject uiModeService = contextClass.GetStatic<AndroidJavaObject>("UI_MODE_SERVICE");
		AndroidJavaObject uiModeManager = currentActivity.Call<AndroidJavaObject>("getSystemService", uiModeService);
		//call to UiModeManager.getCurrentModeType()
		int uiMode = uiModeManager.Call<int>("getCurrentModeType");
		//get value for Configuration.UI_MODE_TYPE_TELEVISION:
		AndroidJavaClass configurationClass = new AndroidJavaClass("android.content.res.Configuration");
		// The constant is read from Configuration at run time, so the comparison uses the device's
		// own value instead of a literal.
		int UI_MODE_TYPE_TELEVISION = configurationClass.GetStatic<int>("UI_MODE_TYPE_TELEVISION");
		//compare to current mode 
		return (UI_MODE_TYPE_TELEVISION == uiMode);
	}
}
