/*
 * Walks the tutorial message window through its entries. Text types out, a click advances, and the
 * box closes until the FlgSystem condition for the current entry is set. Entry reads DisplayText's
 * private list index, so assertions on it pin the order of the messages. Each condition component
 * is enabled once the previous one is met, and setting later flags lets the window skip past their
 * entries.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The tutorial message window and the FlgSystem conditions that hold it.
public class TutorialTests : SceneTest
{
    public TutorialTests() : base("Stage1-1") { }

    Text Text => Get<Text>("Canvas/TextBox/Text");
    int Entry => (int)Field(Get<DisplayText>("Canvas/TextBox/Text"), "m_nowListNum");
    Transform Box => Find("Canvas/TextBox").transform;

    [Fact]
    public void MessagesTypeAdvanceCloseAndPopUpAgainWhenTheirConditionIsSet()
    {
        Host.Step(5);
        // After 5 steps only part of the first message has been typed; 80 more steps show all of
        // it.
        Assert.Equal("ウイルスだ", Text.text);
        Host.Step(80);
        Assert.Equal("ウイルスだらけの世界へようこそ！ クリックで次へ", Text.text);
        var icon = Get<Image>("Canvas/TextBox/ClickIcon");
        bool blinked = icon.enabled;
        Host.Step(61);
        // The click icon toggles within 61 steps.
        Assert.NotEqual(blinked, icon.enabled);

        Host.Press(KeyCode.Mouse0);
        Host.Step(1);
        Assert.Equal(1, Entry);
        Assert.False(icon.enabled);
        Host.Step(20);
        Assert.Equal("スペースキーを押してみよう", Text.text);
        Host.Step(120);
        Assert.Equal(blinked, icon.enabled);
        Host.Press(KeyCode.Mouse0);
        Host.Step(45);
        // Forty-five steps after the click the box has shrunk to zero while the entry stays at 1,
        // waiting for the Space condition.
        Assert.Equal(Vector3.zero, Box.localScale);
        Assert.Equal(1, Entry);

        Host.Press(KeyCode.Space);
        Host.Step(45);
        Assert.Equal(Vector3.one, Box.localScale);
        Assert.Equal(2, Entry);
        // Meeting the condition reopens the box on entry 2 and enables the mouse-button condition
        // next.
        Assert.True(Get<FlgSystem_PushMouseButtonDown>("Tutorial").enabled);
    }

    [Fact]
    public void ALaterSetConditionSkipsAheadAndTheLastMessageLowersTheBox()
    {
        Host.Step(40);
        Host.Press(KeyCode.Mouse0);
        Host.Step(2);
        Place("Player", 0, 0, 10);
        Host.Step(3);
        // Moving to z 10 meets the area condition, and the window moves on to entry 4.
        Assert.Equal(4, Entry);

        foreach (var flg in new FlgSystem[] { Get<FlgSystem_HitPoint>("TrainingDummy"), Get<FlgSystem_EnemyNum>("GhostArea"), Get<FlgSystem_NeedleSkill>("Player/NeedleDevice") })
        {
            Host.Set(flg, "m_flg", true);
        }
        Host.Step(5);
        // With the dummy, enemy and needle flags all set, the window jumps to entry 7.
        Assert.Equal(7, Entry);
        Host.Step(30);
        Host.Press(KeyCode.Mouse0);
        Host.Step(45);
        Assert.False(Get<DisplayText>("Canvas/TextBox/Text").enabled);
        Assert.Equal(Vector3.zero, Box.localScale);
    }

    [Fact]
    public void EachConditionSetsItsFlagOnItsOwnEventAndHandsOnToTheNext()
    {
        var mouse = Get<FlgSystem_PushMouseButtonDown>("Tutorial");
        var area = Get<FlgSystem_BoxCollider>("TutorialArea");
        var acceleration = Get<FlgSystem_Acceleration>("Player");
        foreach (var flg in new FlgSystem[] { mouse, acceleration, Get<FlgSystem_HitPoint>("TrainingDummy"), Get<FlgSystem_NeedleSkill>("Player/NeedleDevice") })
        {
            flg.enabled = true;
        }
        Host.Press(KeyCode.Mouse0, true);
        Host.Press(KeyCode.Mouse1);
        Host.Step(1);
        Host.Release(KeyCode.Mouse0);
        // A right press while the left button is held does not set the flag; a right press after
        // the left is released does.
        Assert.False(mouse.Flg);
        Host.Press(KeyCode.Mouse1);
        Host.Step(2);
        Assert.True(mouse.Flg);
        Assert.True(Find("Player/LockOnDetector").GetComponent<SphereCollider>().bounds.max.z > 7);
        Assert.False(mouse.enabled);
        // Meeting the mouse condition disables it and enables the area condition.
        Assert.True(area.enabled);

        Assert.False(area.Flg);
        Place("Player", 0, 0, 10);
        Host.Step(2);
        Assert.True(area.Flg);
        Assert.False(acceleration.Flg);
        Get<PlayerKnockBack>("Player").KnockBack();
        Host.Step(2);
        // A knock-back sets the acceleration flag.
        Assert.True(acceleration.Flg);

        Kill(Find("TrainingDummy"));
        Host.Step(1);
        Assert.True(Get<FlgSystem_HitPoint>("TrainingDummy").Flg);
        // Killing the dummy sets its flag without removing the object.
        Assert.NotNull(Find("TrainingDummy"));

        Get<NeedleSpecialSkill>("Player/NeedleDevice").MaxEnergy();
        Host.Press(KeyCode.Q);
        Host.Step(1);
        // Aiming with Q does not set the needle flag; firing does.
        Assert.False(Get<FlgSystem_NeedleSkill>("Player/NeedleDevice").Flg);
        Host.Press(KeyCode.Mouse0);
        Host.Step(2);
        Assert.True(Get<FlgSystem_NeedleSkill>("Player/NeedleDevice").Flg);
    }
}
