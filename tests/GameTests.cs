/*
 * Drives whole game scenes through scripted moves (touches, waits, hits and clicks), then checks
 * the rows, balls, stored settings and printed screen that result. Most tests either start with
 * NewGame, or write a save with Saved and then call Resume. They then fire with Shoot so that
 * later "hit b1 ..." moves have a ball to act on. Blocks and pick-ups are read back from the
 * static FootarManege.Rows list by row and child index, and counters are read from PlayerPrefs.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Played
{
    /// <summary>
    /// Flattens every row child into its tag, its text, the index of its colour in Host.Colors and
    /// its position, so two game states can be compared as one string. A colour that is not in
    /// Host.Colors shows as -1, because Array.IndexOf finds no match.
    /// </summary>
    static string Children() => string.Join("; ", RowChildren()
        .Select(c => $"{c.tag} {c.Find("Text")?.GetComponent<TextMesh>().text} {System.Array.IndexOf(Host.Colors, c.GetComponent<SpriteRenderer>()?.color ?? default)} {c.position.x} {c.position.y}"));

    [Fact]
    public void ANewGameShowsItsFirstRowAfterItsDelay()
    {
        var screen = NewGame();
        var row = Assert.Single(FootarManege.Rows).transform;
        Assert.Equal(2, row.childCount);
        Assert.Equal("1", Number(Child(0, 0)));
        Assert.Equal("PB", Child(0, 1).tag);
        // Stars show 30 here, the same value the Stars helper falls back to when nothing is
        // stored.
        Assert.Contains("BallCount: 1\n  Stars: 30\n  Score: 1\n  BestScore: Best Score:0\n", screen);
    }

    [Fact]
    public void TheArrowFollowsTheFingerAndReleaseFiresTheBallsAlongIt()
    {
        NewGame();
        // A touch straight above the origin, at (0, 3), is expected to aim the arrow at 90
        // degrees.
        Assert.Contains("arrow 90°", Play("touch 0 3", "wait 1"));
        // Setting BallScore before release makes the shot fire three balls, but only one exists at
        // release and the other two follow within 0.2 s.
        FootarManege.BallScore = 3;
        Assert.Contains("ShooteBall", Play("release"));
        Assert.Single(Balls());
        Play("wait 0.2");
        Assert.Equal(3, Balls().Count);
        // Each velocity.y is compared to two decimals, so every ball fired along a vertical arrow
        // must travel up at 8.
        Assert.All(Balls(), b => Assert.Equal(8, b.GetComponent<Rigidbody2D>().velocity.y, 2));
        Play("wait 4.7");
        // SpeedUp is still hidden 4.9 s after the shot; the two clicks that follow are expected to
        // leave Time.timeScale at 1.5.
        Assert.False(Shown("SpeedUp"));
        Play("click SpeedUp", "wait 0.2", "click SpeedUp");
        Assert.Equal(1.5f, Time.timeScale);
    }

    [Fact]
    public void EachHitLowersTheBlockUntilItBursts()
    {
        NewGame();
        var block = Child(0, 0);
        // Writing the text sets the block's count to 2, so the first hit leaves 1 and the second
        // bursts it.
        block.transform.Find("Text").GetComponent<TextMesh>().text = "2";
        Shoot();
        Assert.Contains("HitCount: 1", Play("hit b1 r0.0"));
        Assert.Equal("1", Number(block));
        Assert.Contains("CubeBlast", Play("hit b1 r0.0"));
        // Once the block bursts, the PB pick-up is left as child 0 of the only row.
        Assert.Equal("PB", Assert.Single(FootarManege.Rows).transform.GetChild(0).tag);
    }

    [Fact]
    public void PickUpsGiveStarsBallsColoursAndRelaunches()
    {
        const float y = 2.046f;
        // Taken pick-ups leave the row, so each "hit b1 r0.0" meets the next child: Star raises
        // stars from 30 to 31, BouncBoll retags the ball BB, and PB raises BallScore to 2.
        Saved(Row(y, Thing(-2.62f, y, "Star"), Thing(-1.746f, y, "BouncBoll"), Thing(0, y, "PB"), Thing(0.873f, y, "DBall"), Block(2.62f, y, "5")));
        Resume();
        Shoot();
        var ball = Balls()[0];
        Play("hit b1 r0.0");
        Assert.Equal(31, Stars);
        Play("hit b1 r0.0");
        Assert.Equal("BB", ball.tag);
        Assert.Equal("PB", Child(0, 0).tag);
        Play("hit b1 r0.0");
        Assert.Equal(2, FootarManege.BallScore);
        // The tag moves from BB to Ball2 after the floor, and to Ball3 after the wall and the
        // DBall; the DBall hit also sends the ball straight up at 8.
        Play("hit b1 floor");
        Assert.Equal("Ball2", ball.tag);
        Play("hit b1 wall", "hit b1 r0.0");
        Assert.Equal("Ball3", ball.tag);
        Assert.Equal(0, ball.GetComponent<Rigidbody2D>().velocity.x, 4);
        Assert.Equal(8, ball.GetComponent<Rigidbody2D>().velocity.y, 4);
    }

    [Fact]
    public void AllBallsBackMoveTheRowsDownAddARowAndSave()
    {
        NewGame();
        // The first row holds a block and a pick-up. Whichever child is not at x 0 is the one hit,
        // and its x is what BallPo must hold once the ball is back.
        var target = Child(0, 0).transform.position.x != 0 ? "r0.0" : "r0.1";
        var x = FootarManege.Rows[0].transform.Find(target == "r0.0" ? "Emey" : "PlushBall").position.x;
        Shoot();
        Play("hit b1 " + target, "hit b1 floor");
        Assert.Equal(x, PlayerPrefs.GetFloat("BallPo", 0));
        Assert.Equal(2, FootarManege.Rows.Count);
        // After one turn the first row sits 0.877 below 3.8, and a second row has been added.
        Assert.Equal(3.8f - 0.877f, FootarManege.Rows[0].transform.position.y, 4);
        Assert.True(File.Exists(SaveFile));
        Assert.Equal(FootarManege.BallScore, PlayerPrefs.GetInt("TBall", 0));
        Assert.Equal(2, PlayerPrefs.GetInt("Score", 0));
    }

    [Fact]
    public void ARowNextToTheBottomWarnsAndOneAtTheBottomLoses()
    {
        // Score 7 is preset so the test can check that the loss copies it into BestScore.
        PlayerPrefs.SetInt("Score", 7);
        // After one turn, the row with the 3-block is expected to play WorningAnim and keep only
        // that block, while LastPopup shows the loss.
        Saved(Row(-2.339f, Block(0, -2.339f, "3"), Thing(0.873f, -2.339f, "Star")), Row(-3.216f, Block(0.873f, -3.216f, "4")));
        Resume();
        Assert.False(Shown("LastPopup"));
        Shoot();
        Play("hit b1 floor");
        Assert.Equal("WorningAnim", Child(0, 0).GetComponent<Animator>().state);
        Assert.Equal(1, FootarManege.Rows[0].transform.childCount);
        Assert.True(Shown("LastPopup"));
        Assert.Equal(7, PlayerPrefs.GetInt("BestScore", 0));
    }

    [Fact]
    public void ASavedGameGoesOnWhereItStopped()
    {
        NewGame();
        Shoot();
        Play("hit b1 r0.1", "hit b1 floor");
        // The rows and launch x are captured before the host restarts on the same data folder, so
        // Resume has to rebuild them from the save and the stored settings.
        var rows = Children();
        var launch = PlayerPrefs.GetFloat("BallPo", 0);
        Host.Start(Data);
        Resume();
        Assert.Equal(rows, Children());
        Assert.Equal(2, FootarManege.BallScore);
        Assert.Equal(2, Object.FindObjectOfType<FootarManege>().Score);
        Assert.Equal(launch, GameObject.Find("Ballpostion").transform.position.x, 3);
    }

    [Fact]
    public void ARowGetsMoreBlocksAsTheScoreGrows()
    {
        NewGame();
        var game = Object.FindObjectOfType<FootarManege>();
        // At score 150, CreateEmey is expected to build a row of three to seven children, each at
        // its own x.
        game.Score = 150;
        game.CreateEmey();
        var row = FootarManege.Rows.Last().transform;
        Assert.InRange(row.childCount, 3, 7);
        Assert.Equal(row.childCount, Enumerable.Range(0, row.childCount).Select(i => row.GetChild(i).position.x).Distinct().Count());
        // An "Exception" text on the screen would mean building the row failed.
        Assert.DoesNotContain("Exception", Host.Screen());
    }

    [Fact]
    public void TheFontSizeFollowsTheNumber()
    {
        Saved(Row(2.046f, Block(-1, 2.046f, "5"), Block(0, 2.046f, "150"), Block(1, 2.046f, "12000")));
        Resume();
        // One-, three- and five-digit numbers are expected to get font sizes 110, 80 and 50.
        Assert.Equal(new[] { 110, 80, 50 }, Enumerable.Range(0, 3).Select(i => Child(0, i).transform.Find("Text").GetComponent<TextMesh>().fontSize));
    }
}
