using Xunit;

// The engine stand-in is static: one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PlayerTests
{
    [Fact]
    public void UnknownGameListsTheGamesAndExits2()
    {
        Assert.Equal(2, Player.Main(new[] { "Nope" }));
        Assert.False(Player.Load("Nope"));
    }
}
