/*
 * Fills the social panel with the player's picture and name from GamesServicesManager and forwards
 * the panel's buttons to that manager. The static imageLoaded flag is shared across instances, so
 * the picture is waited for only once while the app runs; later enables assign it directly.
 * SignOut signs out, closes the panel through the parent LevelSelectorGUI, and resets the
 * SocialButton indicator and its static loggedIn flag, so the next enable waits for sign-in again.
 */
using System.Collections;
using CodenamePanda.Api;
using CodenamePanda.Menu;
using UnityEngine;
using UnityEngine.UI;

public class SocialOverview : MonoBehaviour
{
    public RawImage playerImage;
    public Text playerName;

    private static bool imageLoaded;

    void OnEnable()
    {
        if (!imageLoaded)
        {
            StartCoroutine(WaitForImage());
        }
        else
        {
            playerImage.texture = Singleton<GamesServicesManager>.Instance.PlayerImage;
        }
    }

    IEnumerator WaitForImage()
    {
        // Deactivate the image component, because otherwise the social window looks empty until the image is loaded.
        playerImage.gameObject.SetActive(false);
        yield return new WaitWhile(() => Singleton<GamesServicesManager>.Instance.PlayerImage == null);
        imageLoaded = true;
        playerImage.gameObject.SetActive(true);
        playerImage.texture = Singleton<GamesServicesManager>.Instance.PlayerImage;
    }

    void Start ()
    {
        // The name is read only in Start, so it is set only if the player is already authenticated
        // at that moment; signing in later leaves the text unchanged.
        if (Singleton<GamesServicesManager>.Instance.Authenticated)
        {
            playerName.text = Singleton<GamesServicesManager>.Instance.PlayerName;
        }
    }

    public void OpenAchievements()
    {
        Singleton<GamesServicesManager>.Instance.ShowAchievementsUI();
    }

    public void OpenLeaderboards()
    {
        Singleton<GamesServicesManager>.Instance.ShowLeaderboardUI();
    }

    public void SignOut() {
        Singleton<GamesServicesManager>.Instance.SignOut();
        GetComponentInParent<LevelSelectorGUI>().CloseSocial();
        SocialButton socialButton = FindObjectOfType<SocialButton>();
        if (socialButton.spriteLoggedIn != null)
        {
            socialButton.spriteLoggedIn.SetActive(false);
        }
        SocialButton.loggedIn = false;
    }
}
