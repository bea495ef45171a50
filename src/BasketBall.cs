/*
 * Drives the ball's scoring and out-of-bounds rules from Unity physics callbacks, reading and
 * writing flags on the shared gm.controls object. Each fixed step checks x against ±6.8: outside
 * tip-off a ball beyond that range is reported out of bounds, while during tip-off it ends a
 * pending buzzer beater, as does the ball dropping below y 2. A goal trigger awards points only
 * for a loose, falling, ungrabbed ball above y 3.4. Hits on players record who touched the ball
 * last and the shot value, and rim or other hits play a sound when they are fast enough.
 */
using UnityEngine;

public class BasketBall : MonoBehaviour
{
	private GameMaster gm;
	private Transform tr;
	private Rigidbody2D rb;
	private Vector2 vec2;
	private Transform p1BasketBoard, p1Rim;
	private BoxCollider2D p1BasketColl;
	private Transform p2BasketBoard, p2Rim;
	private BoxCollider2D p2BasketColl;
	private Transform p1PG, p1C, p2PG, p2C;
	private CircleCollider2D p1GoalControl, p2GoalControl;

	private int rand;
	
	void Awake ()
	{
		// GameObject.Find returns null for a missing name, so the chained GetComponent or
		// transform call throws here if the scene lacks any of these objects.
		gm = GameObject.Find ("GameMaster").GetComponent<GameMaster>();
		tr = transform;
		rb = rigidbody2D;
		
		p1BasketBoard = GameObject.Find ("P1BasketBoard").transform;
		p1Rim = GameObject.Find ("P1Rim").transform;
		p1BasketColl = GameObject.Find ("P1BasketBoard").GetComponent<BoxCollider2D>();
		p2BasketBoard = GameObject.Find ("P2BasketBoard").transform;
		p2Rim = GameObject.Find ("P2Rim").transform;
		p2BasketColl = GameObject.Find ("P2BasketBoard").GetComponent<BoxCollider2D>();
		p1PG = GameObject.Find ("P1PG").transform;
		p1C = GameObject.Find ("P1C").transform;
		p2PG = GameObject.Find ("P2PG").transform;
		p2C = GameObject.Find ("P2C").transform;
		p1GoalControl = GameObject.Find ("P1GoalControl").GetComponent<CircleCollider2D>();
		p2GoalControl = GameObject.Find ("P2GoalControl").GetComponent<CircleCollider2D>();
	}
	
	void FixedUpdate ()
	{
		if (!gm.controls.tipOff)
		{
			if (tr.position.x < -6.8f || tr.position.x > 6.8f) {gm.controls.OutOfBounds();}
		}
		else
		{
			if (gm.controls.buzzerBeater)
			{
				if (tr.position.x < -6.8f || tr.position.x > 6.8f) {gm.controls.buzzerBeater = false;}
				else if (tr.position.y < 2f) {gm.controls.buzzerBeater = false;}
			}
		}
	}
	
	void OnTriggerEnter2D (Collider2D coll)
	{
		if (coll == p1GoalControl)
		{
			if (!gm.controls.tipOff || gm.controls.buzzerBeater)
			{
				if (gm.controls.bBallPoss == 0)
				{
					// Entering p1GoalControl scores for side 2, and safeFromOwnGoal equal to 1
					// blocks it. A negative y velocity is required, so a ball rising through the
					// trigger does not score.
					if (rb.velocity.y < 0f && gm.controls.safeFromOwnGoal != 1 && !gm.controls.bBallBeingGrabbed)
					{
						if (tr.position.y > 3.4f)
						{
							if (gm.controls.buzzerBeater) {gm.controls.ScorePoint(2, true); gm.controls.buzzerBeater = false;}
							else {gm.controls.ScorePoint(2, false);}
							// Dividing by 30 almost stops the ball after a score, e.g. a velocity
							// of (3, -9) becomes (0.1, -0.3).
							rb.velocity /= 30f;
						}
					}
				}
			}
		}
		else if (coll == p2GoalControl)
		{
			if (!gm.controls.tipOff || gm.controls.buzzerBeater)
			{
				if (gm.controls.bBallPoss == 0)
				{
					if (rb.velocity.y < 0f && gm.controls.safeFromOwnGoal != 2 && !gm.controls.bBallBeingGrabbed)
					{
						if (tr.position.y > 3.4f)
						{
							if (gm.controls.buzzerBeater) {gm.controls.ScorePoint(1, true); gm.controls.buzzerBeater = false;}
							else {gm.controls.ScorePoint(1, false);}
							rb.velocity /= 30f;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Repeats the enter checks on every physics step the ball stays inside a trigger. A ball that
	/// entered while rising, held or possessed can therefore still score once those conditions
	/// clear.
	/// </summary>
	void OnTriggerStay2D (Collider2D coll)
	{
		if (coll == p1GoalControl)
		{
			if (!gm.controls.tipOff || gm.controls.buzzerBeater)
			{
				if (gm.controls.bBallPoss == 0)
				{
					if (rb.velocity.y < 0f && gm.controls.safeFromOwnGoal != 1 && !gm.controls.bBallBeingGrabbed)
					{
						if (tr.position.y > 3.4f)
						{
							if (gm.controls.buzzerBeater) {gm.controls.ScorePoint(2, true); gm.controls.buzzerBeater = false;}
							else {gm.controls.ScorePoint(2, false);}
							rb.velocity /= 30f;
						}
					}
				}
			}
		}
		else if (coll == p2GoalControl)
		{
			if (!gm.controls.tipOff || gm.controls.buzzerBeater)
			{
				if (gm.controls.bBallPoss == 0)
				{
					if (rb.velocity.y < 0f && gm.controls.safeFromOwnGoal != 2 && !gm.controls.bBallBeingGrabbed)
					{
						if (tr.position.y > 3.4f)
						{
							if (gm.controls.buzzerBeater) {gm.controls.ScorePoint(1, true); gm.controls.buzzerBeater = false;}
							else {gm.controls.ScorePoint(1, false);}
							rb.velocity /= 30f;
						}
					}
				}
			}
		}
	}

	void OnCollisionEnter2D (Collision2D coll)
	{
		// Any contact at all re-enables player collisions that were switched off.
		if (gm.controls.p1CollDisabled) {gm.controls.ToggleColl(true, 1);}
		if (gm.controls.p2CollDisabled) {gm.controls.ToggleColl(true, 2);}
		// The branch is chosen by the parent of the touched collider. lastPoss 1 to 4 marks which
		// of the four players touched last, and any player touch clears safeFromOwnGoal.
		if (coll.transform.parent == p1PG)
		{
			if (gm.controls.safeFromOwnGoal != 0)
			{
				gm.controls.safeFromOwnGoal = 0;
			}
			// For side 1, a player at x > 0 makes the shot worth 3. Side 2 uses x < 0 instead, so
			// each side's three-point area is its opposite half.
			if (gm.controls.trP1pgB.position.x > 0f)
			{
				gm.controls.lastShot = 3;
			}
			else
			{
				gm.controls.lastShot = 2;
			}
			// Each player touch damps the ball, e.g. a speed of 8 drops to 5.
			rb.velocity /= 1.6f;
			gm.controls.lastPoss = 1;
		}
		else if (coll.transform.parent == p1C)
		{
			if (gm.controls.safeFromOwnGoal != 0)
			{
				gm.controls.safeFromOwnGoal = 0;
			}
			if (gm.controls.trP1cB.position.x > 0f)
			{
				gm.controls.lastShot = 3;
			}
			else
			{
				gm.controls.lastShot = 2;
			}
			rb.velocity /= 1.6f;
			gm.controls.lastPoss = 2;
		}
		else if (coll.transform.parent == p2PG)
		{
			if (gm.controls.safeFromOwnGoal != 0)
			{
				gm.controls.safeFromOwnGoal = 0;
			}
			if (gm.controls.trP2pgB.position.x < 0f)
			{
				gm.controls.lastShot = 3;
			}
			else
			{
				gm.controls.lastShot = 2;
			}
			rb.velocity /= 1.6f;
			gm.controls.lastPoss = 3;
		}
		else if (coll.transform.parent == p2C)
		{
			if (gm.controls.safeFromOwnGoal != 0)
			{
				gm.controls.safeFromOwnGoal = 0;
			}
			if (gm.controls.trP2cB.position.x < 0f)
			{
				gm.controls.lastShot = 3;
			}
			else
			{
				gm.controls.lastShot = 2;
			}
			rb.velocity /= 1.6f;
			gm.controls.lastPoss = 4;
		}
		else if (coll.transform == p1Rim || coll.transform == p2Rim)
		{
			// The squared speed is compared, so no square root is taken. The threshold of 20 is a
			// speed of about 4.47, and 30 for other surfaces is about 5.48.
			if (coll.relativeVelocity.sqrMagnitude > 20f)
			{
				gm.soundMaster.PlaySoundEffect(3);
			}
		}
		else
		{
			if (coll.relativeVelocity.sqrMagnitude > 30f)
			{
				gm.soundMaster.PlaySoundEffect(3);
			}
		}

	}
}
