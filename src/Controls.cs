using UnityEngine;

/// <summary>
/// The match on the court: tip-offs, the clock, the score, and the state the ball reads and writes.
/// </summary>
public class Controls : MonoBehaviour
{
    /// <summary>
    /// The match length in seconds.
    /// </summary>
    private const float MatchLength = 120.0f;

    //Match
    public int playerCount;
    public int p1Team;
    public int p2Team;
    public int p1Score;
    public int p2Score;
    public float timeLeft;

    //Ball state
    public bool tipOff = true;
    public bool buzzerBeater;
    public int bBallPoss;
    public int safeFromOwnGoal;
    public bool bBallBeingGrabbed;
    public bool p1CollDisabled;
    public bool p2CollDisabled;
    public int lastShot = 2;
    /// <summary>
    /// 0 no touch since the tip-off, 1 P1PG, 2 P1C, 3 P2PG, 4 P2C.
    /// </summary>
    public int lastPoss;

    //Transforms
    public Transform trP1pgB;
    public Transform trP1cB;
    public Transform trP2pgB;
    public Transform trP2cB;
    private Transform ball;
    private Rigidbody2D ballRb;
    private Collider2D ballColl;
    private Vector3 ballStart;

    void Awake()
    {
        trP1pgB = GameObject.Find("P1PGB").transform;
        trP1cB = GameObject.Find("P1CB").transform;
        trP2pgB = GameObject.Find("P2PGB").transform;
        trP2cB = GameObject.Find("P2CB").transform;

        ball = GameObject.Find("BasketBall").transform;
        ballRb = ball.GetComponent<Rigidbody2D>();
        ballColl = ball.GetComponent<Collider2D>();
        ballStart = ball.position;
    }

    /// <summary>
    /// A tip-off ends at the first touch while time is left; in play the clock runs, and when it
    /// runs out with the ball loose a shot in the air may still score.
    /// </summary>
    void FixedUpdate()
    {
        if (tipOff)
        {
            if (lastPoss != 0 && timeLeft > 0.0f)
            {
                tipOff = false;
            }
        }
        else
        {
            timeLeft -= Time.fixedDeltaTime;
            if (timeLeft <= 0.0f)
            {
                timeLeft = 0.0f;
                tipOff = true;
                buzzerBeater = bBallPoss == 0;
            }
        }
    }

    public void GotoStartGame(int playerCount, int p1Team, int p2Team, bool newGame)
    {
        this.playerCount = playerCount;
        this.p1Team = p1Team;
        this.p2Team = p2Team;

        if (newGame)
        {
            p1Score = 0;
            p2Score = 0;
            timeLeft = MatchLength;
        }

        TipOff();
    }

    private void TipOff()
    {
        tipOff = true;
        lastPoss = 0;
        lastShot = 2;
        ball.position = ballStart;
        ballRb.velocity = Vector2.zero;
    }

    /// <summary>
    /// A basket in play is followed by a tip-off; after a buzzer beater play stays stopped.
    /// </summary>
    public void ScorePoint(int player, bool buzzerBeater)
    {
        if (player == 1)
        {
            p1Score += lastShot;
        }
        else
        {
            p2Score += lastShot;
        }

        if (!buzzerBeater)
        {
            TipOff();
        }
    }

    public void OutOfBounds()
    {
        TipOff();
    }

    /// <summary>
    /// Turns collision between the ball and one side's two players on or off.
    /// </summary>
    public void ToggleColl(bool on, int player)
    {
        if (player == 1)
        {
            p1CollDisabled = !on;
        }
        else
        {
            p2CollDisabled = !on;
        }

        foreach (Transform body in player == 1 ? new Transform[] { trP1pgB, trP1cB } : new Transform[] { trP2pgB, trP2cB })
        {
            Physics2D.IgnoreCollision(ballColl, body.GetComponent<Collider2D>(), !on);
        }
    }
}
