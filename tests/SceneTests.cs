/*
 * These tests walk the title, round and result screens, building each screen's objects by hand and
 * driving time with Engine.Run. The title screen resets the game, and a space press there sets the
 * music mode before it plays the start sound. The round screen shows the round number, the score
 * keepers and the instructions, hides its banner after 2 seconds, and follows the countdown. The
 * result screen shows the final winner with its sound, or no winner after a tie.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneTests : EngineTest
{
    [Fact]
    public void TitleInitializesTheGameAndSpaceStartsLevel1()
    {
        var channel = new IntEventChannel();
        GameManager manager = NewGameManager(channel);
        NewFmod();
        Engine.Frame();
        // A win is broadcast before the title screen starts, so the reset back to round 0 can be
        // seen.
        channel.Broadcast(1);
        TitleScene_GameManager title = new GameObject("TitleScene_GameManager").AddComponent<TitleScene_GameManager>().Wire();
        var transition = new GameObject("Transition");
        title.Set("transitionObject", transition);
        Animator animator = transition.AddComponent<Animator>();
        Engine.Frame();

        Assert.Equal(0, manager.GetRound());
        Assert.True(title.bgmAudio.isPlaying);
        // Empties the startup output, so only the lines printed by the space press are checked.
        Printed();
        PressSpace();
        // One Contains over both lines also checks their order: the mode is set before the start
        // sound plays.
        Assert.Contains("FMOD set MODE = 1 event:/bgmEvent\nFMOD one-shot event:/startSound", Printed());
        Assert.True(animator.GetBool("spacePressed"));
    }

    [Fact]
    public void RoundScreenShowsRoundScoresAndInstructionsThenHidesThemAndFollowsTheTimer()
    {
        var channel = new IntEventChannel();
        NewGameManager(channel);
        Engine.Frame();
        channel.Broadcast(0);
        channel.Broadcast(1);
        // Two rounds have been played with winners 0 then 1, so the screen shows round 3, keeper 1
        // pink, keeper 2 blue, and keeper 3 white for the round not yet played.
        GameUIManger ui = NewRoundUI(channel, 12f);
        Engine.Frame();

        Assert.Equal("3", ui.numberText.text);
        Assert.Same(ui.scoreKeeperPink, ui.scoreKeeper1.material);
        Assert.Same(ui.scoreKeeperBlue, ui.scoreKeeper2.material);
        Assert.Same(ui.scoreKeeperWhite, ui.scoreKeeper3.material);
        Assert.Equal(new[] { false, false, true }, new[] { ui.round1Background.activeSelf, ui.round2Background.activeSelf, ui.round3Background.activeSelf });
        Assert.Equal(new[] { false, false, true }, new[] { ui.round1Instructions.activeSelf, ui.round2Instructions.activeSelf, ui.round3Instructions.activeSelf });
        Assert.Equal("12", ui.timerText.text);

        // The banner still shows at 1.5 seconds and is gone at 2 seconds, by which time the 12
        // second timer reads 10.
        Engine.Run(1.5f);
        Assert.True(ui.roundText.gameObject.activeSelf && ui.numberText.gameObject.activeSelf && ui.roundDarkCover.activeSelf);
        Engine.Run(0.5f);
        Assert.False(ui.roundText.gameObject.activeSelf || ui.numberText.gameObject.activeSelf || ui.roundDarkCover.activeSelf);
        Assert.True(ui.round3Instructions.activeSelf);
        Assert.Equal("10", ui.timerText.text);
        // The instructions are hidden by 10 seconds; the next 3 seconds bring the total to 13,
        // past the 12 second round, and the timer text reads 0.
        Engine.Run(8f);
        Assert.False(ui.round3Instructions.activeSelf);
        Engine.Run(3f);
        Assert.Equal("0", ui.timerText.text);
    }

    [Fact]
    public void RoundWinnerShowsItsWinImageAfterTheDelayForOneDelay()
    {
        var channel = new IntEventChannel();
        GameManager manager = NewGameManager(channel);
        GameUIManger ui = NewRoundUI(channel, 60f);
        Engine.Frame();
        channel.Broadcast(1);

        Assert.Equal(1, manager.GetRound());
        Assert.Equal(new[] { 1, -1, -1 }, manager.GetWinnerList());
        // The win image is still hidden 1.5 seconds after the broadcast, shows at 2 seconds and is
        // hidden again by 4 seconds.
        Engine.Run(1.5f);
        Assert.False(ui.PlayerOneRoundWinImage.activeSelf);
        Engine.Run(0.5f);
        Assert.True(ui.PlayerOneRoundWinImage.activeSelf);
        Assert.False(ui.PlayerZeroRoundWinImage.activeSelf);
        Engine.Run(2f);
        Assert.False(ui.PlayerOneRoundWinImage.activeSelf);
    }

    [Fact]
    public void ResultShowsTheFinalWinnerWithItsSoundAndBothScores()
    {
        var channel = new IntEventChannel();
        NewGameManager(channel);
        NewFmod();
        Engine.Frame();
        channel.Broadcast(0);
        channel.Broadcast(1);
        channel.Broadcast(0);
        // The result objects are built after the load, as the scene would hold them.
        SceneManager.LoadScene(2);
        Animator transition = NewResult();
        Engine.Frame();

        // Found by search because NewResult returns only the Animator.
        var result = Object.FindObjectsOfType<ResultScene_GameManager>()[0];
        Assert.True(result.playerZeroWinImage.activeSelf && result.playerZeroWinText.activeSelf);
        Assert.False(result.playerOneWinImage.activeSelf || result.playerOneWinText.activeSelf);
        // Winners 0, 1, 0 give pink 2 and blue 1, so player zero wins and the red win sound plays.
        Assert.Contains("FMOD one-shot event:/redWinSound", Printed());
        Assert.Equal("2", result.pinkScoreText.text);
        Assert.Equal("1", result.blueScoreText.text);
        PressSpace();
        Assert.True(transition.GetBool("spacePressed"));
    }

    [Fact]
    public void ATieShowsNoWinnerInTheRoundOrTheResult()
    {
        var channel = new IntEventChannel();
        NewGameManager(channel);
        NewFmod();
        GameUIManger ui = NewRoundUI(channel, 60f);
        Engine.Frame();
        // 2 stands for a tied round, so no round win image shows even after 3 seconds.
        channel.Broadcast(2);
        Engine.Run(3f);
        Assert.False(ui.PlayerZeroRoundWinImage.activeSelf || ui.PlayerOneRoundWinImage.activeSelf);

        // With one win each after the tie, the result has no final winner, so no win image, text
        // or win sound appears.
        channel.Broadcast(0);
        channel.Broadcast(1);
        SceneManager.LoadScene(2);
        NewResult();
        Engine.Frame();
        var result = Object.FindObjectsOfType<ResultScene_GameManager>()[0];
        Assert.False(result.playerZeroWinImage.activeSelf || result.playerOneWinImage.activeSelf);
        Assert.False(result.playerZeroWinText.activeSelf || result.playerOneWinText.activeSelf);
        Assert.DoesNotContain("WinSound", Printed());
    }
}
