/*
 * These tests check how GameManager keeps score from the winners broadcast on an IntEventChannel,
 * and how it is reset by Initialize. They also check that a second GameManager or AudioManagerFmod
 * destroys itself, while each reload of the round scene replaces the GameUIManger instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameManagerTests : EngineTest
{
    [Fact]
    public void BroadcastWinnersMakeTheWinnerListScoresAndFinalWinnerUntilInitialize()
    {
        var channel = new IntEventChannel();
        GameManager manager = NewGameManager(channel);
        Engine.Frame();

        channel.Broadcast(1);
        channel.Broadcast(0);
        Assert.Equal(2, manager.GetRound());
        // Two rounds with one win each leave no final winner, which reads as -1.
        Assert.Equal(-1, manager.GetFinalWinner());
        channel.Broadcast(1);

        Assert.Equal(new[] { 1, 0, 1 }, manager.GetWinnerList());
        // A winner of 0 counts for pink and 1 for blue, so the list 1, 0, 1 gives pink 1 and blue
        // 2, and the final winner is 1.
        Assert.Equal(1, manager.GetPinkScore());
        Assert.Equal(2, manager.GetBlueScore());
        Assert.Equal(1, manager.GetFinalWinner());

        manager.Initialize();
        Assert.Equal(0, manager.GetRound());
        Assert.Equal(new[] { -1, -1, -1 }, manager.GetWinnerList());
        Assert.Equal(0, manager.GetBlueScore());
        Assert.Equal(-1, manager.GetFinalWinner());
    }

    [Fact]
    public void SecondManagersDestroyThemselvesWhileAReloadedRoundUITakesOver()
    {
        var channel = new IntEventChannel();
        GameManager manager = NewGameManager(channel);
        AudioManagerFmod fmod = NewFmod();
        Engine.Frame();
        GameManager secondManager = NewGameManager(channel);
        AudioManagerFmod secondFmod = NewFmod();
        Engine.Frame();
        Assert.Same(manager, GameManager.Instance);
        Assert.Same(fmod, AudioManagerFmod.Instance);
        // The == operator is used instead of Assert.Null because a destroyed Unity object compares
        // equal to null with Unity's == without being a null reference.
        Assert.True(secondManager == null);
        Assert.True(secondFmod == null);

        // Every load of scene 1 builds a fresh round UI that is wired to the same channel.
        Engine.Scenes[1] = () => NewRoundUI(channel, 60f);
        SceneManager.LoadScene(1);
        Engine.Frame();
        GameUIManger firstUI = GameUIManger.Instance;
        channel.Broadcast(0);
        SceneManager.LoadScene(1);
        Engine.Frame();

        Assert.NotSame(firstUI, GameUIManger.Instance);
        Assert.True(GameUIManger.Instance != null);
        // One round has been played, so the reloaded UI shows the next round's number, 2.
        Assert.Equal("2", GameUIManger.Instance.numberText.text);
    }
}
