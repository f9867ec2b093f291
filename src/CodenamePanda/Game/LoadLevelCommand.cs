/*
 * Loads a level by path and sets up the scene for it. It stops the previous level's pausable
 * coroutines, loads the level data, then dispatches level construction, the waypoint network,
 * characters and items in that order. Afterwards it resets the player and collectables counters,
 * applies purchased powerups, resets the level timer, checks achievements, and turns off special
 * effects and shadows unless the device matches the listed checks.
 */
using CodenamePanda.Api;
using CodenamePanda.Game;
using CodenamePanda.Main;
using strange.extensions.command.impl;
using UnityEngine;

namespace CodenamePanda.Game
{
    public class LoadLevelCommand : Command
    {
        public bgm bgm;
        private int musicOn;
        private int soundsOn;

        [Inject]
        public ILoadLevelService loadLevelService { get; set; }

        [Inject]
        public CreateCharactersSignal createCharactersSignal { get; set; }

        [Inject]
        public CreateWaypointNetworkSignal createWaypointNetworkSignal { get; set; }

        [Inject]
        public ConstructLevelSignal constructLevelSignal { get; set; }

        [Inject]
        public PlaceItemsSignal placeItemsSignal { get; set; }

        [Inject]
        public IGameModel gameModel { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        [Inject]
        public ICollectablesModel collectablesModel { get; set; }

        [Inject]
        public ICommonConfig commonConfig { get; set; }

        [Inject]
        public string levelPath { get; set; }

        public override void Execute()
        {
            // first thing we try to do is stop any coroutines from prev level
            routineRunner.StopAllPausableCoroutines();

            gameModel.loadedLevelPath = levelPath;
            // The path is stored on the game model before loading, so anything reading
            // loadedLevelPath sees the new level.
            loadLevelService.LoadLevel(gameModel.loadedLevelPath);

            // The order matters: the waypoint command reads the newest child of the level holder,
            // and the character and item commands read the level data loaded above.
            constructLevelSignal.Dispatch();
            createWaypointNetworkSignal.Dispatch();
            createCharactersSignal.Dispatch();
            placeItemsSignal.Dispatch();

            // The reset runs before the powerups so each purchase adds to fresh values; for
            // example, a reset bombCount of N becomes N+1 when powerup 0 was bought.
            playerModel.ResetModelData();
            collectablesModel.ResetCounters();

            // Needs an object tagged GAv3 that has the analytics component; without one,
            // FindGameObjectWithTag returns null and the next line throws.
            var analyticsObject = GameObject.FindGameObjectWithTag("GAv3");
            GoogleAnalyticsV3 googleAnalytics = analyticsObject.GetComponent<GoogleAnalyticsV3>();
            googleAnalytics.LogScreen("Level:" + levelPath);

            // apply purchased powerups:
            if (GameWorldLevel.increasedPowerups[0]) playerModel.bombCount++;
            if (GameWorldLevel.increasedPowerups[1])
            {
                playerModel.flame++;
                playerModel.explosionRange++;
            }
            if (GameWorldLevel.increasedPowerups[2]) playerModel.speed += 0.5f;
            collectablesModel.addPurchasedPowerups(GameWorldLevel.increasedPowerups);

            // The achievement checks below read the model after the reset and powerups, so HP and
            // Power are the level's starting values.
            GameTime.Reset(commonConfig.defaultLevelTimeSeconds);

            //ACHIEVEMENTS
            // Dodger -> 9 HP
            if (playerModel.HP == 9){GamesServicesManager.Instance.UnlockAchievement("ACHIEVEMENT_ID_DODGER");}
            // Unstopable -> 3 Power
            if (playerModel.Power == 3){GamesServicesManager.Instance.UnlockAchievement("ACHIEVEMENT_ID_UNSTOPABLE");}
            // Lava God -> complete last level
            if (GameWorldLevel.currentWorldLevel == "5-1") {GamesServicesManager.Instance.UnlockAchievement("ACHIEVEMENT_ID_LAVA_GOD");}

            // Disable fog, particles and shadows, except on the listed devices
            if(SystemInfo.graphicsDeviceVendor != "NVIDIA Corporation" || SystemInfo.graphicsDeviceName != "NVIDIA Tegra") 
            {
                // Effects are kept only when both the graphics vendor and the device name match
                // the outer check, or when the device ID is one of the four listed. Every other
                // device has them turned off.
                if (SystemInfo.deviceUniqueIdentifier != "b30f361970512b02c07c0b6159583a91" && // Nexus 10
                    SystemInfo.deviceUniqueIdentifier != "d0f8c88883cdf014c5cb252cbaf61da2" && // ACER PICO A1-810
                    SystemInfo.deviceUniqueIdentifier != "1b021fc52e8d898e40f44deb913491978da37430" && // Samsung galaxy tab 7
                    SystemInfo.deviceUniqueIdentifier != "a7d031b6b2d0802d530a44c4c6b40406") 	 	// Samsung galaxy tab GT-I8190L
                {
                    GameObject[] specialEffects = GameObject.FindGameObjectsWithTag ("SpecialEffect");
                    foreach(GameObject specialEffect in specialEffects) {
                        specialEffect.SetActive(false); // Disable fog and particles
                    }

                    Light[] lights = GameObject.FindObjectsOfType<Light>();
                    foreach(Light l in lights) {
                       l.shadows = LightShadows.None; // Remove shadows
                    }
                } 
            }
        }
    }
}
