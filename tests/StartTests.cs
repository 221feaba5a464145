using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void LevelStartsWithItsHud()
	{
		StartLevel();
		Assert.Contains("SCORE: 00000000", Show("ScoreText"));
		Assert.Contains("WAVE 1 START", Show("WaveText"));
	}
}
