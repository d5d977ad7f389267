/*
 * Runs Stage1-1 through Host to check the enemies: the areas that pop enemies when the player
 * enters and count what remains, the EnemyManager counters, Rex's track, virus and tail states and
 * their knockback, ghost wandering and death, the timed ghost nest, the lock-on list and the
 * area-cleared flag. Place moves the player to trigger the areas, sounds are read from Log, and
 * Kill waits out invincible frames before dealing the blow.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using StandIn;
using UnityEngine;
using Xunit;

// Ghosts, Rex, the areas that pop them and the counts.
public class EnemyTests : SceneTest
{
    public EnemyTests() : base("Stage1-1") { }

    [Fact]
    public void AreaCountIsNullUntilThePlayerEntersThenCountsWhatRemains()
    {
        var area = Get<EnemyPopInArea>("GhostArea");
        Host.Step(5);
        // Until the player has entered, the area reports null rather than zero.
        Assert.Null(area.GetAliveEnemyNum("all"));

        Place("Player", 0, 0, 25);
        Host.Step(2);
        // Two frames after the player reaches z 25, the area holds two ghosts and no Rex, and the
        // manager's ghost counter agrees.
        Assert.Equal(2, area.GetAliveEnemyNum("all"));
        Assert.Equal(2, area.GetAliveEnemyNum("Ghost"));
        Assert.Equal(0, area.GetAliveEnemyNum("Rex"));
        Assert.Equal(2, Get<EnemyAliveNum>("EnemyManager").m_ghost.GetNum());

        // One ghost is destroyed, then the player leaves and comes back. The area does not refill,
        // so one ghost remains in the count and among its children.
        Object.Destroy(Find("GhostArea/Ghost(Clone)"));
        Place("Player", 0, 0, 0);
        Host.Step(2);
        Place("Player", 0, 0, 25);
        Host.Step(2);
        Assert.Equal(1, area.GetAliveEnemyNum("all"));
        Assert.Equal(1, Find("GhostArea").transform.childCount);
    }

    [Fact]
    public void EnteringTheBossAreaPopsRexAndSwitchesToTheBossMusicOnce()
    {
        Place("Player", 0, 0, 60);
        // Sixty frames in the boss area pop exactly one Rex. The BGM switches from the first
        // source to the second and logs the boss track only once.
        Host.Step(60);
        Assert.NotNull(Find("BossArea/Rex(Clone)"));
        Assert.Equal(1, Get<EnemyAliveNum>("EnemyManager").m_rex.GetNum());
        var sources = Find("BGM").GetComponents<AudioSource>();
        Assert.False(sources[0].isPlaying);
        Assert.True(sources[1].isPlaying);
        Assert.Single(Regex.Matches(Log.ToString(), "BGM plays bossBGM"));
        Assert.Contains("[audio] BGM stops stageBGM", Log.ToString());
    }

    [Fact]
    public void RexTracksThenLaunchesVirusesThenTailAttacksWhenClose()
    {
        Place("Player", 0, 0, 60);
        Host.Step(2);
        var rex = Find("BossArea/Rex(Clone)");
        var state = rex.GetComponent<RexState>();
        // With Rex at z 70 and the player at 50, Rex first reaches TrackState and closes in, so
        // its z drops.
        rex.transform.position = new Vector3(0, 0, 70);
        Place("Player", 0, 0, 50);
        Assert.True(StepUntil(() => state.RexNowState == RexState.E_RexStateNum.TrackState, 160));
        float z = rex.transform.position.z;
        Host.Step(2);
        Assert.True(rex.transform.position.z < z);

        // A virus attack follows. Its RexVirus flies with negative z velocity toward the player,
        // and then Rex goes back to tracking.
        Assert.True(StepUntil(() => state.RexNowState == RexState.E_RexStateNum.VirusAttackState, 320));
        Assert.True(StepUntil(() => GameObject.Find("RexVirus(Clone)") != null, 40));
        Assert.True(GameObject.Find("RexVirus(Clone)").GetComponent<Rigidbody>().velocity.z < 0);
        Assert.True(StepUntil(() => state.RexNowState == RexState.E_RexStateNum.TrackState, 90));

        // At two units from the player, Rex starts the tail attack on the next frame. Moving the
        // player to z 40 lets the attack end, and the rexTail sound is logged.
        rex.transform.position = new Vector3(0, 0, 52);
        Host.Step(1);
        Assert.Equal(RexState.E_RexStateNum.TailAttackState, state.RexNowState);
        Place("Player", 0, 0, 40);
        Assert.True(StepUntil(() => state.RexNowState != RexState.E_RexStateNum.TailAttackState, 160));
        Assert.Contains("Rex(Clone) plays rexTail once", Log.ToString());
    }

    [Fact]
    public void GhostsWalkTheirAreaDropVirusesAndAtHpZeroFallDownAndLeave()
    {
        Place("Player", 0, 0, 25);
        Host.Step(2);
        var ghost = Find("GhostArea/Ghost(Clone)");
        var walk = ghost.GetComponent<WalkAroundState>();
        // The destination falls within x minus 6 to 6 and z 19 to 31, and a Virus is already out
        // as soon as the ghosts pop.
        var destination = (Vector3)Field(walk, "m_destinationPos");
        Assert.InRange(destination.x, -6f, 6f);
        Assert.InRange(destination.z, 19f, 31f);
        Assert.NotNull(Find("Virus(Clone)"));
        var start = ghost.transform.position;
        Host.Step(30);
        Assert.NotEqual(start, ghost.transform.position);
        // After arriving, the ghost stays put for at least 290 frames and sets off again within 20
        // more.
        Assert.True(StepUntil(() => walk.IsArrive, 1500));
        Host.Step(290);
        Assert.True(walk.IsArrive);
        Assert.True(StepUntil(() => !walk.IsArrive, 20));

        var detector = (List<GameObject>)Field(Get<LockOnTargetDetector>("Player/LockOnDetector"), "m_target");
        Assert.Contains(ghost, detector);
        // Killing the ghost sets FallDownState, lowers the ghost counter to one and drops the
        // ghost from the lock-on list at once. The object lasts 58 more frames and is gone within
        // 4 after that.
        Kill(ghost);
        Assert.Equal(GhostState.E_GhostStateNum.FallDownState, ghost.GetComponent<GhostState>().GhostNowState);
        Assert.Equal(1, Get<EnemyAliveNum>("EnemyManager").m_ghost.GetNum());
        Assert.DoesNotContain(ghost, detector);
        Host.Step(58);
        Assert.NotNull(ghost);
        Assert.True(StepUntil(() => ghost == null, 4));
    }

    [Fact]
    public void GhostPopSpawnsAGhostInItsNestOnItsTimer()
    {
        // The nest appears between frame 1195 and 1205 at (-25, 0, 25), and two frames later its
        // ghost is walking with no errors reported.
        Host.Step(1195);
        Assert.Null(Find("GhostNest(Clone)"));
        Host.Step(10);
        var nest = Find("GhostNest(Clone)");
        Assert.Equal(new Vector3(-25, 0, 25), nest.transform.position);
        Host.Step(2);
        Assert.Equal(GhostState.E_GhostStateNum.WalkAroundState, Get<GhostState>("GhostNest(Clone)/Ghost").GhostNowState);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheLockOnListTakesEachEnemyOnceAndDropsItWhenItLeaves()
    {
        Place("Player", 0, 0, 25);
        Host.Step(3);
        var detector = Get<LockOnTargetDetector>("Player/LockOnDetector");
        var targets = (List<GameObject>)Field(detector, "m_target");
        Assert.Equal(3, targets.Count);
        // Sending the trigger again for a ghost already in the list keeps three entries, so no
        // target is added twice.
        detector.gameObject.SendMessage("OnTriggerEnter", Get<Collider>("GhostArea/Ghost(Clone)"));
        Assert.Equal(3, targets.Count);
        // An index equal to the list length returns no target and wraps the index to 0.
        int element = 3;
        Assert.Null(detector.GetTarget(ref element));
        Assert.Equal(0, element);

        Place("Player", 0, 0, 0);
        Host.Step(3);
        Assert.Single(targets);
    }

    [Fact]
    public void TheEnemyNumFlagIsSetOnceTheAreasGhostsAreGone()
    {
        var flg = Get<FlgSystem_EnemyNum>("GhostArea");
        // The flag component is switched on by hand here. It stays false before anyone enters and
        // while the ghosts live.
        flg.enabled = true;
        Host.Step(70);
        Assert.False(flg.Flg);
        Place("Player", 0, 0, 25);
        Host.Step(5);
        Assert.False(flg.Flg);
        Kill(Find("GhostArea").transform.GetChild(0).gameObject);
        Kill(Find("GhostArea").transform.GetChild(1).gameObject);
        // After both ghosts die, the flag stays false for 55 frames and turns true within 10 more.
        // The component disables itself a frame later.
        Host.Step(55);
        Assert.False(flg.Flg);
        Assert.True(StepUntil(() => flg.Flg, 10));
        Host.Step(1);
        Assert.False(flg.enabled);
    }

    [Fact]
    public void RexsTailAndVirusesKnockThePlayerBackAVirusStaysWhereOneLandsAndRexDiesAtHpZero()
    {
        Place("Player", 0, 0, 60);
        Host.Step(2);
        var rex = Find("BossArea/Rex(Clone)");
        var state = rex.GetComponent<RexState>();
        var knockBack = Get<PlayerKnockBack>("Player");
        Place("Player", 0, 0, 30);
        Host.Step(1);
        Assert.True(StepUntil(() => state.RexNowState == RexState.E_RexStateNum.TrackState, 160));
        // Rex at z 57, facing 180 degrees toward the player at 55, starts a tail attack. The
        // player then moves to 61, behind Rex, and the tail knocks them back.
        rex.transform.position = new Vector3(0, 0, 57);
        rex.transform.eulerAngles = new Vector3(0, 180, 0);
        Place("Player", 0, 0, 55);
        Host.Step(1);
        Assert.Equal(RexState.E_RexStateNum.TailAttackState, state.RexNowState);
        Place("Player", 0, 0, 61);
        Host.Step(2);
        Assert.True(knockBack.IsKnockBack);
        // The tail sound count shows the attack repeating: there is no new tail in the next 56
        // frames, then one within 4 more.
        int tails = Regex.Matches(Log.ToString(), "Rex\\(Clone\\) plays rexTail once").Count;
        Host.Step(56);
        Assert.Equal(tails, Regex.Matches(Log.ToString(), "Rex\\(Clone\\) plays rexTail once").Count);
        Host.Step(4);
        Assert.Equal(tails + 1, Regex.Matches(Log.ToString(), "Rex\\(Clone\\) plays rexTail once").Count);
        // After RexKnockBackStart, with the player back in reach, one more tail follows within 150
        // frames.
        state.RexKnockBackStart();
        Place("Player", 0, 0, 55);
        Assert.True(StepUntil(() => Regex.Matches(Log.ToString(), "Rex\\(Clone\\) plays rexTail once").Count == tails + 2, 150));

        Host.Step(120);
        rex.transform.position = new Vector3(0, 0, 70);
        Place("Player", 0, 0, 45);
        // A forced virus attack from z 70 at the player at 45 knocks the player back and leaves Hp
        // at 90. The hit plays no virusArrive sound.
        state.RexVirusAttackStart();
        Assert.True(StepUntil(() => knockBack.IsKnockBack, 240));
        Assert.Equal(90, Get<CharacterStatus>("Player").Hp);
        Assert.DoesNotContain("One shot audio plays virusArrive", Log.ToString());

        Host.Step(60);
        Place("Player", 0, 0, 45);
        state.RexVirusAttackStart();
        Assert.True(StepUntil(() => Find("RexVirus(Clone)") != null, 40));
        // Stepping aside to x 15 after the launch lets the virus land. It plays virusArrive, a
        // Virus replaces the RexVirus, and the one-shot audio object exists.
        Place("Player", 15, 0, 45);
        Assert.True(StepUntil(() => Log.ToString().Contains("[audio] One shot audio plays virusArrive"), 240));
        Host.Step(1);
        Assert.NotNull(Find("Virus(Clone)"));
        Assert.Null(Find("RexVirus(Clone)"));
        Assert.NotNull(Find("One shot audio"));

        // The killed Rex is destroyed within one frame, and the boss area then counts no Rex.
        Kill(rex);
        Host.Step(1);
        Assert.True(rex == null);
        Assert.Equal(0, Get<EnemyPopInArea>("BossArea").GetAliveEnemyNum("Rex"));
    }
}
