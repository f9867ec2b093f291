/*
 * Cycles the promo buttons one at a time, endlessly: after a pause each becomes interactable for a
 * while, then is locked again. While any object in hideOnThese is active, every button is locked
 * and the cycle holds. The object switches itself off when a pad is connected or there is no
 * internet. Each link method logs a clickOnPromo analytics event naming its game, then opens that
 * game's listing.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class PromoController : MonoBehaviour
{

    /// <summary>
    /// buttons which induce direct links to promo games
    /// </summary>
    public Button[] buttons;

    /// <summary>
    /// While any of these is active in the hierarchy, the buttons are locked and the cycle waits.
    /// </summary>
    public GameObject[] hideOnThese;

    /// <summary>
    /// Clears only interactable; images and texts stay as they are.
    /// </summary>
    void Hide()
    {
        foreach (Button b in this.buttons)
        {
            b.interactable = false;
        }
    }

    void OnEnable()
    {
        PadController pad = CodenamePanda.Api.Singleton<PadController>.Instance;
        if (pad.PadCount() > 0 || Application.internetReachability == NetworkReachability.NotReachable)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            // Deactivating the object stops this coroutine, and the next OnEnable starts a fresh
            // cycle from the first button.
            StartCoroutine(ShowSpam());
        }
    }

    /// <summary>
    /// Deadline for the current wait, compared against unscaled time so waits keep running while
    /// timeScale pauses the game.
    /// </summary>
    float t;
    public float timeBetween = 5;
    public float timeForOne=8;
    IEnumerator ShowSpam()
    {//show and hide buttons one after another
        while (true)
        {

            foreach (Button b in this.buttons)//for each
            {
                t = Time.unscaledTime + timeBetween;
                while (t > Time.unscaledTime)//waiting method
                {
                    if (hideOnThese.Any(x => x.activeInHierarchy))
                    {
                        Hide();
                    }
                    yield return null;
                }
                // Example: with timeBetween 5 and timeForOne 8, each button's turn starts at least
                // 13 seconds after the previous one's.
                yield return new WaitWhile(() => hideOnThese.Any(x => x.activeInHierarchy));

                b.interactable = true;
                // Turns the image and label on if they are off, so a shown button is visible.
                if (!b.image.enabled)
                    b.image.enabled = true;
                if (!b.GetComponentInChildren<Text>().enabled)
                    b.GetComponentInChildren<Text>().enabled = true;

                t = Time.unscaledTime + timeForOne;
                while (t > Time.unscaledTime)//waiting method (show for 8 second)
                {
                    if (hideOnThese.Any(x => x.activeInHierarchy))
                    {
                        Hide();
                    }
                    yield return null;
                }

                // After the last button, the while loop restarts the foreach at the first.
                b.interactable = false;

            }

        }
        
    }

    /// <summary>
    /// Every link sends the same event name with a different game value, so clicks per game can be
    /// told apart.
    /// </summary>
    public void LinkToNewPanda()
    {
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("game", "NewPanda");
        Analytics.CustomEvent("clickOnPromo", eventData);
        Application.OpenURL("market://details?id=com.dordario.PandaBomberDarkLands");
    }

    public void LinkToFriskyCat()
    {
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("game", "FriskyCat");
        Analytics.CustomEvent("clickOnPromo", eventData);
        Application.OpenURL("market://details?id=com.dordario.FriskyCat");
    }
    public void LinkToJungleCrush()
    {
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("game", "JungleCrush");
        Analytics.CustomEvent("clickOnPromo", eventData);
        Application.OpenURL("market://details?id=com.dordario.JungleCrush");
    }
    public void LinkToFloaties()
    {
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("game", "Floaties");
        Analytics.CustomEvent("clickOnPromo", eventData);
        Application.OpenURL("market://details?id=com.dordaRio.floaties");
    }

}
