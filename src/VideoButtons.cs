/*
 * Offers rewarded video ads for gold or diamonds from a popup. Activate reveals both ad buttons
 * only when the "rewardedVideo" placement is ready and the device is not detected as Android TV.
 * Each Show call registers a result callback. A finished video adds the reward to the shared
 * config, writes the encrypted new total to the player table, and sets static GameWorldLevel
 * fields so the prize can be shown later. Every result, finished or not, dispatches QUIT_TO_MENU
 * through the UiPopUpView on the same object.
 */
using Jalvivio.Security;
using Assets.CodenamePanda.Scripts.API;
using CodenamePanda;
using CodenamePanda.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using CodenamePanda.UI;

public class VideoButtons : MonoBehaviour {

	public GameObject videoGold;
	public GameObject videoDiamonds;
    public void Activate()
    {
        AndroidTvDetection tvDetection = new AndroidTvDetection();
        // Buttons are never hidden here; if no ad is ready, they keep whatever active state they
        // already had.
        if (Advertisement.IsReady("rewardedVideo") && !tvDetection.IsAndroidTv())
        {
            videoGold.SetActive(true);
            videoDiamonds.SetActive(true);
        }  
    }


    public void ShowAdGold()
    {
        var options = new ShowOptions { resultCallback = resultCoins };
        Advertisement.Show("rewardedVideo",options);
    }

    public void ShowAdDiamond()
    {
        var options = new ShowOptions { resultCallback = resultDiamonds };
        Advertisement.Show("rewardedVideo", options);
    }

    private void resultCoins(ShowResult result)
    {
        UiPopUpView view = GetComponent<UiPopUpView>();
        if (result == ShowResult.Finished)
        {
            view.commonConfig.playerGold += 500;
            SqliteDatabase dbConnection = new SqliteDatabase("config.db");
            // Doubling single quotes lets the encrypted text sit inside the quoted SQL literal.
            string query = "UPDATE 'player' SET gold='" + new AnoCrypt().Encrypt(view.commonConfig.playerGold.ToString()).Replace("'", "''")  + "' WHERE level_completed != \"\"";
            dbConnection.ExecuteNonQuery(query);
            // For example, a finished gold ad leaves videoPrize at 500, videoPrizeCurrency at Gold
            // and showVideoPrize true for the menu to read.
            GameWorldLevel.videoPrize = 500;
            GameWorldLevel.videoPrizeCurrency = Currency.Gold;
            GameWorldLevel.showVideoPrize = true;
        }
        // This runs for skipped and failed results too, so the popup always returns to the menu.
        view.gameActionSignal.Dispatch(UiPopUpView.PushButton.QUIT_TO_MENU, null);
    }
    private void resultDiamonds(ShowResult result)
    {
        UiPopUpView view = GetComponent<UiPopUpView>();
        if (result == ShowResult.Finished)
        {
            view.commonConfig.playerDiamonds += 5;
            SqliteDatabase dbConnection = new SqliteDatabase("config.db");
            string query = "UPDATE 'player' SET diamond='" + new AnoCrypt().Encrypt(view.commonConfig.playerDiamonds.ToString()).Replace("'", "''") + "' WHERE level_completed != \"\"";
            dbConnection.ExecuteNonQuery(query);
            GameWorldLevel.videoPrize = 5;
            GameWorldLevel.videoPrizeCurrency = Currency.Diamond;
            GameWorldLevel.showVideoPrize = true;
        }
        GetComponent<UiPopUpView>().gameActionSignal.Dispatch(UiPopUpView.PushButton.QUIT_TO_MENU, null);
    }
}
