/*
 * Checks the title screen with simulated mouse positions and clicks: the start and end buttons,
 * the eye's blinking, and scene changes through the fade. Random outcomes are fixed by seeding
 * UnityEngine.Random with a seed from SeedWhere just before the call that draws it. The fade test
 * follows one Fade-tagged object through the stage, clear and title scenes, showing it persists
 * across loads.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The title menu and eye, and the scene flow with its fade.
public class TitleTests : SceneTest
{
    public TitleTests() : base("TitleScene") { }

    [Fact]
    public void HoveringSwapsTheButtonSpriteAndAClickOnStartLoadsTheStage()
    {
        var image = Get<Image>("Canvas/StartButton");
        // Position (480, 200) lies over the start button, and (480, 120) in the next test lies
        // over the end button.
        Host.MoveMouse(480, 200);
        Host.Step(2);
        Assert.Equal("StartButtonSelect", image.sprite.name);
        Assert.Contains("[audio] SelectSE plays selectSE", Log.ToString());
        Host.MoveMouse(0, 0);
        Host.Step(1);
        Assert.Equal("StartButtonNormal", image.sprite.name);
        Assert.Contains("[audio] SelectSE stops selectSE", Log.ToString());
        Assert.True(Cursor.visible);

        Host.MoveMouse(480, 200);
        Host.Step(1);
        Host.Press(KeyCode.Mouse0);
        Host.Step(1);
        Assert.True(Loads("Player"));
    }

    [Fact]
    public void AClickOnTheEndButtonQuits()
    {
        Host.MoveMouse(480, 120);
        Host.Step(1);
        Host.Press(KeyCode.Mouse0);
        Host.Step(1);
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void TheEyeBlinksByItselfAndTwiceWhenClickedWhileHovered()
    {
        var eye = Get<TitleImageEye>("Canvas/TitleEye");
        var rect = (RectTransform)eye.transform;
        Assert.True(StepUntil(() => rect.sizeDelta.y < 30, 400));
        // The eye's height drops below 30 during a blink, then returns to at least 34.9 with a new
        // wait longer than 3.
        Assert.True(StepUntil(() => rect.sizeDelta.y >= 34.9f && (float)Field(eye, "m_blinkWaitTime") > 3, 400));

        Host.MoveMouse(480, 400);
        Host.Step(1);
        // The seed makes the next Random.Range(0, 3) return 0, the case this test expects to bring
        // the special sprite.
        Random.InitState(SeedWhere(() => Random.Range(0, 3) == 0));
        Host.Press(KeyCode.Mouse0);
        Host.Step(1);
        Assert.Contains("[audio] Canvas/TitleEye plays eyeVoice", Log.ToString());
        int closings = 0;
        bool closed = false, special = false;
        for (int i = 0; i < 370; i++)
        {
            Host.Step();
            // Only entries into the closed state are counted, so a closure lasting several steps
            // counts once.
            closings += !closed && rect.sizeDelta.y < 2 ? 1 : 0;
            closed = rect.sizeDelta.y < 2;
            special |= eye.GetComponent<Image>().sprite.name == "eyeSpecial";
        }
        Assert.Equal(2, closings);
        Assert.True(special);
        Assert.Equal("eyeNormal", eye.GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void ScenesFadeOutLoadASecondLaterAndKeepOneFadeCanvas()
    {
        Host.Step(3);
        var fade = GameObject.FindGameObjectWithTag("Fade");
        var manager = fade.GetComponent<FadeManager>();
        Get<SceneController>("SceneController").StartStage();
        Host.Step(15);
        // Fifteen steps after StartStage the fade is fully dark, yet the stage has not loaded.
        Assert.Equal(1f, (float)Field(manager, "m_nowValue"));
        Assert.Null(Find("Player"));
        Assert.True(Loads("Player"));
        Host.Step(20);
        Assert.Equal(0f, (float)Field(manager, "m_nowValue"));
        // The controller in the new scene holds the original fade object rather than a new one.
        Assert.Same(fade, Field(Get<SceneController>("SceneController"), "m_fade"));

        Get<SceneController>("SceneController").StartClear();
        Assert.True(Loads("Canvas/ClearImage"));
        Host.Step(3);
        Get<SceneController>("SceneController").StartTitle();
        Assert.True(Loads("Canvas/TitleEye"));
        Host.Step(3);
        // After returning to the title, the Fade-tagged object is still the original one.
        Assert.Same(fade, GameObject.FindGameObjectWithTag("Fade"));
        Assert.Same(fade, Field(Get<SceneController>("SceneController"), "m_fade"));
    }

    [Fact]
    public void TheLoadingSpriteIsTheRareOneOnlyOnAZeroInNineteen()
    {
        var change = Get<FadeTextureChange>("FadeCanvas(Clone)/Mask");
        Random.InitState(SeedWhere(() => Random.Range(0, 19) == 0));
        change.SpriteChange();
        Assert.Equal("loadingRare", change.GetComponent<Image>().sprite.name);
        Random.InitState(SeedWhere(() => Random.Range(0, 19) != 0));
        change.SpriteChange();
        Assert.Equal("loadingNormal", change.GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void ThePressLogoPulsesItsAlpha()
    {
        var image = Get<Image>("Canvas/PressLogo");
        // Alpha starts at 1/60 and reaches 0.99 within 59 steps, about 1/60 per step, then falls
        // to 0.1 and rises again.
        Assert.Equal(1f / 60, image.color.a, 3);
        Host.Step(59);
        Assert.True(image.color.a >= 0.99f);
        Assert.True(StepUntil(() => image.color.a <= 0.1f, 60));
        Host.Step(10);
        Assert.True(image.color.a > 0.2f);
    }
}
