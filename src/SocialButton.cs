/*
 * Drives a games-service menu button and a sign-in indicator. The static loggedIn flag is shared
 * by every instance and cleared by SocialOverview.SignOut; once authentication has been seen,
 * later enables only show the indicator instead of waiting again. For the Google type,
 * ButtonAction opens the social view when authenticated and otherwise starts sign-in; for the Game
 * Center type, it shows the achievements UI.
 */
using System.Collections;
using CodenamePanda.Api;
using CodenamePanda.Menu;
using UnityEngine;

public class SocialButton : MonoBehaviour
{
    public enum GameServiceType
    {
        GOOGLE_GAMES_SERVICES = 0, IOS_GAME_CENTER
    }

	public SocialButton.GameServiceType type;
    public GameObject spriteLoggedIn;
	private LevelSelectorGUI gui;

    /// <summary>
    /// Need this pattern, because otherwise, there are multiple questions for achievement rights.
    /// </summary>
    public static bool loggedIn = false;

    public ToggleNavigations[] navigationsToToggleToSocial;

    void OnEnable()
    {
        if (!loggedIn)
        {
            StartCoroutine(WaitForLogin());
        }
        else if (spriteLoggedIn != null)
        {
            spriteLoggedIn.SetActive(true);
        }
    }

    IEnumerator WaitForLogin()
    {
        // Checks every frame until the manager reports authentication. If the object is disabled
        // first, the coroutine stops and the next OnEnable starts a new one.
        yield return new WaitUntil(() => Singleton<GamesServicesManager>.Instance.Authenticated);
        loggedIn = true;
        if (spriteLoggedIn != null)
        {
            spriteLoggedIn.SetActive(true);
        }
    }


	void Start () {
		gui = GetComponentInParent<LevelSelectorGUI>();
	}
	
	public void ButtonAction () {
		switch (type)
		{
			case SocialButton.GameServiceType.GOOGLE_GAMES_SERVICES:
                if (Singleton<GamesServicesManager>.Instance.Authenticated)
                {
                    gui.ToggleSocial();
                    foreach (ToggleNavigations navigation in navigationsToToggleToSocial)
                    {
                        navigation.ToggleNavigation();
                    }
                }
                else
                {
                    Singleton<GamesServicesManager>.Instance.Authenticate();
                }
				break;

			case SocialButton.GameServiceType.IOS_GAME_CENTER:
			    Singleton<GamesServicesManager>.Instance.ShowAchievementsUI();
				break;
		}
	}
}
