/*
 * Chooses the game's display language for the SmartLocalization LanguageManager and swaps the
 * title logo texture to match it. Start caches the manager, reads the stored language once through
 * LanguageApi, and finds the renderer of the object tagged "logo". Every frame, Update maps either
 * the device's system language or the stored language name to a locale code, then reloads the logo
 * texture for that locale.
 */
namespace CodenamePanda.Api
{
	using System;
	using UnityEngine;
	using SmartLocalization;
    using Jalvivio.UI;
	
	public class Localize : MonoBehaviour
	{
		
		LanguageApi LangApi = new LanguageApi();
		
		String titleText;
		String settingsText;
		
		GameObject logoObject;
		GameObject GameMenuInterfaceObject;
		
		Texture2D logoTexture;
		
		LanguageManager thisLanguageManager;
		
		MeshRenderer logoMeshRenderer;
		
		ButtonEffect_clickable ButtonEffect_clickable_script;
		
		/// <summary>
		/// Set only in Start, so Update takes the same branch on every frame for the life of this
		/// component.
		/// </summary>
		String ingameLanguage = String.Empty;
		
		void Start() 
		{
			thisLanguageManager = LanguageManager.Instance;
			ingameLanguage = LangApi.getLanguage();
			
			logoObject = GameObject.FindGameObjectWithTag("logo");
			
			logoMeshRenderer = logoObject.GetComponent<MeshRenderer>();
			
		}
		
		void Update() 
		{
			// When the stored value is "None" or "ENG", the device language decides and its name
			// is saved. For example, a Japanese system gets locale "ja-rJP" and stores "Japanese".
			if(ingameLanguage.Equals("None")||ingameLanguage.Equals("ENG"))
			{
				switch(Application.systemLanguage.ToString())
				{
					case "Slovak":
					thisLanguageManager.ChangeLanguage("sk-rSK");
					LangApi.setLanguage("Slovak");
					break;
					case "Japanese":
					thisLanguageManager.ChangeLanguage("ja-rJP");
					LangApi.setLanguage("Japanese");
					break;
					case "Chinese":
					thisLanguageManager.ChangeLanguage("zh-rCN");
					LangApi.setLanguage("Chinese");
					break;
					case "English":
					thisLanguageManager.ChangeLanguage("en");
					LangApi.setLanguage("English");
					break;
					case "Spanish":
					thisLanguageManager.ChangeLanguage("es");
					LangApi.setLanguage("Spanish");
					break;
					case "German":
					thisLanguageManager.ChangeLanguage("de");
					LangApi.setLanguage("German");
					break;
					case "French":
					thisLanguageManager.ChangeLanguage("fr");
					LangApi.setLanguage("French");
					break;
					case "Portuguese":
					thisLanguageManager.ChangeLanguage("pt-rBR");
					LangApi.setLanguage("Portuguese");
					break;
					// Any system language not listed above falls back to English.
					default:
					thisLanguageManager.ChangeLanguage("en");
					LangApi.setLanguage("English");
					break;
				}
			}
			else
			{
				// Stored names use the same spelling as the system-language cases, so both
				// switches map a name to the same locale code.
				switch(ingameLanguage)
				{
					case "Slovak":
					thisLanguageManager.ChangeLanguage("sk-rSK");
					break;
					case "Japanese":
					thisLanguageManager.ChangeLanguage("ja-rJP");
					break;
					case "Chinese":
					thisLanguageManager.ChangeLanguage("zh-rCN");
					break;
					case "English":
					thisLanguageManager.ChangeLanguage("en");
					break;
					case "Spanish":
					thisLanguageManager.ChangeLanguage("es");
					break;
					case "German":
					thisLanguageManager.ChangeLanguage("de");
					break;
					case "French":
					thisLanguageManager.ChangeLanguage("fr");
					break;
					case "Portuguese":
					thisLanguageManager.ChangeLanguage("pt-rBR");
					break;
					default:
					thisLanguageManager.ChangeLanguage("en");
					break;
				}
			}
			
			// Runs after either switch, so the logo shows the "HeroPanda.titlelogo" texture for
			// the locale just set.
			logoMeshRenderer.materials[0].mainTexture = thisLanguageManager.GetTexture("HeroPanda.titlelogo");
			
		}
		
		public void OnGUI()
		{
		}
	}
}
