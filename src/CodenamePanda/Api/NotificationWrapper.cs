/*
 * Picks the game's localization language at startup and posts a local notification when the player
 * has been away long enough. Start applies either the language saved through LanguageApi or, when
 * that is "None" or "ENG", one derived from the system language, which is then saved. It then
 * calls triggerNotification. That method reads the last-played Julian date for this device from
 * the local SQLite database and starts the Notify coroutine once the gap reaches daysToRun. Notify
 * shows download progress from the www request in a notification, and OnGUI shows the same
 * progress beside a Retry button.
 */
using System.Collections;
using SmartLocalization;
using UnityEngine;
using System.Collections.Generic;
using System;

namespace CodenamePanda.Api
{

    public class NotificationWrapper : MonoBehaviour
    {
        /// <summary>
        /// Compared against a difference of Julian day numbers, so it is measured in days and may
        /// be fractional, for example 1.5 for a day and a half.
        /// </summary>
        public double daysToRun; //number of days to run notification

        /// <summary>
        /// Shared by Notify, which creates and advances it, and OnGUI, which displays its progress.
        /// </summary>
        private WWW www;
        private LanguageManager thisLanguageManager;
        private LanguageApi LangApi = new LanguageApi();
        private String ingameLanguage = String.Empty; // retrive ingame language from Languague api

        Jalvivio.Security.AnoCrypt crypt = new Jalvivio.Security.AnoCrypt();
        /// <summary>
        /// Keeps its previous value when no player row is found, which is 0 until a row has been
        /// read.
        /// </summary>
        private double lastPlayedDate;                //last played date

        private void Start()
        {
            // Keeps the component alive across scene loads so a running Notify coroutine is not
            // stopped.
            DontDestroyOnLoad(this);   // don't destory this  component/script
            thisLanguageManager = LanguageManager.Instance;
            ingameLanguage = LangApi.getLanguage();
          
            #region init_pref
            // Treats "None" and "ENG" as unset. For example, a Slovak system switches to "sk-rSK"
            // and saves "Slovak". Any system language not listed falls back to English.
            if (ingameLanguage.Equals("None") || ingameLanguage.Equals("ENG"))     //first check ingame language has "None" if not set systeme language and save a new language pack
            {
                switch (Application.systemLanguage.ToString())
                {
                    case "Slovak":
                        thisLanguageManager.ChangeLanguage("sk-rSK");
                        LangApi.setLanguage("Slovak");
                        break;
                    case "Japanese":
                        thisLanguageManager.ChangeLanguage("ja-rJP");
                        LangApi.setLanguage("Japanese");
                        break;
                    case "Chinese":
                        thisLanguageManager.ChangeLanguage("zh-rCN");
                        LangApi.setLanguage("Chinese");
                        break;
                    case "English":
                        thisLanguageManager.ChangeLanguage("en");
                        LangApi.setLanguage("English");
                        break;
                    case "Spanish":
                        thisLanguageManager.ChangeLanguage("es");
                        LangApi.setLanguage("Spanish");
                        break;
                    case "German":
                        thisLanguageManager.ChangeLanguage("de");
                        LangApi.setLanguage("German");
                        break;
                    case "French":
                        thisLanguageManager.ChangeLanguage("fr");
                        LangApi.setLanguage("French");
                        break;
                    case "Portuguese":
                       thisLanguageManager.ChangeLanguage("pt-rBR");
                       LangApi.setLanguage("Portuguese");
                       break;
                    default:
                        thisLanguageManager.ChangeLanguage("en");
                        LangApi.setLanguage("English");
                        break;
                }
            }
            else //use ingame language pack
            {
                // Maps the saved language name to its pack code without saving again, and any
                // unknown name falls back to "en".
                switch (ingameLanguage)
                {
                    case "Slovak":
                        thisLanguageManager.ChangeLanguage("sk-rSK");
                        break;
                    case "Japanese":
                        thisLanguageManager.ChangeLanguage("ja-rJP");
                        break;
                    case "Chinese":
                        thisLanguageManager.ChangeLanguage("zh-rCN");
                        break;
                    case "English":
                        thisLanguageManager.ChangeLanguage("en");
                        break;
                    case "Spanish":
                        thisLanguageManager.ChangeLanguage("es");
                        break;
                    case "German":
                        thisLanguageManager.ChangeLanguage("de");
                        break;
                    case "French":
                        thisLanguageManager.ChangeLanguage("fr");
                        break;
                    case "Portuguese":
                        thisLanguageManager.ChangeLanguage("pt-rBR");
                        break;
                    default:
                        thisLanguageManager.ChangeLanguage("en");
                        break;
                }
            }
            #endregion
            // triggerNotification starts Notify only when the player has been away long enough.
            triggerNotification();
        }
          #region test_notify
        /// <summary>
        /// Every Notify call uses notification id 0, so each update replaces the same notification
        /// rather than adding a new one.
        /// </summary>
        IEnumerator Notify()
        {
            NotificationManager manager = NotificationManager.GetNotificationManager();
            NotificationCompat.Builder builder = new NotificationCompat.Builder();
            builder.SetContentTitle(thisLanguageManager.GetTextValue("HeroPanda.notificationcontenttitle"));
            builder.SetContentText(thisLanguageManager.GetTextValue("HeroPanda.notificationcontenttext"));
            builder.SetTicker(thisLanguageManager.GetTextValue("HeroPanda.notificationticker"));
            builder.SetSmallIcon(Notification.Icon.Error);
            // Indeterminate progress until the request reports real progress.
            builder.SetProgress(100, 0, true);
            manager.Notify(0, builder.Build());

            // Retry can start another Notify, so the request still held in the field is released
            // before it is replaced.
            if (www != null) www.Dispose();
            www = new WWW("https://studio.example/");
           
            
            
            // The loop also stops on an error, so the final notification is posted whether or not
            // the download succeeds.
            while (!www.isDone && www.error == null)
            {
                builder.SetProgress(100, (int)(www.progress * 100), false);
                builder.SetNumber((int)(www.progress * 100));
                manager.Notify(0, builder.Build());
                yield return new WaitForEndOfFrame();
            }

            Notification.Default defaults = Notification.Default.Sound | Notification.Default.Vibrate;
            builder.SetDefaults(defaults);
           builder.SetTicker(thisLanguageManager.GetTextValue("HeroPanda.notificationticker"));
            builder.SetContentText(thisLanguageManager.GetTextValue("HeroPanda.notificationcontenttext"));
            builder.SetContentIntent(null);
            // A zero maximum with indeterminate set to false removes the progress bar from the
            // final notification.
            builder.SetProgress(0, 0, false);
            manager.Notify(0, builder.Build());
        }
        #endregion
        #region gui_test
        void OnGUI()
        {
            if (www != null)
            {
                GUILayout.Label(www.progress.ToString());
            }

            // Retry reruns the database check, so a notification is posted again only while the
            // player is still past the threshold.
            if (GUILayout.Button("Retry", GUILayout.Width(256f), GUILayout.Height(256f)))
            {
                triggerNotification();
            }
            GUILayout.Label(Time.time.ToString());
        }
        #endregion

        #region local_db
        private void triggerNotification()
        {

            SqliteDatabase db = new SqliteDatabase("config.db"); //open database with cn
            // The lookup key is the encrypted device id, so stored rows must have been written
            // with the same encryption.
            string guid = crypt.Encrypt(SystemInfo.deviceUniqueIdentifier);     //get deviceid
            // Embedded double quotes are doubled so the guid cannot close the quoted literal, and
            // LIMIT 1 means the loop below runs at most once.
            String sql = "SELECT * FROM `player` WHERE guid = \"" + guid.Replace("\"", "\"\"") + "\" LIMIT 1 "; //get the player row, limit 1
            DataTable table = db.ExecuteQuery(sql);
            if (table.Rows.Count != 0)
            {
                foreach (DataRow row in table.Rows)
                {
                   // The cast requires the column to hold a double, which is expected to be a
                   // Julian day like the one computed below.
                   lastPlayedDate = (double)row["lastplayed"]; //get lastranDate 

                }
            }

            JulianDay jd = new JulianDay();                                        // create instance of class calculate julian date 
                double currentJulianDate = jd.getJulianDay(System.DateTime.Now); // get current date in julian

                // With no row read, lastPlayedDate is 0, so the gap equals the whole current
                // Julian day number and the notification fires for any smaller daysToRun.
                if ((currentJulianDate - lastPlayedDate) >= daysToRun) //trigger notification  if  difference is >= n days
                {
                    StartCoroutine(Notify());
                }
        }
        #endregion
    }
}
