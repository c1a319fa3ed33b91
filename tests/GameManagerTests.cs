using UnityEngine;
using Xunit;

public class GameManagerTests : EngineTest
{
    [Fact]
    public void BroadcastWinnersMakeTheWinnerListScoresAndFinalWinner()
    {
        var channel = new IntEventChannel();
        GameManager manager = NewGameManager(channel);
        Engine.Frame();

        channel.Broadcast(1);
        channel.Broadcast(0);
        Assert.Equal(2, manager.GetRound());
        Assert.Equal(-1, manager.GetFinalWinner());
        channel.Broadcast(1);

        Assert.Equal(new[] { 1, 0, 1 }, manager.GetWinnerList());
        Assert.Equal(1, manager.GetPinkScore());
        Assert.Equal(2, manager.GetBlueScore());
        Assert.Equal(1, manager.GetFinalWinner());
    }
}
