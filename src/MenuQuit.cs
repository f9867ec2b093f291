/*
 * Quit-confirmation popup: Start localizes the yes and no labels and the title texture, Quit exits
 * the application, and Close hides the popup.
 */
using SmartLocalization;
using CodenamePanda.Api;
using UnityEngine;
using UnityEngine.UI;

public class MenuQuit : MonoBehaviour
{
    public GameObject[] otherPopups; // Od kazdeho okna, ktore je otvorene
    public RawImage title;
    public Text no;
    public Text yes;

    void Start()
    {
        LanguageApi.Localize();

        yes.text = LanguageManager.Instance.GetTextValue("HeroPanda.yes");
        no.text = LanguageManager.Instance.GetTextValue("HeroPanda.no");
        title.texture = LanguageManager.Instance.GetTexture("HeroPanda.wanttoquit");
    }

	public void Quit(){
        Application.Quit();
	}

	public void Close(SmoothMousePan smp)
    {
        smp.enabled = true;
        // Map panning comes back only if no popup in otherPopups is still active; the first active
        // one found keeps it off.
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
}
