/*
 * Settings popup for sound, music, graphics quality and language. Start caches the scene lights
 * and the SpecialEffect-tagged objects, finds the flag index of the loaded language and sets the
 * toggles from commonConfig and PlayerPrefs. The toggle handlers write each choice to PlayerPrefs,
 * and sound and music also go to commonConfig. ToggleGfx applies its choice to the objects cached
 * in Start. ChangeLanguage cycles through eight languages and relabels every text it holds.
 */
using System;
using CodenamePanda;
using CodenamePanda.Api;
using CodenamePanda.Main;
using SmartLocalization;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class Settings : View
{
	public Sprite[] flags;

    public RawImage title;

	public Image languageButton;

	public Text musicLabel;

	public Text soundLabel;

	public Text languageLabel;

    public RawImage titleQuit;

    public Text yesLabel;

    public Text noLabel;
    public Text rateLabel;

	public Toggle musicToggle;

	public Toggle soundToggle;

	public Toggle gfxToggle;

	public GameObject[] otherPopups; // Od kazdeho okna, ktore je otvorene

	/// <summary>
	/// Index into both flags and the Language enum. It stays 0 when the loaded language matches
	/// none of the checks in Start.
	/// </summary>
	private int lang = 0;
	private string ingameLanguage = "None";

    [Inject]
    public ICommonConfig commonConfig { get; set; }

	private Light[] gameLights;
	private GameObject[] specials;

    protected override void Start ()
	{
        base.Start();

	    // Both searches return only objects that are active when Start runs, so ToggleGfx never
	    // reaches anything added or inactive at that time.
	    gameLights = FindObjectsOfType<Light>();
	    specials = GameObject.FindGameObjectsWithTag("SpecialEffect");

	    LanguageApi.Localize();

		ingameLanguage = LanguageManager.Instance.LoadedLanguage;

		if (ingameLanguage.Equals (LanguageApi.SLOVAK)) {
			lang = (int)Language.SLOVAK;
		} else if (ingameLanguage.Equals (LanguageApi.JAPANESE)) {
			lang = (int)Language.JAPANESE;
		} else if (ingameLanguage.Equals (LanguageApi.CHINESE)) {
			lang = (int)Language.CHINESE;
		} else if (ingameLanguage.Equals (LanguageApi.ENGLISH)) {
			lang = (int)Language.ENGLISH;
		} else if (ingameLanguage.Equals (LanguageApi.SPANISH)) {
			lang = (int)Language.SPANISH;
		} else if (ingameLanguage.Equals (LanguageApi.GERMAN)) {
			lang = (int)Language.GERMAN;
		} else if (ingameLanguage.Equals (LanguageApi.FRENCH)) {
			lang = (int)Language.FRENCH;
		} else if (ingameLanguage.Equals (LanguageApi.PORTUGUESE)) {
			lang = (int)Language.PORTUGUESE;
		}

		languageButton.sprite = flags [lang];

		soundToggle.isOn = commonConfig.soundsOn;
		musicToggle.isOn = commonConfig.musicOn;
	    // Graphics default to on when the key was never saved.
	    gfxToggle.isOn = PlayerPrefs.GetInt("gfxOn", 1) != 0;

		// Start leaves yesLabel, noLabel and titleQuit unchanged; only ChangeLanguage writes them.
		soundLabel.text = LanguageManager.Instance.GetTextValue ("HeroPanda.sound");
		musicLabel.text = LanguageManager.Instance.GetTextValue ("HeroPanda.music");
		languageLabel.text = LanguageManager.Instance.GetTextValue ("HeroPanda.language");
		title.texture = LanguageManager.Instance.GetTexture ("HeroPanda.settingstexture");
        rateLabel.text = LanguageManager.Instance.GetTextValue ("HeroPanda.rateus");
	}

    public void Close(SmoothMousePan smp)
    {
        // Panning returns only when no popup in otherPopups is still active.
        smp.enabled = true;
        for (int i = 0; i < otherPopups.Length; i++)
        {
            if (otherPopups[i].activeInHierarchy)
            {
                smp.enabled = false;
                break;
            }
        }

        gameObject.SetActive(false);
        Singleton<EventSystemSelectedSwitch>.Instance.Revert();
	}

	public void ToggleSound(bool isOn)
	{
	    PlayerPrefs.SetInt("soundsOn", isOn ? 1 : 0);
        commonConfig.soundsOn = isOn;
	}

	public void ToggleMusic(bool isOn)
	{
	    PlayerPrefs.SetInt("musicOn", isOn ? 1 : 0);
        commonConfig.musicOn = isOn;
	    if (isOn)
	    {
	        BGMusic.Instance.StartMusic();
	    }
	    else
	    {
            BGMusic.Instance.StopMusic();
	    }
	}

    public void ToggleGfx(bool isOn)
    {
	    if (!isOn)
	    {
	        // Off removes shadows and hides the special effects; on gives soft shadows and shows
	        // them again.
	        foreach (var light in gameLights)
	        {
                light.shadows = LightShadows.None;
	        }
	        foreach (var special in specials)
	        {
				special.SetActive(false);
	        }
	    } else {
            foreach (var light in gameLights)
            {
                light.shadows = LightShadows.Soft;
            }
	        foreach (var special in specials)
	        {
				special.SetActive(true);
			}
	    }
	    // Saved as 1 or 0, which Start reads back.
	    PlayerPrefs.SetInt("gfxOn", isOn ? 1 : 0);
    }

    public void Rate()
    {
        UniRate.Instance.RateIfNetworkAvailable();
    }

	public void ChangeLanguage()
	{
		// Steps to the next of eight indices, wrapping 7 to 0. flags therefore needs at least
		// eight sprites in enum order.
		lang = (lang + 1) % 8;
		languageButton.sprite = flags [lang];
		
		// The index is turned back into a Language name. That name picks both the language for the
		// manager and the one saved through LanguageApi. A name outside the cases falls back to
		// English without saving it.
		switch (Enum.GetName (typeof(Language), lang)) {
		case "SLOVAK": LanguageManager.Instance.ChangeLanguage(LanguageApi.SLOVAK); new LanguageApi().setLanguage("Slovak"); break;
		case "JAPANESE": LanguageManager.Instance.ChangeLanguage(LanguageApi.JAPANESE); new LanguageApi().setLanguage("Japanese"); break;
		case "CHINESE": LanguageManager.Instance.ChangeLanguage(LanguageApi.CHINESE); new LanguageApi().setLanguage("Chinese"); break;
		case "ENGLISH": LanguageManager.Instance.ChangeLanguage(LanguageApi.ENGLISH); new LanguageApi().setLanguage("English"); break;
		case "GERMAN": LanguageManager.Instance.ChangeLanguage(LanguageApi.GERMAN); new LanguageApi().setLanguage("German"); break;
		case "FRENCH": LanguageManager.Instance.ChangeLanguage(LanguageApi.FRENCH); new LanguageApi().setLanguage("French"); break;
		case "SPANISH": LanguageManager.Instance.ChangeLanguage(LanguageApi.SPANISH); new LanguageApi().setLanguage("Spanish"); break;
		case "PORTUGUESE": LanguageManager.Instance.ChangeLanguage(LanguageApi.PORTUGUESE); new LanguageApi().setLanguage("Portuguese"); break;
		default: LanguageManager.Instance.ChangeLanguage(LanguageApi.ENGLISH); break;
		}

		soundLabel.text = LanguageManager.Instance.GetTextValue ("HeroPanda.sound");
		musicLabel.text = LanguageManager.Instance.GetTextValue ("HeroPanda.music");
		languageLabel.text = LanguageManager.Instance.GetTextValue ("HeroPanda.language");
		title.texture = LanguageManager.Instance.GetTexture ("HeroPanda.settingstexture");
		// Also relabels the yes and no texts and the quit title held here.
		yesLabel.text = LanguageManager.Instance.GetTextValue ("HeroPanda.yes");
		noLabel.text = LanguageManager.Instance.GetTextValue ("HeroPanda.no");
        rateLabel.text = LanguageManager.Instance.GetTextValue ("HeroPanda.rateus");
        titleQuit.texture = LanguageManager.Instance.GetTexture ("HeroPanda.wanttoquit");
	}
}
