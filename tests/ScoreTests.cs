using CodenamePanda.Api;
using Xunit;

namespace Tests
{
	public class ScoreTests : GameFixture
	{
		[Fact]
		public void OnlyABetterScoreReplacesTheBestOfALevel()
		{
			Score.enemyCounter = 2; Score.enemyMax = 3; Score.collectibleCounter = 1;
			Score.calculateScore(65f);
			Assert.Equal(2 * 100 + 50 + 235 * 10, Score.score);
			Assert.Equal("01:05", Score.timeString);
			Assert.Equal("2/3", Score.enemyString);
			Score.saveScoreForLevel("1-2");

			Score.enemyCounter = 0;
			Score.calculateScore(299f);
			Score.saveScoreForLevel("1-2");

			Assert.Equal(2600, Score.getScoreForLevel("1-2"));
			Assert.Equal(0, Score.getScoreForLevel("1-3"));
		}
	}
}
