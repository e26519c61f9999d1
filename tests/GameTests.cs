using Xunit;

// The engine stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	[Fact]
	public void TimeTextShowsTheHourOnlyWhenNotZero()
	{
		Assert.Equal("02:05", new GamePlay().convertToHHMMSS(125));
		Assert.Equal("01:02:05", new GamePlay().convertToHHMMSS(3725));
	}
}
