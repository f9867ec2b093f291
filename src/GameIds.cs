/*
 * Holds the identifiers for leaderboards and achievements as static fields, so gameplay and menu
 * code can name them without repeating the ID strings. Each achievement is a
 * GamesServicesManager.Achievement built from an ID string and an integer: one-off achievements
 * use 1, and the collecting ones use larger values. Tiered achievements sit in three-element
 * arrays whose values ascend, so index 0 is the lowest tier and index 2 the highest.
 */
using UnityEngine;
using CodenamePanda.Api;

public static class GameIds
{
    // IDs for the android version
    public static readonly string LeaderboardNightmare = "LEADERBOARD_NIGHTMARE_ID";
    /// <summary>
    /// The three boss-fight leaderboards are separate fields rather than an array, so there is no
    /// index for picking one by fight number.
    /// </summary>
    public static readonly string LeaderboardBossfight1 = "LEADERBOARD_BOSSFIGHT_1_ID";
    public static readonly string LeaderboardBossfight2 = "LEADERBOARD_BOSSFIGHT_2_ID";
    public static readonly string LeaderboardBossfight3 = "LEADERBOARD_BOSSFIGHT_3_ID";

    /// <summary>
    /// Because these fields are static, the objects are created once, when the class is first
    /// accessed, and every caller shares the same instances.
    /// </summary>
    public class Achievements
    {
        // Top Rank achievements
        public static GamesServicesManager.Achievement FinishFirstLevel = new GamesServicesManager.Achievement("ACHIEVEMENT_FINISH_FIRST_LEVEL_ID", 1);
        public static GamesServicesManager.Achievement FinishNightmareLevel = new GamesServicesManager.Achievement("ACHIEVEMENT_FINISH_NIGHTMARE_LEVEL_ID", 1);
        public static GamesServicesManager.Achievement VisitNightmareLevel = new GamesServicesManager.Achievement("ACHIEVEMENT_VISIT_NIGHTMARE_LEVEL_ID", 1);
        public static GamesServicesManager.Achievement VisitShop = new GamesServicesManager.Achievement("ACHIEVEMENT_VISIT_SHOP_ID", 1);
        public static GamesServicesManager.Achievement DefeatBoss = new GamesServicesManager.Achievement("ACHIEVEMENT_DEFEAT_BOSS_ID", 1);

        // Exploding achievements
        public static GamesServicesManager.Achievement UseDetonator = new GamesServicesManager.Achievement("ACHIEVEMENT_USE_DETONATOR_ID", 1);
        public static GamesServicesManager.Achievement UseTNT = new GamesServicesManager.Achievement("ACHIEVEMENT_USE_TNT_ID", 1);
        public static GamesServicesManager.Achievement UseShield = new GamesServicesManager.Achievement("ACHIEVEMENT_USE_SHIELD_ID", 1);
        public static GamesServicesManager.Achievement ExplosiveBox = new GamesServicesManager.Achievement("ACHIEVEMENT_EXPLOSIVE_BOX_ID", 1);

        // Design Achievements
        public static GamesServicesManager.Achievement MaxHealth = new GamesServicesManager.Achievement("ACHIEVEMENT_MAX_HEALTH_ID", 1);
        public static GamesServicesManager.Achievement MaxPower = new GamesServicesManager.Achievement("ACHIEVEMENT_MAX_POWER_ID", 1);


        // Incremental achievements
        public static GamesServicesManager.Achievement CollectingBombs = new GamesServicesManager.Achievement("ACHIEVEMENT_COLLECTING_BOMBS_ID", 40);
        public static GamesServicesManager.Achievement CollectingSpeed  = new GamesServicesManager.Achievement("ACHIEVEMENT_COLLECTING_SPEED_ID", 30);
        public static GamesServicesManager.Achievement CollectingFlames  = new GamesServicesManager.Achievement("ACHIEVEMENT_COLLECTING_FLAMES_ID", 50);

        /// <summary>
        /// Readonly stops the array reference from being replaced, but its elements could still be
        /// reassigned. The gold tiers are 1000, 5000 and 10000.
        /// </summary>
        public static readonly GamesServicesManager.Achievement[] CollectingGold =
        {
            new GamesServicesManager.Achievement("ACHIEVEMENT_COLLECTING_GOLD_1_ID",    1000),
            new GamesServicesManager.Achievement("ACHIEVEMENT_COLLECTING_GOLD_2_ID",    5000),
            new GamesServicesManager.Achievement("ACHIEVEMENT_COLLECTING_GOLD_3_ID",   10000),
        };

        /// <summary>
        /// The diamond tiers are 10, 50 and 100, the same steps as the panda tiers below.
        /// </summary>
        public static readonly GamesServicesManager.Achievement[] CollectingDiamonds =
        {
            new GamesServicesManager.Achievement("ACHIEVEMENT_COLLECTING_DIAMONDS_1_ID",      10),
            new GamesServicesManager.Achievement("ACHIEVEMENT_COLLECTING_DIAMONDS_2_ID",      50),
            new GamesServicesManager.Achievement("ACHIEVEMENT_COLLECTING_DIAMONDS_3_ID",     100),
        };

        public static readonly GamesServicesManager.Achievement[] ForSavedPandas =
        {
            new GamesServicesManager.Achievement("ACHIEVEMENT_SAVED_PANDAS_1_ID",      10),
            new GamesServicesManager.Achievement("ACHIEVEMENT_SAVED_PANDAS_2_ID",      50),
            new GamesServicesManager.Achievement("ACHIEVEMENT_SAVED_PANDAS_3_ID",     100),
        };

        /// <summary>
        /// The top enemy tier is 250, while the matching diamond and panda tiers stop at 100.
        /// </summary>
        public static readonly GamesServicesManager.Achievement[] ForKilledEnemies =
        {
            new GamesServicesManager.Achievement("ACHIEVEMENT_KILLED_ENEMIES_1_ID",      10),
            new GamesServicesManager.Achievement("ACHIEVEMENT_KILLED_ENEMIES_2_ID",      50),
            new GamesServicesManager.Achievement("ACHIEVEMENT_KILLED_ENEMIES_3_ID",     250),
        };
    }
}
