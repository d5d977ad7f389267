/*
 * Exercises standalone effect and helper components in the Stage1-1 scene. Each test drives the
 * scene through Host input and step calls, then reads components, private fields and the shared
 * Log text. The tests share nothing beyond the scene the base constructor loads, and each one
 * builds the objects it needs before stepping. Timing assertions count steps, so changing a
 * component's duration or speed shifts the counts asserted here.
 */
using System.IO;
using System.Linq;
using Effekseer;
using StandIn;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using Xunit;

// Effects and helpers.
public class HelperTests : SceneTest
{
    public HelperTests() : base("Stage1-1") { }

    /// <summary>
    /// The subclass exists only so the test can reach DestroyObject through the public Begin; it
    /// adds no behaviour.
    /// </summary>
    class TimedDestroy : DestroySystem
    {
        public void Begin(GameObject target, float frames) => DestroyObject(target, frames);
    }

    [Fact]
    public void TheRangeMarkerPulsesRedAndTheTankWearsOneOfItsMaterials()
    {
        Assert.Contains(Get<Renderer>("Player/EnergyTank").sharedMaterial.name, new[] { "tankBlue", "tankGreen" });
        Get<NeedleSpecialSkill>("Player/NeedleDevice").MaxEnergy();
        Host.Press(KeyCode.Q);
        Host.Step(2);
        var material = Get<Renderer>("Player/NeedleDevice/NeedleRange(Clone)").material;
        // The marker starts at alpha 0.2, reaches about 0.4 after 60 steps and is back near 0.2
        // after 60 more, so one pulse up and down spans about 120 steps.
        Assert.Equal(new Color(1, 0, 0, 0.2f), material.color);
        Host.Step(60);
        Assert.InRange(material.color.a, 0.39f, 0.41f);
        Host.Step(60);
        Assert.InRange(material.color.a, 0.19f, 0.22f);
    }

    [Fact]
    public void FollowMoveFliesToItsTargetAndDestroysItsRootOnArrival()
    {
        // Standing at z 25 for two steps spawns the virus, and returning to the origin puts the
        // player where the effect flies.
        Place("Player", 0, 0, 25);
        Host.Step(2);
        Place("Player", 0, 0, 0);
        Get<VirusCleanEffectPop>("Virus(Clone)").Pop(new Vector3(0, 0, 3));
        var effect = Find("CleanEffect(Clone)");
        Host.Step(2);
        // The effect was popped at z 3 with the player at the origin and has closed 0.6 in two
        // steps, so it moves about 0.3 per step.
        Assert.Equal(new Vector3(0, 0, 2.4f), effect.transform.position);
        Assert.True(StepUntil(() => effect == null, 8));
    }

    [Fact]
    public void TimedDestroysCountFrames()
    {
        var splash = Object.Instantiate((GameObject)Resources.Load("Prefabs/Effect/attackSplash"));
        var held = Object.Instantiate((GameObject)Resources.Load("Prefabs/Effect/attackSplash"));
        Host.Set(held.GetComponent<DeleteInTime>(), "m_flg", false);
        var target = new GameObject("Target");
        new GameObject("Timer").AddComponent<TimedDestroy>().Begin(target, 3);
        // With a count of 3, the target still stands after four steps and is gone by the fifth.
        Host.Step(4);
        Assert.NotNull(target);
        Host.Step(1);
        Assert.True(target == null);
        // By now 31 steps have passed since the splash was spawned; the held copy survives only
        // because its m_flg was cleared.
        Host.Step(26);
        Assert.True(splash == null);
        Assert.NotNull(held);
        held.GetComponent<DeleteInTime>().ChangeDeleteMode_InTime();
        Host.Step(30);
        Assert.True(held == null);
    }

    [Fact]
    public void EasyEffekseerLoadsItsAssetPlaysWhereItIsAndStops()
    {
        var effect = Get<EasyEffekseerSystem>("EffectSystem");
        effect.transform.position = new Vector3(1, 2, 3);
        effect.Play();
        // Playing before any asset is set leaves the effect stopped.
        Assert.False(effect.IsPlay);
        effect.SetEffekseer("Effekseer/Clean");
        effect.EffectSpeed = 0;
        effect.EffectSpeed = 100;
        effect.EffectSpeed = 2;
        effect.Play();
        Assert.Contains("[effect] CleanEffect plays at (1.00, 2.00, 3.00)", Log.ToString());
        Assert.True(effect.IsPlay);
        // The speed was set to 0, then 100, then 2, and the handle ends at the last value set.
        Assert.Equal(2f, ((EffekseerHandle)Field(effect, "m_handle")).speed);
        effect.Stop();
        Assert.False(effect.IsPlay);
    }

    [Fact]
    public void SpaceWritesTheScreenshot()
    {
        // The folder is removed first so that the file's presence proves the Space press wrote it.
        if (Directory.Exists("Assets"))
        {
            Directory.Delete("Assets", true);
        }
        Host.Press(KeyCode.Space);
        Host.Step(1);
        Assert.True(File.Exists("Assets/ScreenShot/ScreenShot.png"));
        Assert.Contains("[screenshot] Assets/ScreenShot/ScreenShot.png", Log.ToString());
    }

    [Fact]
    public void TheEffekseerPostProcessingSettingsNameTheirRenderers()
    {
        // Single throws unless exactly one PostProcess attribute is declared on each settings
        // type; passing false to GetCustomAttributes excludes inherited ones.
        var after = typeof(PostProcessingStackEffekseerAfterStackSettings).GetCustomAttributes(typeof(PostProcessAttribute), false).Cast<PostProcessAttribute>().Single();
        var before = typeof(PostProcessingStackEffekseerBeforeStackSettings).GetCustomAttributes(typeof(PostProcessAttribute), false).Cast<PostProcessAttribute>().Single();
        Assert.Equal((PostProcessEvent.AfterStack, "Effekseer/RenderingAfterStack"), (after.eventType, after.menuItem));
        Assert.Equal((PostProcessEvent.BeforeStack, "Effekseer/RenderingBeforeStack"), (before.eventType, before.menuItem));
        // renderer names a subclass, so its base type is compared with the generic renderer closed
        // over the matching settings type.
        Assert.Equal(typeof(PostProcessingStackEffekseerRenderer<PostProcessingStackEffekseerAfterStackSettings>), after.renderer.BaseType);
        Assert.Equal(typeof(PostProcessingStackEffekseerRenderer<PostProcessingStackEffekseerBeforeStackSettings>), before.renderer.BaseType);
    }
}
