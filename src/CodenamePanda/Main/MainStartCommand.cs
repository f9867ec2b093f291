/*
 * Runs when StartSignal fires and opens the logo scene, which leads through the loading scene to
 * the level selector and menu.
 */
using UnityEngine;
using strange.extensions.command.impl;

namespace CodenamePanda.Main
{
	public class MainStartCommand : Command
	{
		[Inject(CodenamePandaElement.GAME_CAMERA)]
		public Camera gameCamera { get; set; }
		
		[Inject]
		public GlobalUIStatusSignal changeUIStateSignal { get; set; }

        public override void Execute()
        {
            Application.LoadLevel("LogoScene");
        }
	}
}
