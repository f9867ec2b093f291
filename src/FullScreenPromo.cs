using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class FullScreenPromo : MonoBehaviour {

    public string Link_Android;
    public string Link_ios;
    public GameObject popup;

    public string DB_Entry;

    public Text tryOut_ToTranslate;

	private Dictionary<string, string> translation = new Dictionary<string, string>()
	{
		{"Slovak","Vyskúšaj"},{"Japanese","試してみる"},{"Chinese","试用"},{"English","Try out"},{"Spanish","Probar"},{"German","Ausprobieren"},
		{"French","Essayez"},{"Portuguese","Tente"}
	};

	PadController padC = new PadController(); 
	
    void Start() 
	{
		padC.Start();
		if(padC.PadCount() > 0)
			return;
        if (Application.internetReachability == NetworkReachability.NotReachable)
            return;
        
        int times = PlayerPrefs.GetInt(DB_Entry, 0);//load times
        if (times >= 2)
            return;

        if (PlayerPrefs.HasKey(DB_Entry+"_Seen"))//load last date
        {

            System.DateTime lastDate = System.Convert.ToDateTime(PlayerPrefs.GetString(DB_Entry + "_Seen"), System.Globalization.CultureInfo.InvariantCulture);
            int daysPassed = GetDaysPassed(lastDate);
            if (daysPassed < 1)
                return;
        }

		returnsToMenuCount++;
		if(returnsToMenuCount == 2)
        	Open();//open panel


    }

    int GetDaysPassed(System.DateTime lastDate)
    {
        System.DateTime now = System.DateTime.Now;
        System.TimeSpan diff = now.Subtract(lastDate);//difference
        return (int)diff.TotalDays;//return days
    }



    public void OpenLink()
    {
#if UNITY_ANDROID
        Application.OpenURL(this.Link_Android);
#elif UNITY_IOS
        Application.OpenURL(this.Link_ios);
#else

#endif

	}

	private static int returnsToMenuCount = -1;
    
    public void Open()
    {
        int times = PlayerPrefs.GetInt(DB_Entry, 0) + 1;
        PlayerPrefs.SetInt(DB_Entry, times);//save times

        System.DateTime now = System.DateTime.Now;
        PlayerPrefs.SetString(DB_Entry + "_Seen", now.ToString(System.Globalization.CultureInfo.InvariantCulture));//save last date

        FindObjectOfType<PromoController>().enabled = false;

        GetComponent<Image>().enabled = true;
        popup.SetActive(true);
    }

    public void Close()
    {
        GetComponent<Image>().enabled = false;
        popup.SetActive(false);
    }
}
