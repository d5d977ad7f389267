using StandIn;
using UnityEngine;
using Xunit;

// The player: health and its feedback, the sword, cleaning and knock-back (jobs 3, 4 and the
// player's side of 5, 8, 9).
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
        Find("Player").transform.position = virus.transform.position;
        Host.Step(40);
        Assert.Equal(100, status.Hp);

        Host.Press(KeyCode.Mouse1, true);
        Host.Step(40);
        Assert.True(Get<PlayerClean>("Player").IsClean);
        Assert.Equal(80, status.Hp);
    }

    [Fact]
    public void KnockBackPushesThePlayerBackForHalfASecond()
    {
        var knockBack = Get<PlayerKnockBack>("Player");
        knockBack.KnockBack();
        Assert.True(knockBack.IsKnockBack);
        Assert.True(Get<Rigidbody>("Player").velocity.z < 0);
        Host.Step(29);
        Assert.True(knockBack.IsKnockBack);
        Host.Step(2);
        Assert.False(knockBack.IsKnockBack);
    }
}
