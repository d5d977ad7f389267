/*
 * Drives the needle special skill with Q and the mouse buttons. Cleaning a virus charges the
 * needle's energy, Q toggles an aiming marker, a left click fires, and the energy then drains back
 * to zero. Tests read the skill through NeedleSpecialSkill properties, UI images and the Log text.
 * Rex is reached by moving the player to z 60 and is hit either by a real shot or by calling
 * RexKnockBackState.Hit directly with the needle's hit box.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The needle special skill and the viruses whose cleaning charges it.
public class NeedleTests : SceneTest
{
    public NeedleTests() : base("Stage1-1") { }

    NeedleSpecialSkill Needle => Get<NeedleSpecialSkill>("Player/NeedleDevice");

    // A virus just dropped by a ghost; the player leaves the ghosts behind.
    GameObject Virus()
    {
        // Standing at z 25 for two steps brings in the ghost, and moving back to the origin keeps
        // the ghosts out of reach.
        Place("Player", 0, 0, 25);
        Host.Step(2);
        Place("Player", 0, 0, 0);
        return Find("Virus(Clone)");
    }

    [Fact]
    public void CleaningChargesTheNeedleWhichFiredHurtsAndKnocksBackRex()
    {
        var virus = Virus();
        // The 35 steps let the virus finish growing in, and z 0.5 puts it against the player at
        // the origin, so holding the right button cleans it.
        Host.Step(35);
        virus.transform.position = new Vector3(0, 0, 0.5f);
        Host.Press(KeyCode.Mouse1, true);
        // The right button stays held, so cleaning continues until IsShot turns true within the
        // 320-step limit.
        Assert.True(StepUntil(() => Needle.IsShot(), 320));
        Host.Release(KeyCode.Mouse1);
        Host.Step(2);
        Assert.Contains("[audio] Player/NeedleDevice plays maxEnergy", Log.ToString());
        Assert.True(Get<Image>("Canvas/SyringeEffect").enabled);
        Assert.True(Get<Image>("Canvas/NeedleImage").enabled);
        Assert.Equal(1f, Get<Image>("Canvas/SyringeBer").fillAmount);
        Assert.NotEqual(Color.white, Get<Renderer>("Player/EnergyTank").material.GetColor("_EmissionColor"));

        // Going to z 60 spawns Rex; the player then stands at z 50 with Rex placed 5 units ahead.
        Place("Player", 0, 0, 60);
        Host.Step(2);
        var rex = Find("BossArea/Rex(Clone)");
        Place("Player", 0, 0, 50);
        rex.transform.position = new Vector3(0, 0, 55);
        // The mouse axis turns the camera, and the later yaw check shows that firing turns the
        // player to the camera's heading.
        Host.SetAxis("Mouse X", 20);
        Host.Press(KeyCode.Q);
        Host.Step(1);
        Assert.NotNull(Find("Player/NeedleDevice/NeedleRange(Clone)"));
        Host.Press(KeyCode.Mouse0);
        Host.Step(2);
        Assert.Contains("[effect] NeedleEffect plays at", Log.ToString());
        Assert.Contains("[audio] Player/NeedleDevice plays needleShot", Log.ToString());
        Assert.Null(Find("Player/NeedleDevice/NeedleRange(Clone)"));
        Assert.Equal(Find("Main Camera").transform.eulerAngles.y, Find("Player").transform.eulerAngles.y, 1);
        Assert.Equal(RexState.E_RexStateNum.KnockBackState, rex.GetComponent<RexState>().RexNowState);
        Assert.True(rex.GetComponent<CharacterStatus>().Hp < 300);
        int hp = rex.GetComponent<CharacterStatus>().Hp;
        // Rex loses Hp again over the next 35 steps, so one shot hits more than once.
        Host.Step(35);
        Assert.True(rex.GetComponent<CharacterStatus>().Hp < hp);
    }

    [Fact]
    public void QAimsQOnTheNextFrameCancelsAndAClickFiresForItsTimes()
    {
        Host.Step(1);
        Host.Press(KeyCode.Q);
        Host.Step(1);
        Assert.False(Needle.IsStart);
        Needle.MaxEnergy();
        Host.Press(KeyCode.Q);
        Host.Step(1);
        Assert.True(Needle.IsStart);
        Host.Press(KeyCode.Q);
        Host.Step(1);
        // A second Q on the next step cancels the aim and removes the range marker.
        Assert.False(Needle.IsStart);
        Assert.Null(Find("Player/NeedleDevice/NeedleRange(Clone)"));

        Host.Press(KeyCode.Q);
        Host.Step(1);
        Host.Press(KeyCode.Mouse0);
        Host.Step(1);
        var hitBox = Get<BoxCollider>("Player/NeedleDevice/NeedleHitBox");
        Assert.True(hitBox.enabled && Needle.IsSpecialSkillNow);
        Host.Step(119);
        // After 1 plus 119 steps the energy has drained from 10 to 5, which the bar shows as a 0.5
        // fill.
        Assert.Equal(5, Needle.GetSpecialSkillEnergy);
        Assert.Equal(0.5f, Get<Image>("Canvas/SyringeBer").fillAmount);
        Host.Step(61);
        Assert.False(hitBox.enabled || Needle.IsSpecialSkillNow);
        Host.Step(60);
        Assert.Equal(0, Needle.GetSpecialSkillEnergy);
        Assert.Equal(0f, Needle.ActivationTime);
        Assert.True(Get<FlgSystem_NeedleSkill>("Player/NeedleDevice").Flg == false);

        Needle.MaxEnergy();
        Host.Step(1);
        // Refilling plays the full-energy sound again, so the log now holds it twice.
        Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(Log.ToString(), "plays maxEnergy").Count);
    }

    [Fact]
    public void RexIsKnockedBackByTheNeedleOnlyWhileItIsOn()
    {
        Place("Player", 0, 0, 60);
        Host.Step(2);
        var rex = Find("BossArea/Rex(Clone)");
        var needleHit = Get<Collider>("Player/NeedleDevice/NeedleHitBox");
        // Called before the skill is active, Hit leaves Rex's state unchanged.
        rex.GetComponent<RexKnockBackState>().Hit(needleHit);
        Assert.NotEqual(RexState.E_RexStateNum.KnockBackState, rex.GetComponent<RexState>().RexNowState);
        Needle.MaxEnergy();
        Host.Press(KeyCode.Q);
        Host.Step(1);
        Host.Press(KeyCode.Mouse0);
        Host.Step(1);
        rex.GetComponent<RexKnockBackState>().Hit(needleHit);
        Assert.Equal(RexState.E_RexStateNum.KnockBackState, rex.GetComponent<RexState>().RexNowState);
    }

    [Fact]
    public void VirusesPopInHurtOnACooldownShrinkWithHpAndAreCleanedAway()
    {
        var virus = Virus();
        var status = virus.transform.Find("HitBox").GetComponent<CharacterStatus>();
        var player = Get<CharacterStatus>("Player");
        // A fresh virus starts smaller than its full scale of 4 and reaches it after 35 steps.
        Assert.True(virus.transform.localScale.x < 4f);
        Host.Step(35);
        Assert.Equal(4f, virus.transform.localScale.x, 2);
        int hp = player.Hp;
        virus.transform.position = new Vector3(0, 0, 0.5f);
        Host.Step(60);
        // Contact takes 5 Hp once within 60 steps and again on the next step, so the player's hits
        // come about 60 steps apart.
        Assert.Equal(hp - 5, player.Hp);
        Host.Step(1);
        Assert.Equal(hp - 10, player.Hp);
        Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(Log.ToString(), "Virus\\(Clone\\)/HitBox plays virusDamage").Count);

        Host.Press(KeyCode.Mouse1);
        Host.Step(2);
        // One right click takes 10 of the virus's 100 Hp and gives the needle 1 energy.
        Assert.Equal(90, status.Hp);
        Assert.Equal(1, Needle.GetSpecialSkillEnergy);
        Host.Step(60);
        // Scale follows Hp: a scale of 4 at 100 Hp becomes 3.6 at 90.
        Assert.Equal(3.6f, virus.transform.localScale.x, 2);
        Host.Press(KeyCode.Mouse1, true);
        Assert.True(StepUntil(() => Find("CleanEffect(Clone)") != null, 200));
        var effect = Find("CleanEffect(Clone)");
        Assert.True(StepUntil(() => effect == null, 10));
        Assert.True(StepUntil(() => virus == null, 300));
        Assert.Equal(0, status.Hp);
        // Cleaning the virus from 100 to 0 Hp at 10 per hit gives 10 energy.
        Assert.Equal(10, Needle.GetSpecialSkillEnergy);
    }

    [Fact]
    public void AVirusTakesOneHitPerInvincibleTimeAndDecaysAwayAfterItsStartTime()
    {
        var virus = Virus();
        var health = virus.transform.Find("HitBox").GetComponent<VirusHealthSystem>();
        Host.Step(1);
        // Two hits in the same step count once, and a third 29 steps later is still dropped,
        // leaving 90 Hp.
        health.ModifyHealth(10);
        health.ModifyHealth(10);
        Host.Step(29);
        health.ModifyHealth(10);
        Assert.Equal(90, health.GetComponent<CharacterStatus>().Hp);
        Assert.Equal(1, Needle.GetSpecialSkillEnergy);

        // The decay delay and rate are shortened so the virus shrinks and disappears within the
        // test's step limits.
        Host.Set(virus.GetComponent<ReduceVirus>(), "m_deleteStartTime", 10);
        Host.Set(virus.GetComponent<ReduceVirus>(), "m_deleteHPSpeed", 0.01f);
        Host.Step(60);
        Assert.True(virus.transform.localScale.x < 3.5f);
        Assert.True(StepUntil(() => virus == null, 400));
    }
}
