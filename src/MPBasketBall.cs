/*
 * Ball behaviour for the two-sided match. Each physics step it checks for out-of-bounds. It
 * reports a score when a loose, falling ball enters or stays in a goal trigger high enough. On
 * contact it records which player touched the ball last and whether that touch counts as a three.
 * All game state it reads and writes lives on MPControls, found on the GameMaster object. This
 * component only reports events and adjusts the ball's velocity.
 */
using UnityEngine;

public class MPBasketBall : MonoBehaviour 
{
    private MPControls mpControls;
	private SoundMaster soundMaster;

    //Transforms
    private Transform tr;

    //Rigidbody
    private Rigidbody2D rb;
    private Vector2 vec2;

    //Transform/Colliders
    private Transform p1BasketBoard;
    private Transform p1Rim;
    private BoxCollider2D p1BasketColl;
    private Transform p2BasketBoard;
    private Transform p2Rim;
    private BoxCollider2D p2BasketColl;

	//Players Transforms
	private Transform p1PG;
	private Transform p1C;
	private Transform p2PG;
	private Transform p2C;

	//Triggers
	private CircleCollider2D p1GoalControl;
	private CircleCollider2D p2GoalControl;

	private int rand;

    void Awake()
    {
        // Both components are found on the object named GameMaster, not on this ball.
        mpControls = GameObject.Find("GameMaster").GetComponent<MPControls>();
		soundMaster = GameObject.Find("GameMaster").GetComponent<SoundMaster>();

        //Transforms
        tr = transform;

        //Rigidbody
        rb = GetComponent<Rigidbody2D>();

        p1BasketBoard = GameObject.Find("P1BasketBoard").transform;
        p1Rim = GameObject.Find("P1Rim").transform;
        p1BasketColl = GameObject.Find("P1BasketBoard").GetComponent<BoxCollider2D>();
        p2BasketBoard = GameObject.Find("P2BasketBoard").transform;
        p2Rim = GameObject.Find("P2Rim").transform;
        p2BasketColl = GameObject.Find("P2BasketBoard").GetComponent<BoxCollider2D>();

		p1PG = GameObject.Find("P1PG").transform;
		p1C = GameObject.Find("P1C").transform;
		p2PG = GameObject.Find("P2PG").transform;
		p2C = GameObject.Find("P2C").transform;

		p1GoalControl = GameObject.Find("P1GoalControl").GetComponent<CircleCollider2D>();
		p2GoalControl = GameObject.Find("P2GoalControl").GetComponent<CircleCollider2D>();
    }

	void Start()
	{

	}

    void FixedUpdate()
    {        
        // Bounds are checked only after tip-off. Beyond x = ±6.8, OutOfBounds is called on every
        // physics step the ball stays outside.
        if(!mpControls.tipOff)
        {
            if (tr.position.x < -6.8f || tr.position.x > 6.8f)
            {
                mpControls.OutOfBounds();
            }
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
		// Player one's trigger calls ScorePoint(2) and player two's calls ScorePoint(1). A score
		// needs no tip-off, nobody in possession, a falling ball, no own-goal protection for that
		// side, no grab, and a height above 3.4.
		if (coll == p1GoalControl)
		{
			if (!mpControls.tipOff && mpControls.bBallPoss == 0)
			{
				if (rb.velocity.y < 0 && mpControls.safeFromOwnGoal != 1 && !mpControls.bBallBeingGrabbed)
				{
					if (tr.position.y > 3.4f)
					{
						mpControls.ScorePoint(2);
						// Dividing by 30 almost stops the ball: a velocity of (3, -6) becomes
						// (0.1, -0.2).
						rb.velocity = rb.velocity / 30;
					}
				}
			}
		}
		else if (coll == p2GoalControl)
		{
			if (!mpControls.tipOff && mpControls.bBallPoss == 0)
			{
				if (rb.velocity.y < 0 && mpControls.safeFromOwnGoal != 2 && !mpControls.bBallBeingGrabbed)
				{
					if (tr.position.y > 3.4f)
					{
						mpControls.ScorePoint(1);
						rb.velocity = rb.velocity / 30;
					}
				}
			}
		}
    }

    /// <summary>
    /// Repeats the enter test on every frame the ball stays inside. A ball already in the trigger
    /// therefore still scores once the conditions become true, for example when a grab ends.
    /// </summary>
    void OnTriggerStay2D(Collider2D coll)
    {
		if (coll == p1GoalControl)
		{
			if (!mpControls.tipOff && mpControls.bBallPoss == 0)
			{
				if (rb.velocity.y < 0 && mpControls.safeFromOwnGoal != 1 && !mpControls.bBallBeingGrabbed)
				{
					if (tr.position.y > 3.4f)
					{
						mpControls.ScorePoint(2);
						rb.velocity = rb.velocity / 30;
					}
				}
			}
		}
		else if (coll == p2GoalControl)
		{
			if (!mpControls.tipOff && mpControls.bBallPoss == 0)
			{
				if (rb.velocity.y < 0 && mpControls.safeFromOwnGoal != 2 && !mpControls.bBallBeingGrabbed)
				{
					if (tr.position.y > 3.4f)
					{
						mpControls.ScorePoint(1);
						rb.velocity = rb.velocity / 30;
					}
				}
			}
		}
    }
 
    /// <summary>
    /// Any collision at all turns back on whichever side's player collisions are disabled.
    /// </summary>
    void OnCollisionEnter2D(Collision2D coll)
    {
		//Ball can collide with players now
		if (mpControls.p1CollDisabled)
		{
			mpControls.ToggleColl(true, 1);
		}
		if (mpControls.p2CollDisabled)
		{
			mpControls.ToggleColl(true, 2);
		}

		//Check to see which player the ball is contacting
		if (coll.transform.parent == p1PG)
		{
			//Reset safety if necessary
			if (mpControls.safeFromOwnGoal != 0)
			{
				// Player hits are recognised by the collider's parent transform. A touch clears
				// own-goal protection and sets lastPoss to 1 for P1PG, 2 for P1C, 3 for P2PG and 4
				// for P2C.
				mpControls.safeFromOwnGoal = 0;
			}

			//Check if last shot or not
			if (mpControls.trP1pgB.position.x > 0)
			{
				// For player one a touch counts as 3 when the matching B transform is at x > 0,
				// otherwise 2; player two mirrors this with x < 0. The ball is then slowed by 1.6,
				// so (8, 4) becomes (5, 2.5).
				mpControls.lastShot = 3;
			}
			else 
			{
				mpControls.lastShot = 2;
			}

			//Slow the ball down
			rb.velocity = rb.velocity / 1.6f;
			
			//Game Logic
			mpControls.lastPoss = 1;
		}
		else if (coll.transform.parent == p1C)
		{
			//Reset safety if necessary
			if (mpControls.safeFromOwnGoal != 0)
			{
				mpControls.safeFromOwnGoal = 0;
			}

			//Check if last shot or not
			if (mpControls.trP1cB.position.x > 0)
			{
				mpControls.lastShot = 3;
			}
			else 
			{
				mpControls.lastShot = 2;
			}
			
			//Slow the ball down
			rb.velocity = rb.velocity / 1.6f;
			
			//Game Logic
			mpControls.lastPoss = 2;
		}
		else if (coll.transform.parent == p2PG)
		{
			//Reset safety if necessary
			if (mpControls.safeFromOwnGoal != 0)
			{
				mpControls.safeFromOwnGoal = 0;
			}

			//Check if last shot or not
			if (mpControls.trP2pgB.position.x < 0)
			{
				mpControls.lastShot = 3;
			}
			else 
			{
				mpControls.lastShot = 2;
			}

			//Slow the ball down
			rb.velocity = rb.velocity / 1.6f;
			
			//Game Logic
			mpControls.lastPoss = 3;
		}
		else if (coll.transform.parent == p2C)
		{
			//Reset safety if necessary
			if (mpControls.safeFromOwnGoal != 0)
			{
				mpControls.safeFromOwnGoal = 0;
			}

			//Check if last shot or not
			if (mpControls.trP2cB.position.x < 0)
			{
				mpControls.lastShot = 3;
			}
			else 
			{
				mpControls.lastShot = 2;
			}

			//Slow the ball down
			rb.velocity = rb.velocity / 1.6f;
			
			//Game Logic
			mpControls.lastPoss = 4;
		}
        else if (coll.transform == p1Rim || coll.transform == p2Rim)
        {
            // A rim hit plays sound 3 when the squared relative speed is above 20 (a speed of
            // about 4.5). Other surfaces need more than 30 (about 5.5).
            if (coll.relativeVelocity.sqrMagnitude > 20.0f)
            {
                soundMaster.PlaySoundEffect(3);
            }
        }
        else 
        {
            if (coll.relativeVelocity.sqrMagnitude > 30.0f)
            {
                soundMaster.PlaySoundEffect(3);
            }
        }
        
    }
}
