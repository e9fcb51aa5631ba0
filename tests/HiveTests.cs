using UnityEngine;
using Xunit;

public class HiveTests : SceneTest
{
    [Fact]
    public void FlamesAtHits2And4And6ThenTheHiveFalls()
    {
        sctHive sctHive = Scene.Hive();
        Host.Frame(0.02f);
        int[] flames = new int[7];
        for (int intHit = 1; intHit <= 6; intHit++)
        {
            // Odd hits are flares flying through the hive: each contact counts once.
            if (intHit % 2 == 1)
                Scene.Flare(Scene.HivePosition - new Vector3(0, 0, 3), Scene.HivePosition + new Vector3(0, 0, 3));
            else
                sctHive.transform.SendMessage("Flared", null, SendMessageOptions.DontRequireReceiver);
            Run(1);
            Assert.Equal(intHit, sctHive.sintLifetime);
            flames[intHit] = sctHive.transform.children.Count;
        }
        Assert.Equal(new[] { 0, 0, 1, 1, 2, 2, 3 }, flames);
        Assert.Equal(40f, sctHive.transform.children[2].gameObject.particleEmitter.maxSize);
        Assert.False(sctHive.transform.children[0].gameObject.particleEmitter.emit);
        Assert.False(((AudioSource)sctHive.GetComponent(typeof(AudioSource))).isPlaying);
        Run(1);
        Assert.True(sctHive.transform.position.y < Scene.HivePosition.y - 3);
        // While the countdown runs, a flare does no harm.
        Scene.Flare(sctHive.transform.position, sctHive.transform.position);
        Run(0.1f);
        Assert.Equal(6, sctHive.sintLifetime);
    }

    [Fact]
    public void CountdownMovesTheGuardPointThenRecallsOneBeeASecond()
    {
        sctHive sctHive = Scene.Hive();
        GameObject[] bees = Bees(2);
        bees[0].transform.position = bees[1].transform.position = new Vector3(200, 12, 200);
        for (int intHit = 0; intHit < 6; intHit++)
            sctHive.transform.SendMessage("Flared", null, SendMessageOptions.DontRequireReceiver);
        Run(11, 0.1f);
        Assert.Equal(new Vector3(256, 32, 256), sctHive.svecPosition);
        Run(60, 0.1f);
        Assert.Equal(new Vector3(512, 32, 512), sctHive.svecPosition);
        Run(30, 0.1f);
        Assert.Equal(new Vector3(3072, 32, 3072), sctHive.svecPosition);
        Assert.Equal("Bees", ((AudioSource)sctHive.GetComponent(typeof(AudioSource))).clip.name);
        Run(28.5f, 0.1f);
        Assert.Equal(2, sctFight.sintNuisanceCount);
        Run(0.8f, 0.1f);
        Assert.Equal(Vector3.zero, sctHive.svecPosition);
        Assert.Equal(1, sctFight.sintNuisanceCount);
        LineRenderer lnrBeam = (LineRenderer)bees[0].GetComponent(typeof(LineRenderer));
        Assert.Equal(-1000f, lnrBeam.positions[0].y);
        Assert.Equal(1000f, lnrBeam.positions[1].y);
        Assert.True(bees[1] != null);
        Run(1, 0.1f);
        Assert.True(bees[0] == null);
        Assert.Equal(0, sctFight.sintNuisanceCount);
    }

    [Fact]
    public void BuzzerFollowsTheNearestBeeWithin48OfTheCraft()
    {
        Scene.Flier(new Vector3(100, 12, 0));
        Scene.Hive();
        GameObject[] bees = Bees(2);
        GameObject gobBuzzer = GameObject.Find("Buzzer");
        bees[0].transform.position = new Vector3(300, 12, 0);
        Vector3 vecNear = bees[1].transform.position = new Vector3(100, 12, 20);
        Host.Frame(0.02f);
        Assert.Equal(vecNear, gobBuzzer.transform.position);
        bees[1].transform.position = new Vector3(300, 12, 300);
        Run(0.1f);
        Assert.Equal(vecNear, gobBuzzer.transform.position);
    }
}
