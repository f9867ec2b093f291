/*
 * Detects the player entering an item's trigger and dispatches the item type to its mediator. For
 * TNT, detonator and shield items it shows that item's tutorial once, using the wasShown flag in
 * the tutorials table of config.db to remember this across sessions.
 */
using CodenamePanda.UI;
using CodenamePanda.Api;
using System;
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace CodenamePanda.Game
{
    public class CollectableView : View
    {
        public CollectableType collectableType;
        public GameObject itemObject;
        private GameObject cube;
        private UiPopUpView popUpObject;

        public Signal<CollectableType> collectItemSignal = new Signal<CollectableType>();
        public Signal destroyItemSignal = new Signal();

        public void Init()
        {
            // Assumes the item has at least one child; that first child is the part
            // DestroyableCubeMediator activates when the covering cube breaks.
            itemObject = gameObject.transform.GetChild(0).gameObject ;

            popUpObject = UnityEngine.Object.FindObjectOfType<UiPopUpView>();
             
        }

        void OnTriggerEnter(Collider collider)
        {
            // The collect signal goes out first. Its handler destroys this object, but destruction
            // takes effect only at the end of the frame, so the database work below still runs.
            if (collider.tag.Equals("Player"))
            {
                    collectItemSignal.Dispatch(collectableType);

                    SqliteDatabase database = new SqliteDatabase("config.db");
                    string sql = string.Empty;

                    // tnt item
                    if (collectableType == CollectableType.TNT_ITEM)
                    {
                        sql = "SELECT * FROM `tutorials` WHERE level = 'tnt'";
                        DataTable dataTableTutorials = database.ExecuteQuery(sql);
                        
                        // Requires a tutorials row for this level key, and the wasShown column
                        // must come back boxed as an int, or the cast throws.
                        DataRow row = dataTableTutorials.Rows[0];

                        int wasShown = (int)row["wasShown"];

                        // Showing the tutorial and then setting wasShown to 1 makes later pickups
                        // of the same type skip it, in later sessions too.
                        if (wasShown == 0)
                        {
                            popUpObject.ShowTutorialFor("tnt");

                            sql = "UPDATE tutorials SET wasShown = 1 WHERE level = 'tnt'";
                            database.ExecuteNonQuery(sql);
                        }
                    } else if (collectableType == CollectableType.DETONATOR_ITEM)
                    {
                        // Same check as the TNT branch, keyed on 'detonator'.
                        sql = "SELECT * FROM `tutorials` WHERE level = 'detonator'";
                        DataTable dataTableTutorials = database.ExecuteQuery(sql);

                        DataRow row = dataTableTutorials.Rows[0];

                        int wasShown = (int)row["wasShown"];

                        if (wasShown == 0)
                        {
                            popUpObject.ShowTutorialFor("detonator");

                            sql = "UPDATE tutorials SET wasShown = 1 WHERE level = 'detonator'";
                            database.ExecuteNonQuery(sql);
                        }
                    } else if (collectableType == CollectableType.SHIELD_ITEM)
                    {
                        sql = "SELECT * FROM `tutorials` WHERE level = 'shield'";
                        DataTable dataTableTutorials = database.ExecuteQuery(sql);

                        DataRow row = dataTableTutorials.Rows[0];

                        int wasShown = (int)row["wasShown"];

                        if (wasShown == 0)
                        {
                            popUpObject.ShowTutorialFor("shield");

                            sql = "UPDATE tutorials SET wasShown = 1 WHERE level = 'shield'";
                            database.ExecuteNonQuery(sql);
                        }
                    } else
                    {
                        sql = string.Empty;
                    }
                    
                
            }
        }
    }
}
