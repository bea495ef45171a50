/*
 * Checks the title screen and menus by tapping, holding or pressing keys through text commands.
 * Each test compares the printed sounds, fades and platform calls, which objects exist, sprite
 * names and the camera height. Camera height shows the active screen: 30 for the title and main
 * menu, 15 for quick game and 0 for the court. Most tests reach quick game through
 * ToQuickGameMenu. The arrow test builds touches frame by frame so two fingers can be down at
 * once.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The title screen, the main menu and the quick-game menu.
/// </summary>
public class MenuTests : SceneTest
{
    private void ToQuickGameMenu()
    {
        Run("tap TapToContinue", "tap QuickGameBtn");
    }

    private static Touch TouchOn(string name, int finger, TouchPhase phase)
    {
        // Subtracts the camera's height so the touch lands where the object sits on the current
        // screen; an object at y 17 with the camera at 15 is touched at y 2.
        Vector3 at = GameObject.Find(name).transform.position;
        return new Touch { position = new Vector2(at.x, at.y - CameraY()), fingerId = finger, phase = phase };
    }

    [Fact]
    public void FirstTapOffButtonsShowsMainMenuOnce()
    {
        Assert.False(Shown("IntroMainMenu"));
        // The first tap swaps the prompt for the main menu. The prompt is then gone, so a second
        // tap prints nothing.
        Assert.Equal("sound sfx5\nfade BlackOut\n", Run("tap TapToContinue"));
        Assert.False(Shown("TapToContinue"));
        Assert.True(Shown("IntroMainMenu"));
        Assert.Equal("", Run("tap TapToContinue"));
    }

    [Fact]
    public void SettingsOpenInPlaceOfMainMenuAndGoBack()
    {
        Run("tap TapToContinue", "tap SettingsBtn");
        Assert.True(Shown("SettingsMenu"));
        Assert.False(Shown("IntroMainMenu"));
        Assert.Equal("sound sfx6\nfade BlackOut\n", Run("tap SettingsBackBtn"));
        Assert.False(Shown("SettingsMenu"));
        Assert.True(Shown("IntroMainMenu"));
    }

    [Fact]
    public void SoundButtonClicksBeforeOffAndAfterOnAndNothingIsHeardWhileOff()
    {
        Run("tap TapToContinue", "tap SettingsBtn");
        // A click is heard on the way off (sfx6) and after turning back on (sfx5). In between, the
        // music taps print no sound.
        Assert.Equal("sound sfx6\n", Run("tap SoundBtn"));
        Assert.False(gm.soundMaster.soundOn);
        Assert.Equal("btn7", Sprite("SoundBtn"));
        Assert.Equal("", Run("tap MusicBtn", "tap MusicBtn"));
        Assert.Equal("sound sfx5\n", Run("tap SoundBtn"));
        Assert.True(gm.soundMaster.soundOn);
        Assert.Equal("btn6", Sprite("SoundBtn"));
    }

    [Fact]
    public void MusicButtonMutesAndRestores()
    {
        Run("tap TapToContinue", "tap SettingsBtn", "tap MusicBtn");
        Assert.Equal(0f, gm.camMusic.volume);
        Assert.Equal("btn9", Sprite("MusicBtn"));
        Run("tap MusicBtn");
        Assert.Equal(0.7f, gm.camMusic.volume);
        Assert.Equal("btn8", Sprite("MusicBtn"));
    }

    [Fact]
    public void QuitAsksFirstThenSendsTheAppBack()
    {
        Run("tap TapToContinue", "tap QuitBtn");
        Assert.True(Shown("ReallyQuit"));
        Assert.False(Shown("IntroMainMenu"));
        Run("tap DontQuit");
        Assert.False(Shown("ReallyQuit"));
        Assert.True(Shown("IntroMainMenu"));
        // Confirming prints, in order, two sounds, the analytics session stopping and the app
        // being sent to the back.
        Assert.Equal("sound sfx6\nsound sfx5\nanalytics session stopped\nandroid moveTaskToBack True\n", Run("tap QuitBtn", "tap YesQuit"));
    }

    [Fact]
    public void SocialButtonsOpenTheirPages()
    {
        Run("tap TapToContinue");
        Assert.StartsWith("open http://facebook.com/", Run("tap Facebook"));
        Assert.StartsWith("open http://twitter.com/", Run("tap Twitter"));
    }

    [Fact]
    public void QuickGameMovesToItsMenuAndTheOtherModesAreDenied()
    {
        Run("tap TapToContinue");
        // Both other mode buttons only play sfx6 and leave the camera on the title screen at 30.
        Assert.Equal("sound sfx6\nsound sfx6\n", Run("tap ShootoutBtn", "tap MPMenuBtn"));
        Assert.Equal(30f, CameraY());
        Assert.Equal("sound sfx5\nfade BlackOut\n", Run("tap QuickGameBtn"));
        Assert.Equal(15f, CameraY());
        Assert.True(gm.inputMainMenu.enabled);
        Assert.False(gm.GetComponent<Intro>().enabled);
    }

    [Fact]
    public void ArrowsStepTheTeamsAndShowJerseyAndSkill()
    {
        ToQuickGameMenu();
        // On both sides Up lowers the team index and Down raises it, so the starting teams 11 and
        // 25 become 10 and 26.
        Run("tap P1TeamUp", "tap P2TeamDown");
        Assert.Equal("home10", Sprite("P1MenuJersey"));
        Assert.Equal("skill" + gm.teamSkill[10], Sprite("P1MenuSkill"));
        Assert.Equal("road26", Sprite("P2MenuJersey"));
        Assert.Equal("skill" + gm.teamSkill[26], Sprite("P2MenuSkill"));
    }

    [Fact]
    public void TeamIndicesWrapAtBothEnds()
    {
        ToQuickGameMenu();
        // Indices run from 0 to 29 and wrap. Eleven Up taps take player 1 from 11 to 0, and the
        // twelfth goes to 29. Player 2 wraps from 29 to 0 on its fifth Down from 25.
        for (int i = 0; i < 12; i++)
        {
            Run("tap P1TeamUp");
        }
        Assert.Equal("home29", Sprite("P1MenuJersey"));
        Run("tap P1TeamDown");
        Assert.Equal("home0", Sprite("P1MenuJersey"));
        for (int i = 0; i < 5; i++)
        {
            Run("tap P2TeamDown");
        }
        Assert.Equal("road0", Sprite("P2MenuJersey"));
        Run("tap P2TeamUp");
        Assert.Equal("road29", Sprite("P2MenuJersey"));
    }

    [Fact]
    public void HoldingAnArrowRepeatsFasterEachTime()
    {
        ToQuickGameMenu();
        // A steady 0.3 s wait would give six steps in two seconds; the wait shrinking by 0.05 s
        // down to 0.15 s gives nine.
        Run("hold P1TeamDown 2");
        // Each hold moves nine steps, so each pair of holds returns the side to its starting team.
        Assert.Equal("home20", Sprite("P1MenuJersey"));
        Run("hold P1TeamUp 2");
        Assert.Equal("home11", Sprite("P1MenuJersey"));
        Run("hold P2TeamUp 2");
        Assert.Equal("road16", Sprite("P2MenuJersey"));
        Run("hold P2TeamDown 2");
        Assert.Equal("road25", Sprite("P2MenuJersey"));
    }

    [Fact]
    public void WhileOneArrowIsHeldTheSidesOtherArrowIsIgnored()
    {
        ToQuickGameMenu();
        foreach ((string held, string other, string display) in new[] { ("P1TeamUp", "P1TeamDown", "P1MenuJersey"), ("P1TeamDown", "P1TeamUp", "P1MenuJersey"), ("P2TeamUp", "P2TeamDown", "P2MenuJersey"), ("P2TeamDown", "P2TeamUp", "P2MenuJersey") })
        {
            // The Began frame steps once. The second finger then begins on the other arrow while
            // the first stays still, and the jersey must not change.
            Touch finger = TouchOn(held, 0, TouchPhase.Began);
            Program.Frame(finger);
            string shown = Sprite(display);
            finger.phase = TouchPhase.Stationary;
            Program.Frame(finger, TouchOn(other, 1, TouchPhase.Began));
            Assert.Equal(shown, Sprite(display));
            finger.phase = TouchPhase.Ended;
            Program.Frame(finger);
        }
        // Each pass stepped once and then back, leaving player 1 at 11. Reaching 12 shows the
        // arrows respond again once the finger has ended.
        Run("tap P1TeamDown");
        Assert.Equal("home12", Sprite("P1MenuJersey"));
    }

    [Fact]
    public void RoadJerseyButtonsToggleAndRedraw()
    {
        ToQuickGameMenu();
        // Player 1 starts in home jerseys and player 2 in road ones, so one tap each swaps both.
        Run("tap P1RoadJerseyBtn", "tap P2RoadJerseyBtn");
        Assert.Equal("road11", Sprite("P1MenuJersey"));
        Assert.Equal("home25", Sprite("P2MenuJersey"));
        Run("tap P1RoadJerseyBtn");
        Assert.Equal("home11", Sprite("P1MenuJersey"));
    }

    [Fact]
    public void PlayerCountButtonsMoveTheMarkerAndSetTheMatch()
    {
        ToQuickGameMenu();
        // The marker takes 0P's x, and starting carries the choice into the match, where the
        // default is 1.
        Run("tap 0P");
        Assert.Equal(GameObject.Find("0P").transform.position.x, GameObject.Find("PCSelected").transform.position.x);
        Run("tap StartGameBtn");
        Assert.Equal(0, gm.controls.playerCount);
    }

    [Fact]
    public void StartGameGoesToTheCourtWithTheChosenTeams()
    {
        ToQuickGameMenu();
        Run("tap P1RoadJerseyBtn");
        // Starting moves the camera to the court, turns both menu scripts off and dresses the
        // court bodies in the chosen teams' jerseys.
        Assert.Equal("fade BlackOut\nsound sfx5\nmusic game\n", Run("tap StartGameBtn"));
        Assert.Equal(0f, CameraY());
        Assert.False(gm.inputMainMenu.enabled);
        Assert.False(gm.GetComponent<Intro>().enabled);
        Assert.Equal("road11", Sprite("P1CB"));
        Assert.Equal("road25", Sprite("P2PGB"));
        Assert.Equal(1, gm.controls.playerCount);
        Assert.Equal(11, gm.controls.p1Team);
        Assert.Equal(25, gm.controls.p2Team);
        Assert.Equal(120f, gm.controls.timeLeft);
        Assert.True(gm.controls.tipOff);
    }

    [Fact]
    public void UnplayableOnlyDeniesTheStart()
    {
        ToQuickGameMenu();
        // unPlayable leaves only the denied sound: the camera stays on the menu and the clock
        // stays at 0.
        gm.inputMainMenu.unPlayable = true;
        Assert.Equal("sound sfx6\n", Run("tap StartGameBtn"));
        Assert.Equal(15f, CameraY());
        Assert.Equal(0f, gm.controls.timeLeft);
    }

    [Fact]
    public void BackButtonAndEscapeReturnToTheTitleScreen()
    {
        ToQuickGameMenu();
        Assert.Equal("fade BlackOut\nsound sfx6\n", Run("tap QGBackBtn"));
        Assert.Equal(30f, CameraY());
        Assert.True(gm.GetComponent<Intro>().enabled);
        Assert.False(gm.inputMainMenu.enabled);
        Run("tap QuickGameBtn");
        // Escape gives the same printout and camera move as the back button.
        Assert.Equal("fade BlackOut\nsound sfx6\n", Run("key Escape"));
        Assert.Equal(30f, CameraY());
    }
}
