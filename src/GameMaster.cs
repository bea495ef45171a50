using UnityEngine;

/// <summary>
/// Holds what the menus and the court share: the other masters, the music source, the title
/// screen's menus, each team's skill, and the move from one screen to another.
/// </summary>
public class GameMaster : MonoBehaviour
{
    //Masters
    public Controls controls;
    public SoundMaster soundMaster;
    public SpriteMaster spriteMaster;
    public OnlineMaster onlineMaster;
    public InputMainMenu inputMainMenu;
    private Intro intro;

    public AudioSource camMusic;

    //Menus
    public GameObject settingsMenu;
    public GameObject introMainMenu;

    /// <summary>
    /// One skill level, 1 to 5, for each of the 30 teams.
    /// </summary>
    public int[] teamSkill = { 3, 4, 2, 5, 3, 1, 4, 3, 2, 5, 4, 3, 1, 2, 4, 5, 3, 2, 4, 1, 3, 5, 2, 4, 3, 2, 5, 1, 4, 3 };

    //Screen positions
    private Vector3 introPos = new Vector3(0.0f, 30.0f, 0.0f);
    private Vector3 qgMenuPos = new Vector3(0.0f, 15.0f, 0.0f);
    private Vector3 qgPos = new Vector3(0.0f, 0.0f, 0.0f);

    void Awake()
    {
        controls = GetComponent<Controls>();
        soundMaster = GetComponent<SoundMaster>();
        spriteMaster = GetComponent<SpriteMaster>();
        onlineMaster = GetComponent<OnlineMaster>();
        inputMainMenu = GetComponent<InputMainMenu>();
        intro = GetComponent<Intro>();

        camMusic = Camera.main.GetComponent<AudioSource>();

        settingsMenu = GameObject.Find("SettingsMenu");
        introMainMenu = GameObject.Find("IntroMainMenu");
    }

    void Start()
    {
        ScreenTransition("Intro");
    }

    /// <summary>
    /// Fades, moves the camera to the screen and turns on only that screen's input script.
    /// "QG" is the court, where neither menu takes input.
    /// </summary>
    public void ScreenTransition(string screen)
    {
        spriteMaster.blackOut.Play(0);

        if (screen == "Intro")
        {
            Camera.main.transform.position = introPos;
        }
        else if (screen == "QGMenu")
        {
            Camera.main.transform.position = qgMenuPos;
        }
        else if (screen == "QG")
        {
            Camera.main.transform.position = qgPos;
        }

        intro.enabled = screen == "Intro";
        inputMainMenu.enabled = screen == "QGMenu";
    }
}
