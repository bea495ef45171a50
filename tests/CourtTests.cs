/*
 * Checks the ball's rules by driving the built scene with text commands, then reading the match
 * state from the controls object. StartMatch reaches the court through the same three menu taps a
 * player uses. InPlay adds a touch that ends the tip-off, and Shoot measures the points one ball
 * placement yields. Most tests are theories run with `mp` false and true, so each rule is checked
 * on both courts. A test must start a match first, because `c` is only set there.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The ball's rules on the single-player court, and on the multiplayer court (mp).
/// </summary>
public class CourtTests : SceneTest
{
    /// <summary>
    /// Fetched again after every Build, which reassigns gm from the newly built scene.
    /// </summary>
    private Controls c;

    private void StartMatch(bool mp)
    {
        Build(mp);
        c = gm.controls;
        Run("tap TapToContinue", "tap QuickGameBtn", "tap StartGameBtn");
    }

    /// <summary>
    /// A match whose tip-off ended with a touch by P1PG.
    /// </summary>
    private void InPlay(bool mp)
    {
        StartMatch(mp);
        Run("hit P1PGB 1", "step 1");
        Assert.False(c.tipOff);
    }

    private static Vector3 Ball()
    {
        return GameObject.Find("BasketBall").transform.position;
    }

    /// <summary>
    /// Puts the ball there for one step, then takes it out of the hoops; returns the points scored.
    /// </summary>
    private int Shoot(string where)
    {
        // Sums both sides' scores so a basket for either counts; 2 before and 4 after returns 2.
        int before = c.p1Score + c.p2Score;
        Run("put BasketBall " + where, "step 1");
        int scored = c.p1Score + c.p2Score - before;
        // Moving the ball out and stepping keeps a ball left in the hoop from scoring during the
        // next call's step.
        Run("put BasketBall 0 1", "step 1");
        return scored;
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void OutOfBoundsRestartsWithATipOffButNotDuringOne(bool mp)
    {
        StartMatch(mp);
        Run("put BasketBall -7 0", "step 1");
        Assert.Equal(-7f, Ball().x);
        // InPlay rebuilds the scene, so the next out-of-bounds case runs on a fresh match whose
        // tip-off is already over.
        InPlay(mp);
        Run("put BasketBall 7 0 1 0", "step 1");
        Assert.True(c.tipOff);
        Assert.Equal(0, c.lastPoss);
        Assert.Equal(0f, Ball().x);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void FallingBallScoresForTheOtherSide(bool mp)
    {
        InPlay(mp);
        // Falling at height 3.8 over x 5.8 counts in the positive-side hoop for player 1. The
        // basket starts a new tip-off with the ball put back at height 1.
        Run("put BasketBall 5.8 3.8 0 -1", "step 1");
        Assert.Equal(2, c.p1Score);
        Assert.True(c.tipOff);
        Assert.Equal(1f, Ball().y);
        Run("hit P2PGB 1", "step 1", "put BasketBall -5.8 3.8 0 -1", "step 1");
        Assert.Equal(2, c.p2Score);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ShotsFromPastMidcourtAreWorthThree(bool mp)
    {
        InPlay(mp);
        // Past midcourt is positive x for player 1's bodies and negative x for player 2's. So
        // P1PGB touching at 2 marks 3, and at -2 marks 2.
        foreach ((string body, int pastMidcourt) in new[] { ("P1PGB", 2), ("P1CB", 2), ("P2PGB", -2), ("P2CB", -2) })
        {
            Run("put " + body + " " + pastMidcourt + " -2", "hit " + body + " 1");
            Assert.Equal(3, c.lastShot);
            Run("put " + body + " " + -pastMidcourt + " -2", "hit " + body + " 1");
            Assert.Equal(2, c.lastShot);
        }
        // The three-point mark carries into the next basket: after P2CB touches at -2, a basket at
        // -5.8 adds 3 for player 2.
        Run("put P2CB -2 -2", "hit P2CB 1", "put BasketBall -5.8 3.8 0 -1", "step 1");
        Assert.Equal(3, c.p2Score);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void NoBasketUnlessLooseFallingAndHigh(bool mp)
    {
        StartMatch(mp);
        Assert.Equal(0, Shoot("5.8 3.8 0 -1"));
        Run("hit P1PGB 1", "step 1");
        // Each remaining case breaks one condition: a rising ball, a height of 3.3, a held ball, a
        // ball being grabbed, then the own-goal guard.
        Assert.Equal(0, Shoot("5.8 3.8 0 1"));
        Assert.Equal(0, Shoot("5.8 3.3 0 -1"));
        c.bBallPoss = 1;
        Assert.Equal(0, Shoot("5.8 3.8 0 -1"));
        c.bBallPoss = 0;
        c.bBallBeingGrabbed = true;
        Assert.Equal(0, Shoot("5.8 3.8 0 -1"));
        c.bBallBeingGrabbed = false;
        // A value of 2 blocks the positive-side hoop and 1 blocks the negative side. With 1, the
        // positive side still scores 2.
        c.safeFromOwnGoal = 2;
        Assert.Equal(0, Shoot("5.8 3.8 0 -1"));
        c.safeFromOwnGoal = 1;
        Assert.Equal(0, Shoot("-5.8 3.8 0 -1"));
        Assert.Equal(2, Shoot("5.8 3.8 0 -1"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void BallStayingInTheHoopScoresOnceWhenItFalls(bool mp)
    {
        InPlay(mp);
        Run("put BasketBall 5.8 3.8 0 1", "step 1", "put BasketBall 5.8 3.9 0 -1", "step 3");
        Assert.Equal(2, c.p1Score);
    }

    [Fact]
    public void BuzzerBeaterScoresOnceWhenTheClockRunsOut()
    {
        InPlay(false);
        // Runs the clock to 0 while the ball is loose and rising at height 4, which sets the
        // buzzer-beater flag.
        Run("put BasketBall 0 4 0 1", "step 6010");
        Assert.Equal(0f, c.timeLeft);
        Assert.True(c.tipOff);
        Assert.True(c.buzzerBeater);
        Run("put BasketBall 5.8 3.8 0 -1", "step 3");
        Assert.Equal(2, c.p1Score);
        Assert.False(c.buzzerBeater);
        Assert.True(c.tipOff);
    }

    [Fact]
    public void BuzzerBeaterIsLostBelowTwoOrOffCourtAndNeverWhenHeld()
    {
        InPlay(false);
        // The flag survives a step at height 2.5 and is cleared at 1.9.
        Run("put BasketBall 0 4 0 1", "step 6010", "put BasketBall 0 2.5", "step 1");
        Assert.True(c.buzzerBeater);
        Run("put BasketBall 0 1.9", "step 1");
        Assert.False(c.buzzerBeater);
        c.buzzerBeater = true;
        Run("put BasketBall 7 3", "step 1");
        Assert.False(c.buzzerBeater);
        InPlay(false);
        c.bBallPoss = 1;
        Run("put BasketBall 0 4 0 1", "step 6010");
        Assert.False(c.buzzerBeater);
    }

    [Fact]
    public void MultiplayerBallHasNoBuzzerBeater()
    {
        InPlay(true);
        Run("put BasketBall 0 4 0 1", "step 6010", "put BasketBall 5.8 3.8 0 -1", "step 1");
        Assert.Equal(0f, c.timeLeft);
        Assert.Equal(0, c.p1Score);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TouchesRecordPossessionClearSafetyAndSlowTheBall(bool mp)
    {
        StartMatch(mp);
        foreach ((string body, int poss) in new[] { ("P1PGB", 1), ("P1CB", 2), ("P2PGB", 3), ("P2CB", 4) })
        {
            c.safeFromOwnGoal = 1;
            // With the ball moving at 8 along x, a hit of 3 leaves an x velocity of 5. lastPoss
            // takes the body's number, from 1 to 4.
            Run("put BasketBall 0 1 8 0", "hit " + body + " 3");
            Assert.Equal(poss, c.lastPoss);
            Assert.Equal(0, c.safeFromOwnGoal);
            Assert.Equal(5f, GameObject.Find("BasketBall").GetComponent<Rigidbody2D>().velocity.x);
        }
        Run("step 1");
        Assert.False(c.tipOff);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AnyContactTurnsDisabledPlayerCollisionBackOn(bool mp)
    {
        StartMatch(mp);
        c.ToggleColl(false, 1);
        c.ToggleColl(false, 2);
        Assert.StartsWith("no contact", Run("hit P2CB 3"));
        // A rim hit turns collision back on for both sides, so the next P2CB hit counts as
        // possession 4.
        Run("hit P1Rim 1");
        Assert.False(c.p1CollDisabled);
        Assert.False(c.p2CollDisabled);
        Run("hit P2CB 3");
        Assert.Equal(4, c.lastPoss);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ImpactSoundsAboveTheirThresholds(bool mp)
    {
        StartMatch(mp);
        // The rim sound starts between impacts of 4.4 and 4.5 and the board sound between 5.4 and
        // 5.5; both print sfx3.
        Assert.Equal("sound sfx3\n", Run("hit P1Rim 4.5"));
        Assert.Equal("", Run("hit P2Rim 4.4"));
        Assert.Equal("", Run("hit P1BasketBoard 5.4"));
        Assert.Equal("sound sfx3\n", Run("hit P2BasketBoard 5.5"));
    }
}
