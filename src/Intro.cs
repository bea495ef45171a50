/*
 * Runs the intro screen from touches. The first tap anywhere reveals the main menu. After that,
 * touches on its buttons open the quick-game menu, show or hide the settings panel, toggle sound
 * and music, open external pages, or go through a quit confirmation. Panels are swapped by
 * activating one GameObject and deactivating another, with the black-out animation played on each
 * swap. Touches are resolved as on the other menus: a point raycast at the touch's world position
 * is compared against the buttons found in Awake.
 */
using UnityEngine;
using System.Collections;

public class Intro : MonoBehaviour 
{
    private GameMaster gm;

    private Vector2 mainMenuPos = new Vector2(0.0f, 15.0f);
    private Vector2 mpMenuPos = new Vector2(30.0f, 30.0f);
    private Vector2 careerMenuPos = new Vector2(30.0f, 30.0f);
    private Vector2 introPos = new Vector2(0.0f, 30.0f);

    //Transforms
    private Transform quickGameBtn;
    private Transform shootoutBtn;
    private Transform mpMenuBtn;

    private Transform settingsBtn;
    private Transform settingsBackBtn;
    private Transform soundBtn;
    private Transform musicBtn;

    private Transform facebookBtn;
    private Transform twitterBtn;

    private Transform quitBtn;
    private GameObject reallyQuit;
    private Transform yesQuit;
    private Transform dontQuit;

    /// <summary>
    /// True until the first tap reveals the main menu. After that, taps that miss every button do
    /// nothing.
    /// </summary>
    private bool tapToContinue;
    private GameObject tapToContinueIntro;

    //Raycast calc.
    private RaycastHit2D hit;

    /// <summary>
    /// Awake runs before Start, which deactivates the panels. The lookups must happen first because
    /// GameObject.Find cannot find inactive objects by name.
    /// </summary>
    void Awake()
    {
        gm = GetComponent<GameMaster>();

        quickGameBtn = GameObject.Find("QuickGameBtn").transform;
        shootoutBtn = GameObject.Find("ShootoutBtn").transform;
        mpMenuBtn = GameObject.Find("MPMenuBtn").transform;
        settingsBtn = GameObject.Find("SettingsBtn").transform;
        settingsBackBtn = GameObject.Find("SettingsBackBtn").transform;
        soundBtn = GameObject.Find("SoundBtn").transform;
        musicBtn = GameObject.Find("MusicBtn").transform;
        facebookBtn = GameObject.Find("Facebook").transform;
        twitterBtn = GameObject.Find("Twitter").transform;

        quitBtn = GameObject.Find("QuitBtn").transform;
        reallyQuit = GameObject.Find("ReallyQuit");
        yesQuit = GameObject.Find("YesQuit").transform;
        dontQuit = GameObject.Find("DontQuit").transform;
        

        tapToContinueIntro = GameObject.Find("TapToContinue");
    }

    /// <summary>
    /// Leaves only the tap prompt visible: the quit prompt, the settings and the main menu start
    /// hidden, and the flag arms the first tap.
    /// </summary>
    void Start()
    {
        reallyQuit.SetActive(false);
        gm.settingsMenu.SetActive(false);

        gm.introMainMenu.SetActive(false);

        tapToContinue = true;
    }

    void Update()
    {
        for (int i = 0; i < Input.touches.Length; i++)
        {
            hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.touches[i].position), Vector2.zero);

            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                // Started as a coroutine so the click sound plays 0.1 s before the screen changes.
                if (hit.transform == quickGameBtn)
                {
                    StartCoroutine(ToQuickSPGameMenu());
                }
                else if (hit.transform == shootoutBtn)
                {
                    // The shootout and multiplayer buttons only answer with sound 6.
                    gm.soundMaster.PlaySoundEffect(6);
                }
                else if (hit.transform == mpMenuBtn)
                {
                    gm.soundMaster.PlaySoundEffect(6);
                }
                else if (hit.transform == settingsBtn)
                {
                    ToSettingsMenu();
                }
                else if (hit.transform == settingsBackBtn)
                {
                    gm.soundMaster.PlaySoundEffect(6);
                    BackToIntroMainMenu();
                }
                else if (hit.transform == soundBtn)
                {
                    // When turning sound off, the click plays before soundOn is cleared. When
                    // turning it on, the click plays after soundOn is set.
                    if (gm.soundMaster.soundOn)
                    {
                        gm.spriteMaster.ButtonSwitch(4, 7);
                        gm.soundMaster.PlaySoundEffect(6);

                        gm.soundMaster.soundOn = false;
                    }
                    else
                    {
                        gm.spriteMaster.ButtonSwitch(4, 6);

						gm.soundMaster.soundOn = true;
						gm.soundMaster.PlaySoundEffect(5);

                    }
                }
                else if (hit.transform == musicBtn)
                {
                    // Any volume above 0.1 counts as on. The toggle sets 0 or 0.7 and switches the
                    // button sprite to match.
                    if (gm.camMusic.volume > 0.1f)
                    {
                        gm.spriteMaster.ButtonSwitch(5, 9);
                        gm.camMusic.volume = 0.0f;

						gm.soundMaster.PlaySoundEffect(6);
					}
                    else
                    {
                        gm.spriteMaster.ButtonSwitch(5, 8);
                        gm.camMusic.volume = 0.7f;

						gm.soundMaster.PlaySoundEffect(5);
					}
                }
                else if (hit.transform == quitBtn)
                {
                    // Quit replaces the main menu with the confirmation panel, and DontQuit below
                    // reverses the swap.
                    gm.introMainMenu.SetActive(false);
                    reallyQuit.SetActive(true);
					gm.soundMaster.PlaySoundEffect(6);
				}
                else if (hit.transform == yesQuit)
                {
					gm.soundMaster.PlaySoundEffect(5);
					CustomApplicationQuit();
                }
                else if (hit.transform == dontQuit)
                {
                    reallyQuit.SetActive(false);
                    gm.introMainMenu.SetActive(true);
					gm.soundMaster.PlaySoundEffect(6);
				}
                else if (hit.transform == facebookBtn)
                {
                    // Opens an external page in the system browser.
                    Application.OpenURL("http://facebook.com/SolnoTro");
					gm.soundMaster.PlaySoundEffect(5);
				}
                else if (hit.transform == twitterBtn)
                {
                    Application.OpenURL("http://twitter.com/SolnoTro");
					gm.soundMaster.PlaySoundEffect(5);
				}
                else if (tapToContinue)
                {
					// Reached only when the touch hit no button. BackToIntroMainMenu clears the
					// flag, so only the first such tap reveals the menu.
					gm.soundMaster.PlaySoundEffect(5);
					BackToIntroMainMenu();
                }
            }
        }
    }

    /// <summary>
    /// Plays the click, waits 0.1 s, then asks GameMaster for the named screen. The two coroutines
    /// below follow the same pattern for other screens.
    /// </summary>
    private IEnumerator ToQuickSPGameMenu()
    {
        gm.soundMaster.PlaySoundEffect(5);
        yield return new WaitForSeconds(0.1f);
        gm.ScreenTransition("QGMenu");
    }

    private IEnumerator ToShootoutMenu()
    {
        gm.soundMaster.PlaySoundEffect(5);
        yield return new WaitForSeconds(0.1f);
        gm.ScreenTransition("SOMenu");
    }

    private IEnumerator ToMPMenu()
    {
        gm.soundMaster.PlaySoundEffect(5);
        yield return new WaitForSeconds(0.1f);
        gm.ScreenTransition("MPMenu");

    }

    /// <summary>
    /// Shows the settings panel in place of the main menu, playing the black-out as the panels
    /// swap.
    /// </summary>
    private void ToSettingsMenu()
    {
        gm.soundMaster.PlaySoundEffect(5);

        gm.spriteMaster.blackOut.Play(0);

        gm.settingsMenu.SetActive(true);

        gm.introMainMenu.SetActive(false);
    }

    /// <summary>
    /// Shared by the first tap and the settings back button. It shows the main menu, hides settings
    /// and the tap prompt, and clears the flag. Calling it again only re-applies the same states.
    /// </summary>
    private void BackToIntroMainMenu()
    {   
        gm.spriteMaster.blackOut.Play(0);

        gm.introMainMenu.SetActive(true);

        gm.settingsMenu.SetActive(false);

        tapToContinueIntro.SetActive(false);

        tapToContinue = false;
    }

    /// <summary>
    /// Stops the analytics session, then calls moveTaskToBack(true) on the current Android
    /// activity. This sends the app to the background instead of ending its process.
    /// </summary>
    private void CustomApplicationQuit()
    {
		// The using blocks dispose the Java class and activity references when done.
		using(AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			gm.onlineMaster.googleAnalytics.StopSession ();
			using(AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				obj_Activity.Call<bool>("moveTaskToBack", true);
			}
		}
    }

}
