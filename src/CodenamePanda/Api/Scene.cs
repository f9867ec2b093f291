/*
 * Scene name strings kept as constants so callers share one spelling; note that storyScene holds
 * StoryboardScene and bossfightScene holds BossFightScene.
 */
namespace CodenamePanda.Api
{
	public static class Scene
	{
		public const string mainScene = "MainScene";
		public const string gameScene = "GameScene";
		public const string uiScene = "UIScene";
		public const string menuScene = "MenuScene";
		public const string levelSelectorScene = "LevelSelectorScene";
		public const string loadingScene = "LoadingScene";
		public const string shopScene = "ShopScene";
		public const string storyScene = "StoryboardScene";
		public const string bossfightScene = "BossFightScene";
		public const string logoScene = "LogoScene";
	}
}
