// Stand-in for the SmartLocalization plugin: loads the project's language file for a code
// (Assets/Resources/Localization/Language.<code>.json, a JSON object of key to text) and answers
// GetTextValue from it; GetTexture gives a blank placeholder named after the key.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace SmartLocalization {
	public class LanguageManager {
		private static LanguageManager instance;
		private Dictionary<string, string> texts = new Dictionary<string, string>();

		public static LanguageManager Instance {
			get {
				if (instance == null) { instance = new LanguageManager(); instance.ChangeLanguage("en"); }
				return instance;
			}
		}

		/// <summary>The code of the loaded language, e.g. "en" or "sk-rSK".</summary>
		public string LoadedLanguage { get; private set; }

		public void ChangeLanguage(string languageCode) {
			TextAsset file = Resources.Load<TextAsset>("Localization/Language." + languageCode);
			if (file == null) {
				Debug.LogError("SmartLocalization: no language file for " + languageCode);
				return;
			}
			texts = JsonSerializer.Deserialize<Dictionary<string, string>>(file.text);
			LoadedLanguage = languageCode;
		}

		public string GetTextValue(string key) {
			string value;
			return texts.TryGetValue(key, out value) ? value : null;
		}

		public Texture GetTexture(string key) {
			return Resources.Load<Texture2D>("Localization/" + LoadedLanguage + "/" + key);
		}
	}
}
