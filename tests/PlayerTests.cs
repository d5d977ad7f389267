/*
 * Checks the player's health, sword, cleaning and knock-back in Stage1-1. The tests move the
 * player to spots that spawn enemies, press keys, and call component methods or send messages
 * directly. Damage is read from CharacterStatus Hp, and feedback from UI images, the camera axis
 * and the Log text. Several assertions count steps for invincible time, knock-back length and
 * effect lifetimes, so these durations are pinned here.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The player: health and its feedback, the sword, cleaning and knock-back.
public class PlayerTests : SceneTest
{
    public PlayerTests() : base("Stage1-1") { }

    [Fact]
    public void CleaningDamagesATouchedVirusOnlyWhileTheRightButtonIsHeld()
    {
        Place("Player", 0, 0, 25);
        Host.Step(3);
        var virus = Find("Virus(Clone)");
        var status = virus.transform.Find("HitBox").GetComponent<CharacterStatus>();
        // The player sits on the virus, yet 40 steps of contact without the right button leave the
        // virus at 100 Hp.
        Find("Player").transform.position = virus.transform.position;
        Host.Step(40);
        Assert.Equal(100, status.Hp);

        Host.Press(KeyCode.Mouse1, true);
        Host.Step(40);
        Assert.True(Get<PlayerClean>("Player").IsClean);
        // Holding the button for 40 steps takes 20 Hp.
        Assert.Equal(80, status.Hp);
    }

    [Fact]
    public void KnockBackPushesThePlayerBackForHalfASecond()
    {
        var knockBack = Get<PlayerKnockBack>("Player");
        knockBack.KnockBack();
        Assert.True(knockBack.IsKnockBack);
        // The push is along negative z, lasts past 29 steps and ends within 31.
        Assert.True(Get<Rigidbody>("Player").velocity.z < 0);
        Host.Step(29);
        Assert.True(knockBack.IsKnockBack);
        Host.Step(2);
        Assert.False(knockBack.IsKnockBack);
    }

    [Fact]
    public void AGhostTouchTakesHpWithFeedbackAndHpZeroEndsThePlayer()
    {
        Place("Player", 0, 0, 25);
        Host.Step(2);
        // Going to z 25 brings the ghost in, and placing it half a unit from the player makes
        // contact.
        Place("GhostArea/Ghost(Clone)", 0, 0, 25.5f);
        Host.Step(2);
        var status = Get<CharacterStatus>("Player");
        Assert.Equal(90, status.Hp);
        Assert.True(Get<Image>("Canvas/DamagedTex").color.a > 0.4f);
        Assert.True(Get<Image>("Canvas/PinchFace").enabled);
        // The camera axis has moved off the point 3 above the player, where it settles later in
        // this test.
        Assert.NotEqual(new Vector3(0, 3, 25), Find("CameraAxis").transform.position);
        Assert.Equal(0.9f, Get<Image>("Canvas/HpGauge").fillAmount, 3);
        Place("Player", 0, 0, 0);
        var red = Get<Image>("Canvas/HpRedGauge");
        // The red gauge lags above the 0.9 fill and catches up within 60 steps.
        Assert.True(red.fillAmount > 0.9f);
        Host.Step(60);
        Assert.Equal(0.9f, red.fillAmount, 3);
        Assert.True(Get<Image>("Canvas/DamagedTex").color.a < 0.2f);
        Host.Step(240);
        // The pinch face turns off within 300 steps of the hit.
        Assert.False(Get<Image>("Canvas/PinchFace").enabled);

        Get<HealthSystem>("Player").ModifyHealth(90);
        Assert.Equal(0, status.Hp);
        float yaw = Find("CameraAxis").transform.eulerAngles.y;
        Host.Step(5);
        Get<CameraShake>("CameraAxis").Shake();
        Host.Step(25);
        // Thirty steps after death, and 25 after a fresh shake, the axis is back at 3 above the
        // player at the origin.
        Assert.Equal(0f, Vector3.Distance(new Vector3(0, 3, 0), Find("CameraAxis").transform.position), 3);
        Assert.False(Get<NewFlightDevice>("Player/FlightDevice").enabled);
        Assert.False(Get<NeedleSpecialSkill>("Player/NeedleDevice").enabled);
        Assert.False(Get<PlayerClean>("Player").enabled);
        // Over those 30 steps the camera axis turns 18 degrees.
        Assert.Equal(yaw + 18f, Find("CameraAxis").transform.eulerAngles.y, 1);
    }

    [Fact]
    public void InvincibleFramesDropHitsAndHealingStopsAtMaxHp()
    {
        var health = Get<HealthSystem>("Player");
        var status = Get<CharacterStatus>("Player");
        Host.Step(1);
        health.ModifyHealth(10);
        // Two hits in one step count once, and a third 29 steps later is still dropped, leaving 90
        // Hp.
        health.ModifyHealth(10);
        Host.Step(29);
        health.ModifyHealth(10);
        Assert.Equal(90, status.Hp);
        Host.Step(1);
        // Healing 20 from 90 stops at the maximum of 100.
        health.ModifyHealth(-20);
        Assert.Equal(100, status.Hp);
    }

    [Fact]
    public void HitsOnAPartClimbToItsGhostOrRexButRexsOwnVirusDoesNoHarm()
    {
        Place("Player", 0, 0, 25);
        Host.Step(2);
        var ghost = Find("GhostArea/Ghost(Clone)");
        var sword = Find("Player/FlightDevice/HitBoxRight");
        ghost.transform.Find("Body").gameObject.SendMessage("OnTriggerEnter", sword.GetComponent<Collider>());
        // The trigger is sent both ways, yet the ghost ends at the same 20 Hp as after the single
        // swing in the next test.
        sword.SendMessage("OnTriggerEnter", ghost.transform.Find("Body").GetComponent<Collider>());
        Assert.Equal(20, ghost.GetComponent<CharacterStatus>().Hp);

        Place("Player", 0, 0, 60);
        Host.Step(2);
        var rex = Find("BossArea/Rex(Clone)");
        var tail = rex.transform.Find("Tail").GetComponent<Collider>();
        // Rex's own virus prefab is read from a private field and spawned here so its touch on the
        // tail can be checked.
        var rexVirus = Object.Instantiate((GameObject)Field(rex.GetComponent<RexVirusAttackState>(), "m_virusObject"));
        Host.Step(1);
        rexVirus.SendMessage("OnTriggerEnter", tail);
        Assert.Equal(300, rex.GetComponent<CharacterStatus>().Hp);
        sword.SendMessage("OnTriggerEnter", tail);
        // Rex's own virus leaves it at 300 Hp, while the sword on the tail takes 10 from the
        // status on the Rex root.
        Assert.Equal(290, rex.GetComponent<CharacterStatus>().Hp);
    }

    [Fact]
    public void ALeftClickSwingsAndAHitBoxDamagesAndKnocksBackAGhost()
    {
        Host.Step(1);
        Host.Press(KeyCode.Mouse0);
        Host.Step(1);
        Assert.True(Get<Animator>("Player/FlightDevice").GetBool("Attack"));

        Place("Player", 0, 0, 25);
        Host.Step(2);
        var ghost = Find("GhostArea/Ghost(Clone)");
        ghost.transform.position = new Vector3(0, 0, 26);
        // The ghost sits one unit in front, and switching on the right hit box hits it on the next
        // step.
        Find("Player/FlightDevice").SendMessage("HitChackOn", "Right");
        Host.Step(1);
        Assert.Equal(20, ghost.GetComponent<CharacterStatus>().Hp);
        Assert.Equal(GhostState.E_GhostStateNum.KnockBackState, ghost.GetComponent<GhostState>().GhostNowState);
        var splash = Find("attackSplash(Clone)");
        Assert.NotNull(splash);
        Find("Player/FlightDevice").SendMessage("AttackSE", 2);
        Assert.Contains("[audio] Player/FlightDevice plays slash2 once", Log.ToString());
        Host.Step(31);
        // The splash spawned by the hit is gone 31 steps later.
        Assert.True(splash == null);
        Host.Step(30);
        // The ghost leaves knock-back and walks around again 62 steps after the hit.
        Assert.Equal(GhostState.E_GhostStateNum.WalkAroundState, ghost.GetComponent<GhostState>().GhostNowState);
    }

    [Fact]
    public void HitChackOnSwitchesTheNamedHitBoxAndOffSwitchesBoth()
    {
        Host.Step(1);
        var device = Find("Player/FlightDevice");
        var left = Get<BoxCollider>("Player/FlightDevice/HitBoxLeft");
        var right = Get<BoxCollider>("Player/FlightDevice/HitBoxRight");
        Assert.False(left.enabled || right.enabled);
        device.SendMessage("HitChackOn", "Right");
        Assert.Equal((false, true), (left.enabled, right.enabled));
        device.SendMessage("HitChackOn", "Left");
        Assert.Equal((true, false), (left.enabled, right.enabled));
        device.SendMessage("HitChackOn", "Both");
        Assert.Equal((true, true), (left.enabled, right.enabled));
        device.SendMessage("HitChackOff");
        Assert.Equal((false, false), (left.enabled, right.enabled));
    }

    [Fact]
    public void NoSwingWhileCleaningKnockedBackOrUsingTheNeedle()
    {
        var animator = Get<Animator>("Player/FlightDevice");
        Host.Step(1);
        // A left click is tried in three blocking states: while cleaning, during knock-back, and
        // with the needle aimed, where the click fires the needle instead.
        Host.Press(KeyCode.Mouse1, true);
        Host.Press(KeyCode.Mouse0);
        Host.Step(1);
        Host.Release(KeyCode.Mouse1);
        Host.Step(1);
        Get<PlayerKnockBack>("Player").KnockBack();
        Host.Press(KeyCode.Mouse0);
        Host.Step(31);
        Get<NeedleSpecialSkill>("Player/NeedleDevice").MaxEnergy();
        Host.Press(KeyCode.Q);
        Host.Step(1);
        Host.Press(KeyCode.Mouse0);
        Host.Step(1);
        Assert.True(Get<NeedleSpecialSkill>("Player/NeedleDevice").IsSpecialSkillNow);
        // Attack stays false through all three blocked clicks.
        Assert.False(animator.GetBool("Attack"));

        // After 240 more steps the needle has run out, and a click swings again.
        Host.Step(240);
        Host.Press(KeyCode.Mouse0);
        Host.Step(1);
        Assert.True(animator.GetBool("Attack"));
    }
}
