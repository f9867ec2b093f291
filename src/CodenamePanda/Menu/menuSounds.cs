/*
 * Lazily created singleton whose constructor loads the splash music clip from Resources on the
 * first getInstance call; splashBGM is null if the clip is not found.
 */
using UnityEngine;

namespace CodenamePanda.Menu
{
	internal class menuSounds
	{
		private static menuSounds instance;
		public AudioClip splashBGM;

		public menuSounds()
		{
			splashBGM = (AudioClip)Resources.Load("sounds/030682313-longsheng-china-2", typeof(AudioClip));
		}

		public static menuSounds getInstance()
		{
			if (instance == null)
			{
				instance = new menuSounds();
			}
			return instance;
		}
	}
}
