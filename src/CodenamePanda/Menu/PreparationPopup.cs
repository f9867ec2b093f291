/*
 * Runs the pre-level popup where the player buys extra hearts and power with gold and one-off
 * boosts with diamonds before starting a level. Open must run first: it stores the world and
 * level, resets the choices to one heart and one power pip, draws the pips and caches the
 * animators and audio source that Play needs. The plus and minus handlers move currentHealth and
 * currentPower and mirror them into GameWorldLevel, and UpdatePrice turns the choices into costs.
 * Play checks both costs against commonConfig. It then either deducts, saves, dispatches the level
 * and loads the loading scene, or wiggles the currencies that are short.
 */
using Jalvivio.Security;
using Assets.CodenamePanda.Scripts.API;
using UnityEngine.SceneManagement;
using CodenamePanda.Api;
using SmartLocalization;
using UnityEngine;
using strange.extensions.mediation.impl;
using UnityEngine.UI;

namespace CodenamePanda.Menu
{
    public class PreparationPopup : View
    {
        /// <summary>
        /// Assigned from the signal passed to Open; Play dispatches the chosen level file and
        /// choices through it.
        /// </summary>
        public GameWorldLevelSignal gameWorldLevelSignal;

        /// <summary>
        /// Close checks these: while any of them is still active, map panning stays disabled.
        /// </summary>
        public GameObject[] otherPopups;


        public Image[] hearts;

        public Sprite HeartEmpty;

        public Sprite HeartFull;

        public Image[] powers;

        public Sprite PowerEmpty;

        public Sprite PowerFull;

        public Text levelName;

        public bool plusOneBomb { get; set; }

        public bool plusOneFlame { get; set; }

        public bool plusOneSpeed { get; set; }

        public Toggle plusOneBombToggle;

        public Toggle plusOneFlameToggle;

        public Toggle plusOneSpeedToggle;

        public Text priceDiamonds;

        public Text priceGold;

        /// <summary>
        /// Chosen heart level, 1-based, from 1 up to lvl.maxhp. It is also the index of the next
        /// heart sprite to fill.
        /// </summary>
        private int currentHealth = 1;

        private int currentPower = 1;

        private Animator shakeDiamonds;

        private Animator shakeGold;

        public GameObject playButton;

        /// <summary>
        /// Gold cost per chosen level, indexed by level minus one; power and health are both priced
        /// from this same table.
        /// </summary>
        private int[] goldPrices = {0,100,300,700};

        private AudioSource audioSrc;

        /// <summary>
        /// Costs from the last UpdatePrice call. Play charges exactly these values, so they reflect
        /// the choices only if UpdatePrice ran after the last change.
        /// </summary>
        private int costGold;
        private int costDiamonds;

        /// <summary>
        /// Set by Open and read by the plus handlers and Play, so those calls need Open to have
        /// run.
        /// </summary>
        private Level lvl;
        private World world;

        [Inject]
        public ICommonConfig commonConfig { get; set; }

        public void Open(World w, Level l, GameWorldLevelSignal signal)
        {
            LanguageApi.Localize();
            plusOneBombToggle.isOn = false;
            plusOneFlameToggle.isOn = false;
            plusOneSpeedToggle.isOn = false;
            currentHealth = 1;
            currentPower = 1;
            // Activated first, so that a popup that starts hidden is injected before the price
            // reads commonConfig.
            gameObject.SetActive(true);
            UpdatePrice();
            gameWorldLevelSignal = signal;

            world = w;
            lvl = l;
            
            // Known world names map to a localized prefix, e.g. Snowy Mountains with level name 3
            // shows the HeroPanda.snow text, a dash, then 3. Any other world shows the level name
            // alone.
            switch (world.name)
            {
                case "Bamboo Forest":
                    levelName.text = LanguageManager.Instance.GetTextValue("HeroPanda.bamboo") + " - " + lvl.name;
                    break;
                case "Snowy Mountains":
                    levelName.text = LanguageManager.Instance.GetTextValue("HeroPanda.snow") + " - " + lvl.name;
                    break;
                case "Tropical Beach":
                    levelName.text = LanguageManager.Instance.GetTextValue("HeroPanda.tropical") + " - " + lvl.name;
                    break;
                case "Flower Island":
                    levelName.text = LanguageManager.Instance.GetTextValue("HeroPanda.flower") + " - " + lvl.name;
                    break;
                case "Emperor's Castle":
                    levelName.text = LanguageManager.Instance.GetTextValue("HeroPanda.castle") + " - " + lvl.name;
                    break;
                default:
                    levelName.text = lvl.name;
                    break;
            }

            // Shows one empty pip per allowed power level and hides the rest up to the fixed bound
            // of 4. This needs at least four pips and maxpower no higher than 4. E.g. maxpower 2
            // shows pips 0 and 1 and hides 2 and 3.
            for (int i = 0;i < lvl.maxpower;i++)
            {
                powers[i].gameObject.SetActive(true);
                powers[i].sprite = PowerEmpty;
            }
            for (int i = lvl.maxpower; i < 4; i++)
            {
                powers[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < lvl.maxhp; i++)
            {
                hearts[i].gameObject.SetActive(true);
                hearts[i].sprite = HeartEmpty;
            }
            for (int i = lvl.maxhp; i < 4; i++)
            {
                hearts[i].gameObject.SetActive(false);
            }


            // Fills the first pip and heart to match the reset level of 1.
            powers[0].sprite = PowerFull;

            hearts[0].sprite = HeartFull;

            Singleton<EventSystemSelectedSwitch>.Instance.SwitchTo(playButton);

            // Cached here, so Play's failure branch needs Open to have run first.
            shakeDiamonds = priceDiamonds.GetComponent<Animator>();
            shakeGold = priceGold.GetComponent<Animator>();

            audioSrc = GetComponent<AudioSource>();
        }

        public void Close(SmoothMousePan smp)
        {
            GameWorldLevel.currentWorld = null;
            GameWorldLevel.currentLevel = null;

            // Panning comes back on unless a popup in otherPopups is still visible; the first
            // active one found turns it off and ends the search.
            smp.enabled = true;

            GameObject activeness = null;

            for (int i = 0; i < otherPopups.Length; i++)
            {
                if (otherPopups[i].activeInHierarchy)
                {

                    if (otherPopups[i].GetComponent<HardcoreMode>() != null)
                    {
                        activeness = otherPopups[i].GetComponent<HardcoreMode>().rememberLastActive;
                    }

                    smp.enabled = false;
                    
                    
                    break;
                }
            }

            gameObject.SetActive(false);
            // Called after hiding the popup, pairing with the SwitchTo made in Open.
            Singleton<EventSystemSelectedSwitch>.Instance.Revert();
        }

        public void UpdatePrice()
        {
            // E.g. power 3 and health 2 cost 300 + 100 = 400 gold, while the lowest choice of 1
            // and 1 is free.
            costGold = goldPrices[currentPower - 1] + goldPrices[currentHealth - 1];
            priceGold.text = costGold.ToString();
            // Yellow when affordable and red when the player has too little; Play applies the same
            // test.
            priceGold.color = costGold <= commonConfig.playerGold ? Color.yellow : Color.red;
            // Boolean GetHashCode gives 1 for true and 0 for false, so each boost ticked adds one
            // diamond and all three cost 3.
            costDiamonds = plusOneBomb.GetHashCode() + plusOneFlame.GetHashCode() + plusOneSpeed.GetHashCode();
            priceDiamonds.text = costDiamonds.ToString();
            priceDiamonds.color = costDiamonds <= commonConfig.playerDiamonds ? Color.yellow : Color.red;
        }

        public void UpdateHelper(LevelSelectorGUI sidePanel)
        {
            sidePanel.UpdateList(currentPower);
        }
        
        public void PlusPower()
        {
            if (currentPower < lvl.maxpower)
            {
                // currentPower before the increment is the index of the first empty pip, e.g. at
                // level 2 pip 2 fills and the level becomes 3.
                powers[currentPower].sprite = PowerFull;
                currentPower += 1;
                GameWorldLevel.power = currentPower;
            }
        }

        public void MinusPower()
        {
            if (currentPower > 1)
            {
                // Decrements first, so the pip emptied is the highest full one; level 1 is the
                // floor.
                currentPower -= 1;
                powers[currentPower].sprite = PowerEmpty;
                GameWorldLevel.power = currentPower;
            }
        }

        public void PlusHealth()
        {
            if (currentHealth < lvl.maxhp)
            {
                hearts[currentHealth].sprite = HeartFull;
                currentHealth += 1;
                // Each heart level past the first adds 2 hit points: levels 1 to 4 give 3, 5, 7
                // and 9.
                GameWorldLevel.hp = 3 + (currentHealth - 1) * 2;
            }
        }

        public void MinusHealth()
        {
            if (currentHealth > 1)
            {
                currentHealth -= 1;
                hearts[currentHealth].sprite = HeartEmpty;
                GameWorldLevel.hp = 3 + (currentHealth - 1) * 2;
            }
        }

        public void Play()
        {
            // Both currencies must cover their cost; otherwise nothing is charged.
            if (costGold <= commonConfig.playerGold && costDiamonds <= commonConfig.playerDiamonds)
            {

                // Charged in memory first. The totals are then written to the player row, each
                // encrypted by AnoCrypt, with single quotes doubled so the value stays inside its
                // SQL string literal.
                commonConfig.playerGold -= costGold;
                commonConfig.playerDiamonds -= costDiamonds;

                SqliteDatabase db = new SqliteDatabase ("config.db");
				string sql = "UPDATE 'player' SET gold='" + new AnoCrypt().Encrypt (commonConfig.playerGold.ToString ()).Replace ("'", "''") + "', diamond='" + new AnoCrypt().Encrypt (commonConfig.playerDiamonds.ToString ()).Replace ("'", "''") + "' WHERE level_completed != \"\"";

                db.ExecuteNonQuery(sql);

                GameWorldLevel.wincon = lvl.wincon;

                // E.g. folder bamboo and file level03 give worlds/bamboo/level03.
                string levelFile = "worlds/" + world.folder + "/" + lvl.file;
                bool[] addons = { plusOneBomb, plusOneFlame, plusOneSpeed };

                // Health and power are sent zero-based, so the minimum choice sends 0 and 0.
                gameWorldLevelSignal.Dispatch(levelFile, currentHealth - 1, currentPower - 1, addons);

                // The first and tenth bamboo levels go to the storyboard and boss fight scenes,
                // and every other level goes to the game scene. The choice is stored before
                // LoadingScene loads.
                if (world.folder == "bamboo" && lvl.file == "level01")
                {
                    LoaderData.scenesToLoad = LoaderData.Scenes.STORYBOARD;
                }
                else if (world.folder == "bamboo" && lvl.file == "level10")
                {
                    LoaderData.scenesToLoad = LoaderData.Scenes.BOSSFIGHT;
                }
                else
                {
                    LoaderData.scenesToLoad = LoaderData.Scenes.GAME;
                }

                SceneManager.LoadScene("LoadingScene");
                
            }
            else
            {
                // The failure sound plays only with sounds on. Each currency that is short
                // wiggles, so both can wiggle at once.
                if (commonConfig.soundsOn)
                {
                    audioSrc.Play();
                }

                if (costGold > commonConfig.playerGold)
                {
                    shakeGold.SetTrigger("Wiggle");
                }
                if (costDiamonds > commonConfig.playerDiamonds)
                {
                    shakeDiamonds.SetTrigger("Wiggle");
                }
            }
        }

        public void OpenShop()
        {
            // An additive load keeps this scene and popup open under the shop.
            SceneManager.LoadScene("ShopScene", LoadSceneMode.Additive);
        }
    }
}
