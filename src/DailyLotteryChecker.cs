/*
 * The streak count (CD) and last open time (LGO) are read from EncryptedPlayerPrefs using the
 * local DateTime.Now clock. A missing time is seeded as yesterday, and Open records the current
 * time and raises the count.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DailyLotteryChecker : MonoBehaviour
{
    long lastOpenedTicks;
    int remaining;
    int waitSeconds;
    int consecutiveDays;

    private static bool open = true;

    // Use this for initialization
    public void Start()
    {
        consecutiveDays = EncryptedPlayerPrefs.GetInt("CD", 0);
        if (EncryptedPlayerPrefs.HasKey("LGO"))
            lastOpenedTicks = long.Parse(EncryptedPlayerPrefs.GetString("LGO"));
        else
        {
            // A seed of yesterday makes a first-time check fall on the consecutive-day date.
            lastOpenedTicks = DateTime.Now.AddDays(-1).Ticks;
            EncryptedPlayerPrefs.SetString("LGO", lastOpenedTicks.ToString());
        }


        DateTime lastOpened = new DateTime(lastOpenedTicks);
        
        if (lastOpened.Date.Equals(DateTime.Now.AddDays(-1).Date))
        {
            
        }
        else if (lastOpened.Date < DateTime.Now.AddDays(-1).Date)
        {
            
        }
    }

    public void Open()
    {
        lastOpenedTicks = DateTime.Now.Ticks;
        EncryptedPlayerPrefs.SetString("LGO", lastOpenedTicks.ToString());
        // The count grows without the modulo 7 wrap that DailyLottery applies to the same CD key.
        consecutiveDays++;
        EncryptedPlayerPrefs.SetInt("CD", consecutiveDays);
    }
}
