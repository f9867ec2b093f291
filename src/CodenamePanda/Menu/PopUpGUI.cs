/*
 * Draws the settings window with GUILayout on each OnGUI call. The music and sound choices stay in
 * fields until the window closes. A language button sets and applies that language at once.
 * Closing, by the close button or pad button B, writes both flags as 1 or 0 to the settings table,
 * copies them into the parent's config, and starts or stops the background music to match. It then
 * clears popupShown, turns the map's colliders back on and re-enables its camera movement.
 */
using CodenamePanda.Api;
using CodenamePanda.Main;
using SmartLocalization;
using UnityEngine;

namespace CodenamePanda.Menu
{
	/// <summary>
	/// The menu's settings window, drawn by LevelSelectorGUI while its popupShown is set: music and
	/// sound toggles, the languages, and close, which stores the settings and gives the map its
	/// input back.
	/// </summary>
	public class PopUpGUI
	{
		public PadController padC = new PadController();
		private LevelSelectorGUI parent;
		private Rect rect;
		private bool musicOn;
		private bool soundsOn;

		public PopUpGUI(PopUpType type, LevelSelectorGUI parent, Rect rect, bool musicOn, bool soundsOn)
		{
			this.parent = parent;
			this.rect = rect;
			this.musicOn = musicOn;
			this.soundsOn = soundsOn;
		}

		public void OnGUI()
		{
			// Polling here makes isPressed compare this OnGUI call with the previous one, so B
			// closes the window once per press, not while it is held.
			padC.Update();
			LanguageManager languageManager = LanguageManager.Instance;
			GUILayout.BeginArea(rect);
			musicOn = GUILayout.Toggle(musicOn, languageManager.GetTextValue("HeroPanda.music"));
			soundsOn = GUILayout.Toggle(soundsOn, languageManager.GetTextValue("HeroPanda.sound"));
			foreach (string language in LanguageApi.names)
			{
				if (GUILayout.Button(language))
				{
					new LanguageApi().setLanguage(language);
					LanguageApi.Localize();
				}
			}
			if (GUILayout.Button(languageManager.GetTextValue("HeroPanda.close")) || padC.isPressed(ControllerButtons.BUTB))
				Close();
			GUILayout.EndArea();
		}

		private void Close()
		{
			new SqliteDatabase("config.db").ExecuteNonQuery("UPDATE settings SET musicOn = @p0, soundsOn = @p1", musicOn ? 1 : 0, soundsOn ? 1 : 0);
			parent.commonConfig.musicOn = musicOn;
			parent.commonConfig.soundsOn = soundsOn;
			if (bgm.Instance != null)
			{
				if (musicOn && !bgm.Instance.isPlaying())
					bgm.Instance.StartMusic();
				else if (!musicOn && bgm.Instance.isPlaying())
					bgm.Instance.StopMusic();
			}
			parent.popupShown = false;
			parent.toggleColliders(true);
			parent.cameraMovingScript.enabled = true;
		}
	}
}
