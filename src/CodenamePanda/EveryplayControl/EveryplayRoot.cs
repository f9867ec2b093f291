using UnityEngine;
using strange.extensions.context.impl;

namespace CodenamePanda.EveryplayControl
{
	//EveryplayRoot is the parent game object (and Unity component) that we attach the EveryplayContext class to so that it all becomes functional.  It is the main entry point for the whole MVC
	
	public class EveryplayRoot : ContextView
	{
		
		/// <summary>
		/// The context is only created when the device identifier equals one of the listed values.
		/// On any other device, no bindings or mediators exist under this root.
		/// </summary>
		void Start ()
		{
			if (SystemInfo.deviceUniqueIdentifier == "00000000000000000000000000000001" || SystemInfo.deviceUniqueIdentifier == "00000000000000000000000000000002" || SystemInfo.deviceUniqueIdentifier == "0000000000000000000000000000000000000003" || SystemInfo.deviceUniqueIdentifier == "00000000000000000000000000000004") {
				// This keeps the root, and therefore the context, alive across scene loads.
				DontDestroyOnLoad (gameObject);
				context = new EveryplayContext (this);
			}
		}
	}
}
