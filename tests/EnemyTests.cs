using System.Text.RegularExpressions;
using StandIn;
using UnityEngine;
using Xunit;

// Ghosts, Rex, the areas that pop them and the counts (jobs 7, 8, 10).
public class EnemyTests : SceneTest
{
    public EnemyTests() : base("Stage1-1") { }

    [Fact]
    public void AreaCountIsNullUntilThePlayerEntersThenCountsWhatRemains()
    {
        var area = Get<EnemyPopInArea>("GhostArea");
        Host.Step(5);
        Assert.Null(area.GetAliveEnemyNum("all"));

        Place("Player", 0, 0, 25);
        Host.Step(2);
        Assert.Equal(2, area.GetAliveEnemyNum("all"));
        Assert.Equal(2, area.GetAliveEnemyNum("Ghost"));
        Assert.Equal(0, area.GetAliveEnemyNum("Rex"));
        Assert.Equal(2, Get<EnemyAliveNum>("EnemyManager").m_ghost.GetNum());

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
        rex.transform.position = new Vector3(0, 0, 70);
        Place("Player", 0, 0, 50);
        Host.Step(2);
        Assert.Equal(RexState.E_RexStateNum.TrackState, state.RexNowState);
        Assert.True(rex.transform.position.z < 70);

        Assert.True(StepUntil(() => state.RexNowState == RexState.E_RexStateNum.VirusAttackState, 320));
        Assert.True(StepUntil(() => GameObject.Find("RexVirus(Clone)") != null, 40));
        Assert.True(GameObject.Find("RexVirus(Clone)").GetComponent<Rigidbody>().velocity.z < 0);
        Assert.True(StepUntil(() => state.RexNowState == RexState.E_RexStateNum.TrackState, 90));

        rex.transform.position = new Vector3(0, 0, 52);
        Host.Step(1);
        Assert.Equal(RexState.E_RexStateNum.TailAttackState, state.RexNowState);
        Place("Player", 0, 0, 40);
        Assert.True(StepUntil(() => state.RexNowState != RexState.E_RexStateNum.TailAttackState, 160));
        Assert.Contains("Rex(Clone) plays rexTail once", Log.ToString());
    }
}
