using UnityEngine;

/// <summary>
/// Switches the sprites of the settings buttons, the menu's team displays and the players' jerseys.
/// </summary>
public class SpriteMaster : MonoBehaviour
{
    public Animator blackOut;

    //Sprites
    public Sprite[] buttonSprites;
    public Sprite[] homeJerseys;
    public Sprite[] roadJerseys;
    /// <summary>
    /// Skill levels 1 to 5.
    /// </summary>
    public Sprite[] skillSprites;

    //Renderers
    /// <summary>
    /// By button number: 4 SoundBtn, 5 MusicBtn. No script switches the others.
    /// </summary>
    private SpriteRenderer[] buttons = new SpriteRenderer[6];
    private SpriteRenderer[] menuJerseys;
    private SpriteRenderer[] menuSkills;
    private SpriteRenderer[] p1Bodies;
    private SpriteRenderer[] p2Bodies;

    void Awake()
    {
        blackOut = GameObject.Find("BlackOut").GetComponent<Animator>();

        buttons[4] = GameObject.Find("SoundBtn").GetComponent<SpriteRenderer>();
        buttons[5] = GameObject.Find("MusicBtn").GetComponent<SpriteRenderer>();

        menuJerseys = new SpriteRenderer[] { Renderer("P1MenuJersey"), Renderer("P2MenuJersey") };
        menuSkills = new SpriteRenderer[] { Renderer("P1MenuSkill"), Renderer("P2MenuSkill") };
        p1Bodies = new SpriteRenderer[] { Renderer("P1PGB"), Renderer("P1CB") };
        p2Bodies = new SpriteRenderer[] { Renderer("P2PGB"), Renderer("P2CB") };
    }

    private SpriteRenderer Renderer(string name)
    {
        return GameObject.Find(name).GetComponent<SpriteRenderer>();
    }

    private Sprite Jersey(int team, bool road)
    {
        return road ? roadJerseys[team] : homeJerseys[team];
    }

    public void ButtonSwitch(int button, int sprite)
    {
        buttons[button].sprite = buttonSprites[sprite];
    }

    /// <summary>
    /// Side 0 is player one's display, side 1 player two's.
    /// </summary>
    public void MenuTeamInfoSwitch(int side, int team, bool road, int skill)
    {
        menuJerseys[side].sprite = Jersey(team, road);
        menuSkills[side].sprite = skillSprites[skill - 1];
    }

    /// <summary>
    /// Dresses both players of a side in the team's jersey.
    /// </summary>
    public void TeamSwitch(int side, int team, bool road)
    {
        foreach (SpriteRenderer body in side == 0 ? p1Bodies : p2Bodies)
        {
            body.sprite = Jersey(team, road);
        }
    }
}
