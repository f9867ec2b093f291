/*
 * Picks the UI language, shows localized logo textures, then loads the scenes requested through
 * LoaderData.scenesToLoad. When the stored language is None or ENG, the device's system language
 * chooses the locale and is stored as the new choice. Any other stored name is mapped straight to
 * a locale. Names outside the eight handled ones fall back to English, and no scene is loaded for
 * an unhandled scenesToLoad value.
 */
using System;
using UnityEngine;
using CodenamePanda.Api;
using SmartLocalization;

namespace CodenamePanda.Loading
{
    public class LoadingRoot : MonoBehaviour
    {
        private LanguageManager thisLanguageManager;
        private LanguageApi LangApi = new LanguageApi();
        private string ingameLanguage = string.Empty;

        private GameObject logoObject;
        private GUITexture logoTexture;

        private void Start()
        {
            // Frees memory and unused assets left by the previous scene before the next load.
            GC.Collect();
            Resources.UnloadUnusedAssets();

            thisLanguageManager = LanguageManager.Instance;
            ingameLanguage = LangApi.getLanguage();
            
            // After a system-language choice the stored value becomes a language name, so later
            // starts take the else branch. For example, a German system first stores German, and
            // each later start maps German to de.
            if (ingameLanguage.Equals("None") || ingameLanguage.Equals("ENG"))
            {
                switch (Application.systemLanguage.ToString())
                {
                case "Slovak":
                    thisLanguageManager.ChangeLanguage ("sk-rSK");
                    LangApi.setLanguage ("Slovak");
                    break;
                case "Japanese":
                    thisLanguageManager.ChangeLanguage ("ja-rJP");
                    LangApi.setLanguage ("Japanese");
                    break;
                case "Chinese":
                    thisLanguageManager.ChangeLanguage ("zh-rCN");
                    LangApi.setLanguage ("Chinese");
                    break;
                case "English":
                    thisLanguageManager.ChangeLanguage ("en");
                    LangApi.setLanguage ("English");
                    break;
                case "Spanish":
                    thisLanguageManager.ChangeLanguage ("es");
                    LangApi.setLanguage ("Spanish");
                    break;
                case "German":
                    thisLanguageManager.ChangeLanguage ("de");
                    LangApi.setLanguage ("German");
                    break;
                case "French":
                    thisLanguageManager.ChangeLanguage ("fr");
                    LangApi.setLanguage ("French");
                    break;
                case "Portuguese":
                    thisLanguageManager.ChangeLanguage ("pt-rBR");
                    LangApi.setLanguage ("Portuguese");
                    break;
                default:
                    thisLanguageManager.ChangeLanguage ("en");
                    LangApi.setLanguage ("English");
                    break;
                }
            }
            else
            {
                switch (ingameLanguage)
                {
                case "Slovak":
                    thisLanguageManager.ChangeLanguage ("sk-rSK");
                    break;
                case "Japanese":
                    thisLanguageManager.ChangeLanguage ("ja-rJP");
                    break;
                case "Chinese":
                    thisLanguageManager.ChangeLanguage ("zh-rCN");
                    break;
                case "English":
                    thisLanguageManager.ChangeLanguage ("en");
                    break;
                case "Spanish":
                    thisLanguageManager.ChangeLanguage ("es");
                    break;
                case "German":
                    thisLanguageManager.ChangeLanguage ("de");
                    break;
                case "French":
                    thisLanguageManager.ChangeLanguage ("fr");
                    break;
                case "Portuguese":
                    thisLanguageManager.ChangeLanguage ("pt-rBR");
                    break;
                default:
                    thisLanguageManager.ChangeLanguage ("en");
                    break;
                }
            }

            logoObject = GameObject.FindGameObjectWithTag("logo");
            logoTexture = logoObject.GetComponent<GUITexture>();
            // The logo and loading textures come from the locale just set, so the language must be
            // chosen before this point.
            logoTexture.texture = thisLanguageManager.GetTexture("HeroPanda.titlelogo");

            GUITexture loadingLogo = GameObject.Find("LoadingLogo").GetComponent("GUITexture") as GUITexture;
            GUITexture loading = GameObject.Find("Loading").GetComponent ("GUITexture") as GUITexture;

            loading.texture = thisLanguageManager.GetTexture("HeroPanda.selectlevelforhelp");

            // LoadLevel replaces the open scenes and LoadLevelAdditive adds one on top. So GAME
            // opens the game with the UI scene over it, and FIRST_LOADING opens the level selector
            // with the menu.
            switch (LoaderData.scenesToLoad)
            {
                case LoaderData.Scenes.MENU:
                    Application.LoadLevel("LevelSelectorScene");
                    break;
                
                case LoaderData.Scenes.GAME:
                    Application.LoadLevel("GameScene");
                    Application.LoadLevelAdditive("UIScene");
                    break;
                
                case LoaderData.Scenes.FIRST_LOADING:
                    Application.LoadLevel("LevelSelectorScene");
                    Application.LoadLevelAdditive("MenuScene");
                    break;
                
                case LoaderData.Scenes.STORYBOARD:
                    Application.LoadLevel("StoryboardScene");
                    break;

                case LoaderData.Scenes.BOSSFIGHT:
                    Application.LoadLevel("BossFightScene");
                    break;
                
                default:
                    break;
            }
        }
    }
}
