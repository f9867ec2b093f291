/*
 * Runs a cup shell game. Init picks one prize per cup. StartGame charges diamonds and drops the
 * cups. Next counts calls, one per finished cup tween: it attaches the prizes to the cups, starts
 * each random swap and finally unlocks the cups for picking. SelectPrize lifts the chosen cup and
 * grants its prize through the collectables model. cups, prizeObjects and selectedPrizes share
 * indices, so the prize under a picked cup is selectedPrizes at that cup's index.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using SmartLocalization;
using UnityEngine.UI;
using CodenamePanda.Api;
using Jalvivio.Security;
using System.Security.Cryptography;
using UnityEngine.EventSystems;
using System.Data;

namespace CodenamePanda.UI
{
    /// <summary>
    /// Starts the game flow by calling Init on the injected view once the mediator is registered.
    /// </summary>
    public class ShellGameMediator : Mediator
    {
        [Inject]
        public ShellGameView view { get; set; }

        public override void OnRegister()
        {
            view.Init();
        }

        public override void OnRemove()
        {
        }
    }


    public class ShellGameView : View
    {
        [Inject]
        public ICollectablesModel collectablesModel { get; set; }
        [Inject]
        public ICommonConfig commonConfig { get; set; }

        /// <summary>
        /// Prize pools by tier: slot 0 draws from prizesLow, slot 1 from prizesHigh (or prizesMid
        /// as a fallback) and slot 2 from prizesMid.
        /// </summary>
        public List<Prize> prizesHigh;
        public List<Prize> prizesMid;
        public List<Prize> prizesLow;
        [Range(1, 30)]
        public int shuffles = 15;
        /// <summary>
        /// durationStart is the fall time and the length of the early swaps; Next moves swap
        /// lengths toward durationEnd by durationCurve, evaluated at the fraction of swaps still to
        /// go.
        /// </summary>
        public float durationStart;
        public float durationEnd;
        public AnimationCurve durationCurve;
        public AnimationCurve curveShuffle;
        public AnimationCurve curveFall;

        public EasyTween[] cups;
        public Transform[] prizeObjects;
        public GameObject[] StartButtons;
        public GameObject OKbutton;
        public GameObject pickOne;
        [Header("Localizable Texts")]
        public Text title;
        public Text shuffle;
        public Text noThanks;
        public Text pick;


        /// <summary>
        /// Countdown of expected tween completions, set in StartGame and read by Next.
        /// </summary>
        private int shuffleEvents;
        /// <summary>
        /// Diamonds deducted by StartGame.
        /// </summary>
        private int price = 3;
        private int m, n; //ids of swapping cups

        private Prize[] selectedPrizes;

        //prepare prizes and set max one rare
        public void Init()
        {
            Localize();

            // Slots 0 to 2 are filled below, so prizeObjects needs at least three entries.
            selectedPrizes = new Prize[prizeObjects.Length];

            //first is always common
            selectedPrizes[0] = prizesLow[UnityEngine.Random.Range(0, prizesLow.Count)];
            prizeObjects[0].GetComponentInChildren<Image>().sprite = selectedPrizes[0].image;

            // Every items row for the current world level with detonator, shield or tnt set to 1
            // adds 0, 1 or 2 to except, tying prizesHigh positions 0, 1 and 2 to those columns.
            var database = new SqliteDatabase("config.db");
            var query = "SELECT * FROM `items` WHERE level = \"" + GameWorldLevel.currentWorldLevel + "\"";
            DataTable result = database.ExecuteQuery(query);
            var except = new List<int>();
            foreach (DataRow row in result.Rows)
            {
                if ((int)row["detonator"] == 1)
                {
                    except.Add(0);
                }
                if ((int)row["shield"] == 1)
                {
                    except.Add(1);
                }
                if ((int)row["tnt"] == 1)
                {
                    except.Add(2);
                }
            }
            // Example: one row with detonator=1 and tnt=1 gives except {0, 2}; count 2 is below 3,
            // so with three high prizes the pick is always position 1. Repeats from several rows
            // also add to the count.
            if (except.Count < 3)
            { 
                selectedPrizes[1] = prizesHigh[RandomExtension.RandomRangeExcept(0,prizesHigh.Count,except)];
            }
            else
            {//if nothing is available pick from mid
                selectedPrizes[1] = prizesMid[UnityEngine.Random.Range(0, prizesMid.Count)];
            }
            prizeObjects[1].GetComponentInChildren<Image>().sprite = selectedPrizes[1].image;

            selectedPrizes[2] = prizesMid[UnityEngine.Random.Range(0, prizesMid.Count)];
            prizeObjects[2].GetComponentInChildren<Image>().sprite = selectedPrizes[2].image;
        }
        //set spinning animation
        public void StartGame()
        {
            for (int i = 0; i < StartButtons.Length; i++)
            {
                StartButtons[i].SetActive(false);
            }

            // Writes the new diamond total into the player table, encrypted with AnoCrypt, with
            // single quotes doubled for the SQL literal.
            commonConfig.playerDiamonds -= price;
            var database = new SqliteDatabase("config.db");
            var query = "UPDATE 'player' SET diamond='" + (new AnoCrypt().Encrypt(commonConfig.playerDiamonds.ToString()) ?? "").Replace("'", "''") + "' WHERE level_completed != \"\"";
            database.ExecuteNonQuery(query);

            // Counter budget: 3 for the cups' fall plus 2 per swap, since each swap moves two
            // cups; with shuffles = 15 it starts at 33.
            shuffleEvents = shuffles * 2 + 3;
            for (int i = 0; i < cups.Length; i++)
            {
                // Each cup drops 110 units over durationStart; these fall tweens produce the first
                // Next calls.
                cups[i].SetAnimationPosition(cups[i].rectTransform.anchoredPosition, cups[i].rectTransform.anchoredPosition - new Vector2(0, 110), curveFall, curveFall);
                cups[i].SetAnimationDuration(durationStart);
                cups[i].OpenCloseObjectAnimation();
            }
        }
        //start appear animation and close animation of other
        public void SelectPrize(int index)
        {
            OKbutton.SetActive(true);

            // Lifts the picked cup 110 units and tilts it 20 degrees, revealing the prize left in
            // place when shuffling ended.
            cups[index].SetAnimationPosition(cups[index].rectTransform.anchoredPosition, cups[index].rectTransform.anchoredPosition + new Vector2(0, 110), curveShuffle, curveShuffle);
            cups[index].SetAnimationRotation(cups[index].rectTransform.localEulerAngles, cups[index].rectTransform.localEulerAngles + new Vector3(0, 0, -20), curveShuffle, curveShuffle);
            // If this tween also reaches Next, the counter only goes below zero, which no branch
            // there acts on.
            cups[index].OpenCloseObjectAnimation();
            for (int i = 0; i < cups.Length; i++) { cups[i].gameObject.GetComponent<Button>().interactable = false; }//no interactions with buttons

            // Moves focus to OK so controller and keyboard users can confirm.
            EventSystem.current.SetSelectedGameObject(OKbutton);

            // Coins collect GOLD_ITEM twice; every other kind collects its matching item once.
            // Prizes stay parented to their own cups through every swap, so index selects the
            // right prize.
            switch (selectedPrizes[index].kind)
            {
                case Prize.PrizeType.coins: {
                        collectablesModel.Collect(CollectableType.GOLD_ITEM);
                        collectablesModel.Collect(CollectableType.GOLD_ITEM);
                    } break;
                case Prize.PrizeType.plus_speed:
                    {
                        collectablesModel.Collect(CollectableType.SPEED_ITEM);
                    } break;
                case Prize.PrizeType.plus_flame: 
                    {
                        collectablesModel.Collect(CollectableType.FLAME_ITEM);
                    }break;
                case Prize.PrizeType.plus_bomb: 
                    {
                        collectablesModel.Collect(CollectableType.BOMB_ITEM);
                    }break;

                case Prize.PrizeType.tnt: 
                    {
                        collectablesModel.Collect(CollectableType.TNT_ITEM);
                    } break;
                case Prize.PrizeType.detonator: 
                    {
                        collectablesModel.Collect(CollectableType.DETONATOR_ITEM);
                    } break;
                case Prize.PrizeType.shield: 
                    {
                        collectablesModel.Collect(CollectableType.SHIELD_ITEM);
                    } break;
            }
        }

        /// <summary>
        /// Both cups tween to each other's current positions with the same duration, so they finish
        /// together.
        /// </summary>
        void Swap(EasyTween item1, EasyTween item2, float duration)
        {
            item1.SetAnimationDuration(duration);
            item1.SetAnimationPosition(item1.rectTransform.anchoredPosition, item2.rectTransform.anchoredPosition, curveShuffle, curveShuffle);
            item1.OpenCloseObjectAnimation();
            item2.SetAnimationDuration(duration);
            item2.SetAnimationPosition(item2.rectTransform.anchoredPosition, item1.rectTransform.anchoredPosition, curveShuffle, curveShuffle);
            item2.OpenCloseObjectAnimation();
        }

        public void Next()//called by spinning objects from parrent
        {
            // Trace with shuffles = 15, starting at 33: 32 does nothing and 31 parents the prizes
            // into the cups. 30, 28 … 2 each start a swap, and the odd values between them wait
            // for the swap's second tween. 0 unlocks picking.
            shuffleEvents--;
            if (shuffleEvents <= 2 * shuffles)//swaps
            {
                if (shuffleEvents > 0 && shuffleEvents % 2 == 0)
                {
                    m = UnityEngine.Random.Range(0, cups.Length);
                    // Draws a second cup distinct from m; this needs at least two cups, or the
                    // loop would not end.
                    n = UnityEngine.Random.Range(0, cups.Length); while (n == m) { n = UnityEngine.Random.Range(0, cups.Length); }
                    // Example: at 30 of 30 the curve is read at 1, giving durationStart for a
                    // curve ending at 1; at 6 it is read at 0.2, closer to durationEnd.
                    float duration = Mathf.Lerp(durationEnd, durationStart, durationCurve.Evaluate((float)shuffleEvents / (float)(shuffles * 2)));
                    Swap(cups[m], cups[n], duration);
                }
                else if (shuffleEvents == 0)
                {
                    // End re-enables the cups, then the prizes are released so they stay at their
                    // cups' final spots.
                    End();
                    ParentItemsToCups(false);
                }
            }
            else if (shuffleEvents == 2 * shuffles + 1)
            {
                ParentItemsToCups(true);
            }
        }

        /// <summary>
        /// Prize i always goes with cup i. Keeping world positions avoids any visible jump, and
        /// sibling index 0 draws each prize before its new siblings, behind the cup graphics.
        /// </summary>
        void ParentItemsToCups(bool parented)
        {
            if (parented)
            {
                for (int i = 0; i < this.prizeObjects.Length; i++)
                {
                    this.prizeObjects[i].SetParent(cups[i].transform, true);
                    this.prizeObjects[i].SetSiblingIndex(0);
                }
            }
            else
            {
                for (int i = 0; i < this.prizeObjects.Length; i++)
                {
                    // Moves the prizes to the cups' parent at their current positions, so a lifted
                    // cup leaves its prize behind.
                    this.prizeObjects[i].SetParent(cups[i].transform.parent, true);
                    this.prizeObjects[i].SetSiblingIndex(0);
                }
            }
        }

        void End()//show items, buttons and feedback
        {
            // Unlocks every cup for picking.
            for (int i = 0; i < cups.Length; i++)
            { cups[i].gameObject.GetComponent<Button>().interactable = true; }

            pickOne.SetActive(true);

            //select first (for controller/keyboard support)
            if (Mathf.Approximately(cups[0].rectTransform.anchoredPosition.x, 0))
            {
                // Focuses whichever of the first three cups ended at x = 0; if none sits there,
                // focus is left unchanged.
                EventSystem.current.SetSelectedGameObject(cups[0].gameObject);
            }
            else if (Mathf.Approximately(cups[1].rectTransform.anchoredPosition.x, 0))
            {
                EventSystem.current.SetSelectedGameObject(cups[1].gameObject);
            }
            else if (Mathf.Approximately(cups[2].rectTransform.anchoredPosition.x, 0))
            {
                EventSystem.current.SetSelectedGameObject(cups[2].gameObject);
            }
        }
        /// <summary>
        /// Calls LanguageApi.Localize first, then fills the four texts from the language manager by
        /// key.
        /// </summary>
        private void Localize()
        {
            LanguageApi.Localize();

            title.text = LanguageManager.Instance.GetTextValue("HeroPanda.lottery");
            shuffle.text = LanguageManager.Instance.GetTextValue("HeroPanda.shuffle");
            noThanks.text = LanguageManager.Instance.GetTextValue("HeroPanda.nothanks");
            pick.text = LanguageManager.Instance.GetTextValue("HeroPanda.pickone");
        }
        
    }


    public static class RandomExtension
    {
        /// <summary>
        /// Redraws from [from, to), upper bound exclusive as Random.Range does for ints, until the
        /// value is not in except. At least one value in the range must lie outside except, or the
        /// loop never ends. Example: 0, 3 and {0, 2} always return 1.
        /// </summary>
        public static int RandomRangeExcept(int from, int to, List<int> except)
        {
            int r = UnityEngine.Random.Range(from, to);
            while (except.Contains(r))
            {
                r = UnityEngine.Random.Range(from, to);
            }
            return r;
        }
    }
}
