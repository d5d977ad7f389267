/*
 * Covers the clear screen and the stage's endings: when the clear and bad-end images appear, the
 * goal trigger, cursor state and quitting. ClearTests loads ClearScene and StageEndTests loads
 * Stage1-1. Loads checks each scene change by finding an object that belongs only to the new
 * scene.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The clear screen.
public class ClearTests : SceneTest
{
    public ClearTests() : base("ClearScene") { }

    [Fact]
    public void TheClearImageShowsAfterItsTimeAndAClickGoesBackToTheTitle()
    {
        var image = Get<Image>("Canvas/ClearImage");
        Host.Step(196);
        // The image is still hidden after 196 steps and shown by 200.
        Assert.False(image.enabled);
        Host.Step(4);
        Assert.True(image.enabled);
        Host.Press(KeyCode.Mouse0);
        Host.Step(1);
        Assert.True(Loads("Canvas/TitleEye"));
    }
}

// The stage's ends and its cursor: the goal, the bad end, Escape.
public class StageEndTests : SceneTest
{
    public StageEndTests() : base("Stage1-1") { }

    [Fact]
    public void TheGoalAreaLoadsTheClearScreenWhichShowsTheCursor()
    {
        Host.Step(3);
        // Position z 90 lies inside the goal area.
        Place("Player", 0, 0, 90);
        Assert.True(Loads("Canvas/ClearImage"));
        Host.Step(1);
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
    }

    [Fact]
    public void TheBadEndImageShowsItsTimeAfterHpZero()
    {
        var image = Get<Image>("Canvas/BadEnd");
        Host.Step(3);
        Assert.False(image.enabled);
        Get<HealthSystem>("Player").ModifyHealth(100);
        Host.Step(98);
        Assert.False(image.enabled);
        Host.Step(3);
        // After Hp reaches zero the image is still hidden at 98 steps and shown by 101.
        Assert.True(image.enabled);
    }

    [Fact]
    public void TheStageHidesAndLocksTheCursorTheFlagShowsItAndEscapeQuits()
    {
        Host.Step(1);
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        // Setting the controller's private flag is enough to show and free the cursor.
        Host.Set(Get<CursorController>("CursorController"), "m_flg", true);
        Host.Step(1);
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.False(Host.QuitRequested);
        Host.Press(KeyCode.Escape);
        Host.Step(1);
        Assert.True(Host.QuitRequested);
    }
}
