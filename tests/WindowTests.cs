/*
 * Exercises the windows used during play: buying a fire ball or brick ball with stars or a video,
 * pausing and leaving through Continue, FreeLife, Replay or Home, and the choices in the loss
 * popup. Lost writes a save whose rows are already low enough that resuming it opens LastPopup at
 * once.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class WindowTests : Played
{
    void Lost()
    {
        // Use30 is later expected to clear both blocks and the Star here, leaving only the PB
        // pick-up.
        Saved(Row(-3.216f, Block(-2.62f, -3.216f, "3"), Thing(0, -3.216f, "Star")), Row(-4.093f, Block(0.873f, -4.093f, "4"), Thing(1.746f, -4.093f, "PB")));
        Resume();
    }

    [Fact]
    public void AFireBallCosts30StarsAndDestroysWhatItTouches()
    {
        NewGame();
        // The 0.02 s wait lets the window open before the screen lists its buttons.
        Assert.Contains("[FireBallWindow] Watch Close Use\n", Play("click FireBall", "wait 0.02"));
        // Use spends all 30 of the default stars.
        Play("click Use", "wait 0.5");
        Assert.Equal(0, Stars);
        Assert.False(Shown("FireBallWindow"));
        Shoot();
        Assert.Equal("FireBall", Assert.Single(Balls()).tag);
        Play("hit b1 r0.0");
        // The block that was hit is gone, so PB becomes child 0.
        Assert.Equal("PB", Child(0, 0).tag);
        Play("hit b1 floor");
        Assert.Empty(Balls());
        // The floor ends the fire ball's turn: the ball is gone, the flag is cleared and the rows
        // advance.
        Assert.False(FootarManege.FireBallFlag);
        Assert.Equal(2, FootarManege.Rows.Count);
        // Watch closes the window after a video, raising stars from 0 to 10.
        Play("click FireBall", "click Watch", "wait 0.1");
        Assert.Equal(10, Stars);
        Assert.False(Shown("FireBallWindow"));
        Play("click FireBall", "click Close", "wait 0.5");
        Assert.False(Shown("FireBallWindow"));
    }

    [Fact]
    public void ABrickBallCosts20StarsAndLeadsTheShot()
    {
        NewGame();
        // Use spends 20 of the 30 stars, leaving 10.
        Play("click BrickBall", "click Use", "wait 0.5");
        Assert.Equal(10, Stars);
        Shoot();
        // The shot carries an untagged brick ball ahead of the normal ball, and it is gone after
        // hitting the block.
        Assert.Equal(new[] { "Untagged", "Ball" }, Balls().Select(b => b.tag));
        Play("hit b1 r0.0");
        Assert.Equal("Ball", Assert.Single(Balls()).tag);
        Assert.Equal("PB", Child(0, 0).tag);
        Assert.False(FootarManege.BrickBallFlag);
    }

    [Fact]
    public void UseIsOnlyOfferedWithEnoughStars()
    {
        NewGame();
        // With 29 stars, one short of the price, Use is shown as Use(off) and ignores clicks.
        PlayerPrefs.SetInt("star", 29);
        Assert.Contains("[FireBallWindow] Watch Close Use(off)\n", Play("click FireBall", "wait 0.02"));
        Assert.Contains("Use is not interactable", Play("click Use"));
        Play("click Close", "wait 0.5");
        Assert.Contains("[BrickBallWindow] Watch Close Use\n", Play("click BrickBall", "wait 0.02"));
        // Lowering stars while the window is open turns Use off within 0.02 s, so the window keeps
        // checking the count.
        PlayerPrefs.SetInt("star", 19);
        Assert.Contains("[BrickBallWindow] Watch Close Use(off)\n", Play("wait 0.02"));
    }

    [Fact]
    public void PauseStopsTimeAndItsButtonsLeaveIt()
    {
        NewGame();
        Play("click Pause", "wait 0.4");
        Assert.Equal(0, Time.timeScale);
        Play("click Continue", "wait 0.35");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("PuaseWindow"));
        // FreeLife, Replay and Home each play a video; Replay also deletes the save and reloads
        // the scene, which gives a new FootarManege.
        Assert.Contains("Unity Ads shows a video", Play("click Pause", "wait 0.4", "click FreeLife"));
        Assert.False(Shown("PuaseWindow"));
        Assert.Equal(1, Time.timeScale);
        // An empty save file is written so the test can check that Replay deletes it.
        File.WriteAllText(SaveFile, "");
        var game = Object.FindObjectOfType<FootarManege>();
        Assert.Contains("Unity Ads shows a video", Play("wait 0.4", "click Pause", "wait 0.4", "click Replay", "wait 0.4"));
        Assert.False(File.Exists(SaveFile));
        Assert.NotSame(game, Object.FindObjectOfType<FootarManege>());
        Assert.Contains("Unity Ads shows a video", Play("click Pause", "wait 0.4", "click Home", "wait 0.4"));
        Assert.Equal(0, Engine.Scene);
    }

    [Fact]
    public void Use30BlastsTheBlocksOfTheFirstTwoRowsAndPlayGoesOn()
    {
        Lost();
        Assert.True(Shown("LastPopup"));
        Play("click Use30", "wait 1");
        Assert.Equal(0, Stars);
        Assert.False(Shown("LastPopup"));
        Assert.False(FootarManege.GameOverFlag);
        Assert.Equal("PB", string.Join(" ", RowChildren().Select(c => c.tag)));
    }

    [Fact]
    public void RetryRestartsTheGameAndMenuLeavesIt()
    {
        Lost();
        Play("click Menu");
        Assert.Equal(0, Engine.Scene);
        Resume();
        // Retry shows a video, deletes the save and empties the rows; the later waits let the
        // fresh first row appear.
        Assert.Contains("Unity Ads shows a video", Play("click Retry", "wait 0.5"));
        Assert.False(File.Exists(SaveFile));
        Assert.Empty(FootarManege.Rows);
        Play("wait 1.5", "wait 1.4");
        Assert.Equal("1", Number(Child(0, 0)));
    }

    [Fact]
    public void TheLossWindowStaysWithoutStarsOrASave()
    {
        Lost();
        // With 29 stars and no save, Use30 and Retry do nothing: no video plays, the popup stays,
        // and stars and rows are unchanged.
        PlayerPrefs.SetInt("star", 29);
        File.Delete(SaveFile);
        var screen = Play("click Use30", "click Retry", "wait 1.5");
        Assert.DoesNotContain("Unity Ads", screen);
        Assert.True(Shown("LastPopup"));
        Assert.Equal(29, Stars);
        Assert.Equal(2, FootarManege.Rows.Count);
    }

    [Fact]
    public void AShotThatLeavesNoBlockShowsTheClearScreenPopup()
    {
        NewGame();
        Shoot();
        // Bursting the only block leaves none, so ClearScreen appears and is gone again within a
        // second.
        Play("hit b1 r0.0", "wait 0.02");
        Assert.True(Shown("ClearScreen"));
        Play("wait 1");
        Assert.False(Shown("ClearScreen"));
    }
}
