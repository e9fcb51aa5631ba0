using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The stand-in's scene and the scripts' statics are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene and the scripts' shared values at rest.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.Clear();
        sctFight.sintNuisanceCount = sctFight.sintEnemyCount = sctHive.sintLifetime = 0;
        sctHive.svecPosition = sctFly.svecXYZ = Vector3.zero;
        sctFly.sbooGotcha = sctGUI.sbooPerformanceHit = false;
        sctGUI.sintVisionSetting = 0;
        sctGUI.sstrFlierHurtBy = string.Empty;
    }

    protected static void Run(float fltSeconds, float fltStep = 0.02f)
    {
        for (int intFrame = (int)System.Math.Round(fltSeconds / fltStep); intFrame > 0; intFrame--)
            Host.Frame(fltStep);
    }

    /// <summary>A swarm of that size, spawned; the bees start on the next frame.</summary>
    protected static GameObject[] Bees(int intCount)
    {
        Scene.Swarm(intCount);
        Host.Frame(0.02f);
        return Enumerable.Range(0, intCount).Select(i => GameObject.Find("Bee" + i.ToString("0000"))).ToArray();
    }

    protected static GameObject[] Named(string name) => Host.scene.Where(g => g.name == name).ToArray();

    protected static T Field<T>(object obj, string name) => (T)obj.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj);
}
