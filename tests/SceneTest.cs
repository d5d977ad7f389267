using System;
using System.IO;
using System.Threading;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh world and loads a scene as the start (example/) builds it; what the
// stand-in prints (sounds, effects, scene loads) is kept in Log.
public abstract class SceneTest
{
    protected readonly StringWriter Log = new StringWriter();

    protected SceneTest(string scene)
    {
        Host.Reset();
        Host.Output = Log;
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Host.Step();
    }

    protected static GameObject Find(string path) => GameObject.Find(path);
    protected static T Get<T>(string path) => GameObject.Find(path).GetComponent<T>();
    protected static object Field(object target, string name) => Host.Get(target, name);
    protected static void Place(string path, float x, float y, float z) => Find(path).transform.position = new Vector3(x, y, z);

    // Steps frames until the condition holds; pausePerFrame paces them in real time, as
    // SceneController waits a real second before it loads a scene.
    protected static bool StepUntil(Func<bool> condition, int maxFrames, int pausePerFrame = 0)
    {
        for (int i = 0; i < maxFrames && !condition(); i++)
        {
            Host.Step();
            Thread.Sleep(pausePerFrame);
        }
        return condition();
    }

    // Deals a killing blow once the target's invincible frames are over.
    protected static void Kill(GameObject target)
    {
        var health = target.GetComponent<HealthSystem>();
        StepUntil(() => (int)Field(health, "m_invincibleTime") == 0, 40);
        health.ModifyHealth(1000);
    }

    protected static bool Loads(string probe) => StepUntil(() => Find(probe) != null, 200, 16);

    // A seed of Unity's Random whose next draws make the condition true.
    protected static int SeedWhere(Func<bool> draws)
    {
        for (int seed = 0; ; seed++)
        {
            UnityEngine.Random.InitState(seed);
            if (draws())
            {
                return seed;
            }
        }
    }
}
