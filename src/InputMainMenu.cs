/*
 * Drives the quick-game setup screen from touch input. Each frame, every touch is matched to a
 * menu button by a 2D point raycast, and the button it hits changes the selected teams, jerseys or
 * player count, or leaves the screen. The team arrows support press-and-hold, so each arrow keeps
 * state across frames: the finger that started the press, a timer and a repeat interval that
 * shrinks. The selections stay in this component until the start button passes them to the sprite,
 * controls and sound components reached through GameMaster. After that handoff the component
 * disables itself.
 */
using UnityEngine;

public class InputMainMenu : MonoBehaviour 
{
    /// <summary>
    /// GameMaster on the same GameObject. Every sprite, sound, controls and screen change made here
    /// goes through it.
    /// </summary>
    private GameMaster gm;

    /// <summary>
    /// Selected team indexes. Every step wraps them so they stay in 0 to 29, because they also
    /// index gm.teamSkill.
    /// </summary>
    private int p1Team;
    private int p2Team = 14;

    /// <summary>
    /// True selects the road jersey for that side. The jersey buttons flip it, and it is passed
    /// with the team to every sprite call.
    /// </summary>
    private bool p1RoadJersey;
    private bool p2RoadJersey = true;

    /// <summary>
    /// Only compared against 0 in this class. While it is 0, the 0P and 2P buttons are accepted;
    /// otherwise only 1P is.
    /// </summary>
    private int gameMode;
    /// <summary>
    /// Number of human players passed to GotoStartGame. The matching buttons set it to 0, 1 or 2.
    /// </summary>
    private int playerCount;

    /// <summary>
    /// Not read or written anywhere in this class.
    /// </summary>
    private int editingTeam;

	//Unplayable Versions
	public bool unPlayable;

	//Touches
    private float p1TeamUpTimer;
    /// <summary>
    /// Hold-to-repeat state, one set per arrow. FingerID is -1 while the arrow is not held. Timer
    /// adds up frame time while the arrow is held, and Target is the delay before the next repeat.
    /// </summary>
    private float p1TeamUpTarget;
    private int p1TeamUpFingerID = -1;

    private float p1TeamDownTimer;
    private float p1TeamDownTarget;
    private int p1TeamDownFingerID = -1;

    private float p2TeamUpTimer;
    private float p2TeamUpTarget;
    private int p2TeamUpFingerID = -1;

    private float p2TeamDownTimer;
    private float p2TeamDownTarget;
    private int p2TeamDownFingerID = -1;

    //Transforms
    private Transform startGameBtn;
    private Transform qgBackBtn;
    private Transform zeroPBtn;
    private Transform onePBtn;
    private Transform twoPBtn;

	private GameObject mainMenu;
	private GameObject teamChooser;
    private Transform p1TeamUp;
    private Transform p1TeamDown;
    private Transform p2TeamUp;
    private Transform p2TeamDown;
    private Transform p1RoadJerseyBtn;
    private Transform p2RoadJerseyBtn;
    /// <summary>
    /// Selection marker, moved onto whichever player-count button was accepted last.
    /// </summary>
    private Transform pCSelected;

    //Raycast calc.
    private RaycastHit2D hit;

    /// <summary>
    /// Resolves every button by its scene object name. GameObject.Find only sees active objects, so
    /// each of these must be active when Awake runs, or the .transform access throws.
    /// </summary>
    void Awake()
    {
        gm = GetComponent<GameMaster>();

        startGameBtn = GameObject.Find("StartGameBtn").transform;
        qgBackBtn = GameObject.Find("QGBackBtn").transform;
        zeroPBtn = GameObject.Find("0P").transform;
        onePBtn = GameObject.Find("1P").transform;
        twoPBtn = GameObject.Find("2P").transform;

		mainMenu = GameObject.Find("MainMenu");
		teamChooser = GameObject.Find("TeamChooser");
        p1TeamUp = GameObject.Find("P1TeamUp").transform;
        p1TeamDown = GameObject.Find("P1TeamDown").transform;
        p2TeamUp = GameObject.Find("P2TeamUp").transform;
        p2TeamDown = GameObject.Find("P2TeamDown").transform;
        p1RoadJerseyBtn = GameObject.Find("P1RoadJerseyBtn").transform;
        p2RoadJerseyBtn = GameObject.Find("P2RoadJerseyBtn").transform;
        pCSelected = GameObject.Find("PCSelected").transform;
    }

    /// <summary>
    /// Start runs after every Awake and overwrites the field initializers. The screen therefore
    /// opens with teams 11 and 25, one player and mode 0.
    /// </summary>
    void Start()
    {
        p1Team = 11;
        p2Team = 25;

        playerCount = 1;
        gameMode = 0;
    }

    void Update()
    {
        //Exit Button
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The Escape key (the back button on Android) returns to the intro screen with the
            // back sound.
            gm.ScreenTransition("Intro");
            gm.soundMaster.PlaySoundEffect(6);
        }

        // Touches are handled in index order. More than one finger can act in the same frame, for
        // example one on each side's arrows.
        for (int i = 0; i < Input.touches.Length; i++)
        {
            // A zero direction turns the raycast into a point test. hit holds the collider under
            // the touch's world position, or a null transform when there is none, which matches no
            // button.
            hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.touches[i].position), Vector2.zero);

            // Began handles taps and starts holds, and Ended or Canceled releases holds. Any other
            // phase (Moved or Stationary) drives the hold repeat further down.
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                if (hit.transform == startGameBtn)
                {
					// In the unplayable build, the start button only plays sound 6 and the screen
					// stays as it is.
					if (!unPlayable)
                	{
						gm.ScreenTransition("QG");
						
						// Sprite slot 0 gets player one's team and jersey and slot 1 gets player
						// two's, before the controls start the game with the same teams.
						gm.spriteMaster.TeamSwitch(0, p1Team, p1RoadJersey);
						gm.spriteMaster.TeamSwitch(1, p2Team, p2RoadJersey);
						
						// After GotoStartGame the block plays sound 5, changes the music and
						// disables this component, so no later Update reads menu touches. The rest
						// of this frame's touch loop still runs.
						gm.controls.GotoStartGame(playerCount, p1Team, p2Team, true);
						
						gm.soundMaster.PlaySoundEffect(5);

						//Music Looper Change
						gm.soundMaster.ChangeMusic(1);
						
						//Disable Input
						gm.inputMainMenu.enabled = false;

					}
					else
					{
						gm.soundMaster.PlaySoundEffect(6);
					}
                }
                else if (hit.transform == p1TeamUp)
                {
                    // Up only starts while this side's Down arrow is not held, so the two arrows
                    // never repeat at once. A tap still steps once straight away, before any hold
                    // delay.
                    if (p1TeamDownFingerID == -1)
                    {
                        p1TeamUpFingerID = Input.GetTouch(i).fingerId;
                        p1TeamUpTimer = 0.0f;
                        p1TeamUpTarget = 0.3f;

                        // Up steps backwards with wrap-around: team 0 goes to 29.
                        p1Team--;
                        if (p1Team < 0)
                        {
                            p1Team = 29;
                        }

                        // Redraws side 0 with the new team, the current jersey and that team's
                        // skill value.
                        gm.spriteMaster.MenuTeamInfoSwitch(0, p1Team, p1RoadJersey, gm.teamSkill[p1Team]);
                        gm.soundMaster.PlaySoundEffect(5);
                    }
                }
                else if (hit.transform == p1TeamDown)
                {
                    if (p1TeamUpFingerID == -1)
                    { 
                        p1TeamDownFingerID = Input.GetTouch(i).fingerId;
                        p1TeamDownTimer = 0.0f;
                        p1TeamDownTarget = 0.3f;

                        // Down steps forwards with wrap-around: team 29 goes to 0.
                        p1Team++;
                        if (p1Team > 29)
                        {
                            p1Team = 0;
                        }

                        gm.spriteMaster.MenuTeamInfoSwitch(0, p1Team, p1RoadJersey, gm.teamSkill[p1Team]);
                        gm.soundMaster.PlaySoundEffect(5);
                    }
                }
                else if (hit.transform == p2TeamUp)
                {
                    // Player two's arrows follow the same rules on sprite side 1, each blocked
                    // while the opposite arrow is held.
                    if (p2TeamDownFingerID == -1)
                    { 
                        p2TeamUpFingerID = Input.GetTouch(i).fingerId;
                        p2TeamUpTimer = 0.0f;
                        p2TeamUpTarget = 0.3f;

                        p2Team --;
                        if (p2Team < 0)
                        {
                            p2Team = 29;
                        }

                        gm.spriteMaster.MenuTeamInfoSwitch(1, p2Team, p2RoadJersey, gm.teamSkill[p2Team]);
                        gm.soundMaster.PlaySoundEffect(5);
                    }
                }
                else if (hit.transform == p2TeamDown)
                {
                    if (p2TeamUpFingerID == -1)
                    {
                        p2TeamDownFingerID = Input.GetTouch(i).fingerId;
                        p2TeamDownTimer = 0.0f;
                        p2TeamDownTarget = 0.3f;

                        p2Team++;
                        if (p2Team > 29)
                        {
                            p2Team = 0;
                        }

                        gm.spriteMaster.MenuTeamInfoSwitch(1, p2Team, p2RoadJersey, gm.teamSkill[p2Team]);
                        gm.soundMaster.PlaySoundEffect(5);
                    }
                }
                else if (hit.transform == p1RoadJerseyBtn)
                {
                    // Flips the jersey and redraws. The team index does not change.
                    if (p1RoadJersey == false)
                    {
                        p1RoadJersey = true;
                    }
                    else
                    {
                        p1RoadJersey = false;                        
                    }

                    gm.spriteMaster.MenuTeamInfoSwitch(0, p1Team, p1RoadJersey, gm.teamSkill[p1Team]);
                    gm.soundMaster.PlaySoundEffect(5);
                }
                else if (hit.transform == p2RoadJerseyBtn)
                {
                    if (p2RoadJersey == false)
                    {
                        p2RoadJersey = true;
                    }
                    else
                    {
                        p2RoadJersey = false;
                    }

                    gm.spriteMaster.MenuTeamInfoSwitch(1, p2Team, p2RoadJersey, gm.teamSkill[p2Team]);
                    gm.soundMaster.PlaySoundEffect(5);
                }
                else if (hit.transform == zeroPBtn)
                {
                    // 0P is accepted only in mode 0. Otherwise the tap is refused with sound 6 and
                    // the marker and playerCount stay as they were.
                    if (gameMode == 0)
                    {
                        playerCount = 0;

                        pCSelected.position = zeroPBtn.position;
						gm.soundMaster.PlaySoundEffect(5);
                    }
					else
					{
						gm.soundMaster.PlaySoundEffect(6);
					}
                }
                else if (hit.transform == onePBtn)
                {
                    // 1P is accepted in every mode.
                    playerCount = 1;

                    pCSelected.position = onePBtn.position;
					gm.soundMaster.PlaySoundEffect(5);
                }
                else if (hit.transform == twoPBtn)
                {
                    // 2P follows the same mode-0 rule as 0P.
                    if (gameMode == 0)
                    {
                        playerCount = 2;

                        pCSelected.position = twoPBtn.position;
						gm.soundMaster.PlaySoundEffect(5);
                    }
					else
					{
						gm.soundMaster.PlaySoundEffect(6);
					}
                }
                else if (hit.transform == qgBackBtn)
                {
					// The back button does the same as Escape.
					gm.ScreenTransition("Intro");
					gm.soundMaster.PlaySoundEffect(6);
                }

            }
            else if (Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled)
            {
                // Releases whichever arrow this finger holds. Clearing the ID lets either arrow on
                // that side be pressed again.
                if (Input.GetTouch(i).fingerId == p1TeamUpFingerID)
                {
                    p1TeamUpFingerID = -1;
                }
                else if (Input.GetTouch(i).fingerId == p1TeamDownFingerID)
                {
                    p1TeamDownFingerID = -1;
                }
                else if (Input.GetTouch(i).fingerId == p2TeamUpFingerID)
                {
                    p2TeamUpFingerID = -1;
                }
                else if (Input.GetTouch(i).fingerId == p2TeamDownFingerID)
                {
                    p2TeamDownFingerID = -1;
                }
            }
            else if (hit.transform == p1TeamUp)
            {
                // The repeat runs only for the finger that started the hold and only while that
                // finger is still over the same arrow. Sliding off pauses the timer but keeps
                // ownership until the touch ends.
                if (Input.GetTouch(i).fingerId == p1TeamUpFingerID)
                {
                    // Once the timer reaches the target, the team steps once and the timer
                    // restarts from zero.
                    if (p1TeamUpTimer >= p1TeamUpTarget)
                    {
                        p1TeamUpTimer = 0.0f;

                        // Each repeat shortens the delay by 0.05 s while it is above 0.15 s,
                        // giving gaps of about 0.3, 0.25, 0.2, 0.15 s, so a long hold scrolls
                        // faster.
                        if (p1TeamUpTarget > 0.15f)
                        {
                            p1TeamUpTarget -= 0.05f;
                        }

                        p1Team--;
                        if (p1Team < 0)
                        {
                            p1Team = 29;
                        }

                        gm.spriteMaster.MenuTeamInfoSwitch(0, p1Team, p1RoadJersey, gm.teamSkill[p1Team]);
                        gm.soundMaster.PlaySoundEffect(5);
                    }
                    else
                    {
                        // Time is counted only in Moved or Stationary frames where the ray still
                        // hits this arrow.
                        p1TeamUpTimer += Time.deltaTime;
                    }
                }
            }
            else if (hit.transform == p1TeamDown)
            {
                // Same repeat and speed-up for player one's Down arrow, stepping forwards.
                if (Input.GetTouch(i).fingerId == p1TeamDownFingerID)
                {
                    if (p1TeamDownTimer >= p1TeamDownTarget)
                    {
                        p1TeamDownTimer = 0.0f;

                        if (p1TeamDownTarget > 0.15f)
                        {
                            p1TeamDownTarget -= 0.05f;
                        }

                        p1Team++;
                        if (p1Team > 29)
                        {
                            p1Team = 0;
                        }

                        gm.spriteMaster.MenuTeamInfoSwitch(0, p1Team, p1RoadJersey, gm.teamSkill[p1Team]);
                        gm.soundMaster.PlaySoundEffect(5);
                    }
                    else
                    {
                        p1TeamDownTimer += Time.deltaTime;
                    }
                }
            }
            else if (hit.transform == p2TeamUp)
            {
                // Same repeat for player two's Up arrow, redrawing side 1.
                if (Input.GetTouch(i).fingerId == p2TeamUpFingerID)
                {
                    if (p2TeamUpTimer >= p2TeamUpTarget)
                    {
                        p2TeamUpTimer = 0.0f;

                        if (p2TeamUpTarget > 0.15f)
                        {
                            p2TeamUpTarget -= 0.05f;
                        }

                        p2Team--;
                        if (p2Team < 0)
                        {
                            p2Team = 29;
                        }

                        gm.spriteMaster.MenuTeamInfoSwitch(1, p2Team, p2RoadJersey, gm.teamSkill[p2Team]);
                        gm.soundMaster.PlaySoundEffect(5);
                    }
                    else
                    {
                        p2TeamUpTimer += Time.deltaTime;
                    }
                }
            }
            else if (hit.transform == p2TeamDown)
            {
                // Same repeat for player two's Down arrow.
                if (Input.GetTouch(i).fingerId == p2TeamDownFingerID)
                {
                    if (p2TeamDownTimer >= p2TeamDownTarget)
                    {
                        p2TeamDownTimer = 0.0f;

                        if (p2TeamDownTarget > 0.15f)
                        {
                            p2TeamDownTarget -= 0.05f;
                        }

                        p2Team++;
                        if (p2Team > 29)
                        {
                            p2Team = 0;
                        }

                        gm.spriteMaster.MenuTeamInfoSwitch(1, p2Team, p2RoadJersey, gm.teamSkill[p2Team]);
                        gm.soundMaster.PlaySoundEffect(5);
                    }
                    else
                    {
                        p2TeamDownTimer += Time.deltaTime;
                    }
                }
            }
        }
    }
}
