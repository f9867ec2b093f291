/*
 * A daily gift popup tracks a streak of 0 to 6 in EncryptedPlayerPrefs, under CD for the streak
 * and LGO for the last open time in ticks, using UnbiasedTime for dates. Start decides whether
 * today's gift is claimable, turns that gift into a selectable button and greys out the earlier
 * days. OpenGift saves the claim, schedules a notification for the next day, pays a reward by
 * streak index and then strips the runtime components. The static flag means only the first Start
 * in a process can show the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using CodenamePanda.Api;
using CodenamePanda.Menu;
using SmartLocalization;

public class DailyLottery : MonoBehaviour
{

    public Sprite giftOpenImage;
    public Sprite giftFocusedImage;
    public RuntimeAnimatorController anim;
    public Image pieFill;
    public Image[] gifts;
    public SmoothMousePan cameraMovingScript;
    public GameObject coin;
    public GameObject diamond;
    public Text amount;
    public GameObject closeButton;

    [Header("Localizable Texts")]
    public Text title;
    public Text comeBack;
    public Text closeText;

    long lastOpenedTicks;
    int remaining;
    int waitSeconds;
    int consecutiveDays = -1;

    /// <summary>
    /// The flag is static, so it is shared by all instances and is never reset here; every later
    /// Start just closes the popup.
    /// </summary>
    private static bool open = true;

    // Use this for initialization
    public void Start()
    {
        if (open)
        {
            Localize();
            open = false;
            cameraMovingScript.Reset();
            cameraMovingScript.enabled = false;

            if (EncryptedPlayerPrefs.HasKey("CD") && EncryptedPlayerPrefs.HasKey("LGO"))
            {
                // When both keys exist but fail this second check, the stored state is replaced
                // with a streak of -1 and a timestamp of now, so the date test below sees today
                // and closes without a gift.
                if (EncryptedPlayerPrefs.HasKey("CD", true) && EncryptedPlayerPrefs.HasKey("LGO", true))
                {
                    consecutiveDays = EncryptedPlayerPrefs.GetInt("CD", -1);
                    lastOpenedTicks = long.Parse(EncryptedPlayerPrefs.GetString("LGO", UnbiasedTime.Instance.Now().AddDays(-1).Ticks.ToString()));
                }
                else
                {
                    consecutiveDays = -1;
                    lastOpenedTicks = UnbiasedTime.Instance.Now().Ticks;
                    EncryptedPlayerPrefs.SetString("LGO", lastOpenedTicks.ToString());
                    EncryptedPlayerPrefs.SetInt("CD", consecutiveDays);
                }
            }
            else
            {
                // On first run the last open time is yesterday and the streak is -1, so the next
                // test makes today's gift index 0.
                consecutiveDays = -1;
                lastOpenedTicks = UnbiasedTime.Instance.Now().AddDays(-1).Ticks;
            }
            
            DateTime lastOpened = new DateTime(lastOpenedTicks);

            int i;

            // A claim yesterday advances the streak with a wrap; 6 becomes 0, and -1 becomes 0.
            if (lastOpened.Date.Equals(UnbiasedTime.Instance.Now().AddDays(-1).Date))
            {
                consecutiveDays = (consecutiveDays + 1) % 7;
                gifts[consecutiveDays].gameObject.AddComponent<Animator>().runtimeAnimatorController = anim;
                AddButtonComponent(consecutiveDays);
            }
            else if (lastOpened.Date < UnbiasedTime.Instance.Now().AddDays(-1).Date || lastOpened.Date > UnbiasedTime.Instance.Now().Date)
            {
                consecutiveDays = 0;
                gifts[consecutiveDays].gameObject.AddComponent<Animator>().runtimeAnimatorController = anim;
                AddButtonComponent(consecutiveDays);
            }

            // A claim already made today adds no button and hides the popup without reverting the
            // selection.
            if (lastOpened.Date.Equals(UnbiasedTime.Instance.Now().Date))
            {
                Close(false);
            }

            // The fill is the share of days still ahead; a streak of 2 gives (7 - 2 - 1) / 7 =
            // 4/7.
            pieFill.fillAmount = (7 - consecutiveDays - 1) / 7f;
            for (i = 0; i < consecutiveDays; i++)
            {
                gifts[i].sprite = giftOpenImage;
                gifts[i].color = Color.gray;
            }
        }
        else
        {
            Close(false);
        }
    }

    private void AddButtonComponent(int index)
    {
        // The Button is added at runtime, so only the current day's gift is clickable.
        Button button = gifts[index].gameObject.AddComponent<Button>();
        button.onClick.AddListener(() => { OpenGift(); });
        button.transition = Selectable.Transition.SpriteSwap;
        SpriteState state = new SpriteState();
        state.highlightedSprite = giftFocusedImage;
        button.spriteState = state;
        Navigation nav = new Navigation();
        // Navigation mode None stops a controller from moving off the gift to other selectables.
        nav.mode = Navigation.Mode.None;
        button.navigation = nav;

        // The switch remembers the previous selection, which Close(true) restores later.
        EventSystemSelectedSwitch.Instance.SwitchTo(gifts[index].gameObject);
        gifts[index].gameObject.AddComponent<SelectionOnPointerEnter>();
        gifts[index].gameObject.AddComponent<TouchHighlightedColour>();
    }
    public void OpenGift()
    {
        lastOpenedTicks = UnbiasedTime.Instance.Now().Ticks;
        EncryptedPlayerPrefs.SetString("LGO", lastOpenedTicks.ToString());
        EncryptedPlayerPrefs.SetInt("CD", consecutiveDays);

        DateTime nextDay = UnbiasedTime.Instance.Now().AddDays(1);
        // The target is this time tomorrow, with its hour moved into 7 to 21. A claim at 23:30
        // targets 21:30 the next day, and one at 05:10 targets 07:10.
        if (21 - nextDay.Hour < 0)
        {
            nextDay = nextDay.AddHours(21 - nextDay.Hour);
        }

        if (nextDay.Hour - 7 < 0)
        {
            nextDay = nextDay.AddHours(7 - nextDay.Hour);
        }

        // The delay in seconds is measured from the same UnbiasedTime clock that produced nextDay.
        LocalNotification.SendNotification(1,
            (long)(nextDay - UnbiasedTime.Instance.Now()).TotalSeconds,
            LanguageManager.Instance.GetTextValue("HeroPanda.notificationcontenttitle"),
            LanguageManager.Instance.GetTextValue("HeroPanda.notificationcontenttext"),
            new Color32(50, 204, 155, 255),
            true,
            true,
            true,
            "app_icon",
            LocalNotification.NotificationExecuteMode.Inexact
        );

        LevelSelectorGUI infoGui = UnityEngine.Object.FindObjectOfType<LevelSelectorGUI>();
        // The index picks the reward. Indexes 0 to 4 pay 100, 200, 400, 800 and 1000 gold, and 5
        // and 6 pay 5 and 10 diamonds.
        switch (consecutiveDays)
        {
            case 0:
                infoGui.SetGold(100);
                amount.text = "100";
                coin.SetActive(true);
                break;
            case 1:
                infoGui.SetGold(200);
                amount.text = "200";
                coin.SetActive(true);
                break;
            case 2:
                infoGui.SetGold(400);
                amount.text = "400";
                coin.SetActive(true);
                break;
            case 3:
                infoGui.SetGold(800);
                amount.text = "800";
                coin.SetActive(true);
                break;
            case 4:
                infoGui.SetGold(1000);
                amount.text = "1000";
                coin.SetActive(true);
                break;
            case 5:
                infoGui.SetDiamonds(5);
                amount.text = "5";
                diamond.SetActive(true);
                break;
            case 6:
                infoGui.SetDiamonds(10);
                amount.text = "10";
                diamond.SetActive(true);
                break;
        }

        GetComponent<Animator>().SetTrigger("next");

        EventSystem.current.SetSelectedGameObject(closeButton);

        // The gift is greyed and its added Animator, Button and helpers are destroyed, so it can't
        // be claimed again. The scale is then reset to one.
        gifts[consecutiveDays].sprite = giftOpenImage;
        gifts[consecutiveDays].color = Color.gray;
        Destroy(gifts[consecutiveDays].gameObject.GetComponent<Animator>());
        Destroy(gifts[consecutiveDays].gameObject.GetComponent<Button>());

        Destroy(gifts[consecutiveDays].gameObject.GetComponent<SelectionOnPointerEnter>());
        Destroy(gifts[consecutiveDays].gameObject.GetComponent<TouchHighlightedColour>());
        gifts[consecutiveDays].transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Start passes false, so the selection switched in AddButtonComponent is only restored when
    /// the popup is closed with the default argument.
    /// </summary>
    public void Close(bool revert = true)
    {
        cameraMovingScript.enabled = true;
        gameObject.SetActive(false);
        if(revert)
            EventSystemSelectedSwitch.Instance.Revert();
    }

    private void Localize()
    {
        LanguageApi.Localize();
        title.text = LanguageManager.Instance.GetTextValue("HeroPanda.dailygift");
        comeBack.text = LanguageManager.Instance.GetTextValue("HeroPanda.comeback");
        closeText.text = LanguageManager.Instance.GetTextValue("HeroPanda.close");
    }
}
