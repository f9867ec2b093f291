/*
 * The hardcore world is built from a JSON index asset plus one JSON file per level loaded from
 * Resources. Level buttons are then unlocked up to the stored nightmare progress. Clicking a level
 * writes the choice into GameWorldLevel's static fields and opens the preparation popup and the
 * side overview. Close hides this panel and enables mouse panning only if no other listed popup is
 * still active.
 */
using UnityEngine;
using System.Collections.Generic;
using CodenamePanda.Api;
using CodenamePanda.Main;
using strange.extensions.mediation.impl;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CodenamePanda.Menu
{
    public class HardcoreMode : View
    {
        public World world { get; set; }
        public GameObject rememberLastActive { get; set; }

        public TextAsset inputFile;

        [Inject]
        public GameWorldLevelSignal gameWorldLevelSignal { get; set; }

        public PreparationPopup prepPopup;
        public LevelSelectorGUI sidePanel;

        public GameObject[] otherPopups;
        public Button[] levelButtons;

        private int currentMax = 8;

        protected override void Awake()
        {
            base.Awake();
            string jsonString = inputFile.text;
            JSONNode worldNode = JSONNode.Parse(jsonString);
            world = GetWorld(worldNode);

            // The progress is capped at currentMax. A stored 12 becomes 8, which unlocks buttons 0
            // through 8, so levelButtons needs at least nine entries.
            int completed = EncryptedPlayerPrefs.GetInt("nightmare_completed", 0);

            if (completed > currentMax)
                completed = currentMax;

            for (int i = 0; i <= completed; i++)
            {
                levelButtons[i].interactable = true;
            }

            // Every button after the unlocked range is explicitly disabled, whatever its scene
            // default.
            for (int i = completed + 1; i < levelButtons.Length; i++)
            {
                levelButtons[i].interactable = false;
            }
        }


        public void OnClick(NightmareSelectorView nsv)
        {
            int wId = nsv.WorldID;
            int lId = nsv.levelID;
            // The world id and level id are joined with a dash; world 2, level 3 gives "2-3".
            GameWorldLevel.currentWorldLevel = wId + "-" + lId;
            // lId indexes world.levels directly, so it must be below the number of levels in the
            // JSON.
            GameWorldLevel.currentLevel = world.levels[lId];
            GameWorldLevel.currentWorld = world;

            prepPopup.Open(world, world.levels[lId], gameWorldLevelSignal);
            sidePanel.OpenOverview(world, world.levels[lId]);
            rememberLastActive = nsv.gameObject;
        }

        public void Close(SmoothMousePan smp)
        {
            smp.enabled = true;
            // Any active popup in the list keeps panning off, so it doesn't fight that popup's
            // input.
            for (int i = 0; i < otherPopups.Length; i++)
            {
                if (otherPopups[i].activeInHierarchy)
                {
                    smp.enabled = false;
                    break;
                }
            }
            gameObject.SetActive(false);
            // With non-touch input, focus returns to the EventSystem's first selected object so
            // navigation continues.
            if (InputVariant.GetInputVariant() != InputMethod.TOUCH)
            {
                EventSystem.current.SetSelectedGameObject(EventSystem.current.firstSelectedGameObject);
            }
        }

        private World GetWorld(JSONNode jsonWorld)
        {
            World w = new World();
            w.name = (string)jsonWorld["name"];
            w.folder = (string)jsonWorld["folder"];
            w.levels = new List<Level>();

            JSONArray levels = jsonWorld["levels"].AsArray;
            foreach (JSONNode levelNode in levels)
            {
                Level l = new Level();
                l.name = (string)levelNode["name"];
                l.file = (string)levelNode["file"];

                // The path is built from the world folder and the level file; a folder "w1" with
                // file "a" loads "worlds/w1/a". A missing asset leaves lvlfile null, and the next
                // line then fails.
                TextAsset lvlfile = Resources.Load("worlds/" + w.folder + "/" + l.file) as TextAsset;
                JSONNode lvlfileNode = JSONNode.Parse(lvlfile.text);
                // Only the initialCounts object is read from each level file; it supplies the six
                // per-level limits.
                JSONNode counts = lvlfileNode["initialCounts"].AsObject;

                l.maxhp = counts["maxhp"].AsInt;
                l.maxpower = counts["maxpower"].AsInt;
                l.wincon = counts["wincon"].AsInt;
                l.maxbombs = counts["maxbombs"].AsInt;
                l.maxflames = counts["maxflames"].AsInt;
                l.maxspeed = counts["maxspeed"].AsInt;

                w.levels.Add(l);
            }

            return w;
        }
    }
}
