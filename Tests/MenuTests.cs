/*
 * Play tests of the menu scenes: the Disclaimer to Controls to Main2 flow, the pause journal and
 * its option buttons, the scrolling Credits with replay and quit, a delayed credits load and the
 * mouse follower. Buttons are pressed by calling the handlers that Scenes.Buttons keeps by key.
 * Each Run span is chosen to land just before or just after a timed change.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static World;

public class MenuTests
{
    [Fact]
    public void DisclaimerLeadsToControlsWhichClearsAndStartsTheGame()
    {
        Play("Disclaimer");
        AudioListener.volume = 0.3f;
        // Between 3.7 and 4.1 s, Disclaimer gives way to Controls, which must also set the volume
        // back to 1 from 0.3.
        Engine.Run(3.7f);
        Assert.Equal("Disclaimer", Scene);
        Engine.Run(0.4f);
        Assert.Equal("Controls", Scene);
        Assert.Equal(1, AudioListener.volume);
        var white = Get<Image>("White Screen");
        // The white screen is fully opaque at 0.9 s and fading, with alpha between 0.5 and 0.9, at
        // 1.9 s.
        Engine.Run(0.9f);
        Assert.Equal(1, white.color.a);
        Engine.Run(1);
        Assert.InRange(white.color.a, 0.5f, 0.9f);
        // Holding Start keeps Controls for 0.3 s and loads Main2 within 1.3 s.
        Hold("Start");
        Engine.Run(0.3f);
        Assert.Equal("Controls", Scene);
        Engine.Run(1);
        Assert.Equal("Main2", Scene);
    }

    [Fact]
    public void JournalOpensAfterThePauseClosesAndItsButtonsToggle()
    {
        Play("Main2");
        Engine.Run(1);
        Engine.sounds.Clear();
        Press("Start");
        Assert.True(Girl.GetBool("isPaused"));
        Engine.Run(2.3f);
        Assert.Null(Find("Journal"));
        Engine.Run(0.3f);
        Assert.NotNull(Find("Journal"));
        Assert.Contains("GirlySounds: girly 17", Engine.sounds);
        Engine.Run(1.5f);
        // Cancel closes the journal and unpauses at once, and a closing line plays within 0.4 s.
        Press("Cancel");
        Assert.Null(Find("Journal"));
        Assert.False(Girl.GetBool("isPaused"));
        Engine.Run(0.4f);
        Assert.Contains(Engine.sounds, s => s == "GirlySounds: girly 18" || s == "GirlySounds: girly 19");

        var orbit = Get<CameraOrbit>("Camera Rig");
        // Each handler is called once and flips its setting: fullscreen ends off, snap on, invert
        // off.
        Scenes.Buttons["fullscreen"]();
        Scenes.Buttons["snapback"]();
        Scenes.Buttons["invert"]();
        Assert.False(Screen.fullScreen);
        Assert.True(orbit.toggleCameraSnap);
        Assert.False(orbit.invertedControls);
    }

    [Fact]
    public void CreditsScrollFadeInTheButtonsAndReplayOrQuit()
    {
        Play("Credits");
        AudioListener.volume = 0.5f;
        var text = Get<RectTransform>("Credits Text");
        var buttons = Get<Image>("Buttons");
        // The song starts between 9.7 and 10.1 s, while the text is still scrolling.
        Engine.Run(9.7f);
        Assert.Null(Find("Song"));
        Assert.True(text.anchoredPosition.y > 0 && text.anchoredPosition.y < 800);
        Engine.Run(0.4f);
        Assert.NotNull(Find("Song"));
        // At 20 s the text rests at 800 with the buttons still transparent. By 22.5 s the buttons
        // are opaque and the volume has risen above the 0.5 set at the start.
        Engine.Run(9.9f);
        Assert.Equal(0, buttons.color.a);
        Assert.Equal(800, text.anchoredPosition.y);
        Engine.Run(2.5f);
        Assert.True(buttons.color.a >= 1);
        Assert.NotNull(Find("Button Labels"));
        Assert.True(AudioListener.volume > 0.5f);
        // replay loads Controls on the next frame, and quit sets Engine.quit.
        Scenes.Buttons["replay"]();
        Engine.Frame();
        Assert.Equal("Controls", Scene);

        Play("Credits");
        Scenes.Buttons["quit"]();
        Assert.True(Engine.quit);
    }

    [Fact]
    public void MenuLoadCallLoadsTheCreditsFourSecondsLater()
    {
        Play("Main2");
        Scenes.Buttons["credits"]();
        // The credits load falls between 3.9 and 4.1 s.
        Engine.Run(3.9f);
        Assert.Equal("Main2", Scene);
        Engine.Run(0.2f);
        Assert.Equal("Credits", Scene);
    }

    [Fact]
    public void FollowerSitsUnderTheMouseOnItsPlane()
    {
        Play("FollowMouse");
        Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        Engine.Frame();
        Assert.Equal(new Vector3(0, 1, 5), Find("Follower").transform.position);
        // The half-height of the view at 15 units is 15 × tan 30 ≈ 8.66. Times 16/9 this gives a
        // half-width of about 15.40, the expected x.
        Input.mousePosition = new Vector3(Screen.width, Screen.height / 2f, 0);
        Engine.Frame();
        // 15 units in front of a 60 degree camera, at the right edge of a 16:9 screen.
        Assert.Equal(15 * Mathf.Sin(30 * Mathf.Deg2Rad) / Mathf.Sin(60 * Mathf.Deg2Rad) * 16 / 9, Find("Follower").transform.position.x, 3);
    }
}
