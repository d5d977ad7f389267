using StandIn;
using UnityEngine;
using Xunit;

public class BuildTests : SceneTest
{
    public BuildTests() : base("Stage1-1") { }

    [Fact]
    public void StageStartsWithoutErrors()
    {
        Host.Step(10);
        Assert.Empty(Host.Errors);
        Assert.Equal(100, Get<CharacterStatus>("Player").Hp);
    }
}
