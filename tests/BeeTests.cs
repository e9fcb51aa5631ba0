using UnityEngine;
using Xunit;

public class BeeTests : SceneTest
{
    private static sctBeeInstance Script(GameObject gobBee) => (sctBeeInstance)gobBee.GetComponent(typeof(sctBeeInstance));

    [Fact]
    public void SwarmMakesNumberedBeesThatReadTheirIDs()
    {
        sctBee sctSwarm = Scene.Swarm(12);
        Host.Frame(0.02f);
        Host.Frame(0.02f);
        GameObject gobLast = GameObject.Find("Bee0011");
        Assert.NotNull(GameObject.Find("Bee0000"));
        Assert.Same(sctSwarm.pmatLaser, Script(gobLast).pmatLaser);
        Assert.Equal(11, Field<int>(Script(gobLast), "pintID"));
        Assert.Equal(12, sctFight.sintNuisanceCount);
        Assert.True(GameObject.Find("Swarm").GetComponent(typeof(sctBee)) == null);
    }

    [Fact]
    public void BeeWithoutDigitsInItsNameIsDestroyed()
    {
        GameObject gobBee = Bees(1)[0];
        gobBee.name = "Bee";
        Host.Frame(0.02f);
        Host.Frame(0.02f);
        Assert.True(gobBee == null);
        Assert.Equal(0, sctFight.sintNuisanceCount);
    }

    [Fact]
    public void BeeWandersInsideTheSquareAboveTheFloor()
    {
        Scene.Ground(10);
        Scene.Flier(new Vector3(400, 500, 400));
        GameObject gobBee = Bees(1)[0];
        gobBee.transform.position = new Vector3(0, 1, 0);
        Host.Frame(0.02f);
        Assert.True(gobBee.transform.position.y >= 1.19f);
        for (int intSecond = 0; intSecond < 90; intSecond++)
        {
            Run(1);
            Vector3 vecBee = gobBee.transform.position;
            Assert.InRange(vecBee.x, -270f, 270f);
            Assert.InRange(vecBee.z, -270f, 270f);
            Assert.InRange(vecBee.y, 0.5f, 40f);
        }
    }

    [Fact]
    public void BeeChasesTheCraftWithin48AndGuardsAHitHive()
    {
        GameObject gobFlier = Scene.Flier(new Vector3(0, 12, 0));
        GameObject gobBee = Bees(1)[0];
        gobBee.transform.position = new Vector3(40, 12, 0);
        Host.Frame(0.02f);
        Assert.Equal(2, Field<int>(Script(gobBee), "pintBehavior"));
        gobFlier.transform.position = gobBee.transform.position + new Vector3(60, 0, 0);
        Host.Frame(0.02f);
        Assert.Equal(2, Field<int>(Script(gobBee), "pintBehavior"));
        gobFlier.transform.position = gobBee.transform.position + new Vector3(70, 0, 0);
        Host.Frame(0.02f);
        Assert.Equal(1, Field<int>(Script(gobBee), "pintBehavior"));
        sctHive.sintLifetime = 1;
        Host.Frame(0.02f);
        Assert.Equal(3, Field<int>(Script(gobBee), "pintBehavior"));
        // A guard that finds the craft chases it, its ranges as they were.
        gobFlier.transform.position = gobBee.transform.position + new Vector3(10, 0, 0);
        Run(1);
        Assert.Equal(2, Field<int>(Script(gobBee), "pintBehavior"));
        Assert.Equal(48f, Field<float>(Script(gobBee), "pfltFindDistance"));
    }

    [Fact]
    public void BeeContactCanStingTheCraft()
    {
        GameObject gobFlier = Scene.Flier(new Vector3(0, 12, 0));
        GameObject gobBee = Bees(1)[0];
        for (int intFrame = 0; intFrame < 300 && !sctFly.sbooGotcha; intFrame++)
        {
            gobBee.transform.position = gobFlier.transform.position;
            Host.Frame(0.02f);
        }
        Assert.True(sctFly.sbooGotcha);
        Assert.Equal("Bee stinger", sctGUI.sstrFlierHurtBy);
    }

    [Fact]
    public void FlaredOrFlareContactKillsABeeOnce()
    {
        GameObject[] bees = Bees(3);
        bees[0].transform.SendMessage("Flared", null, SendMessageOptions.DontRequireReceiver);
        GameObject gobFlare = Scene.Flare(bees[1].transform.position, bees[1].transform.position);
        Run(0.2f);
        Assert.Equal(1, sctFight.sintNuisanceCount);
        float fltHeight = bees[1].transform.position.y;
        Run(1);
        foreach (GameObject gobDead in new[] { bees[0], bees[1] })
        {
            Assert.Equal("Dead bee", gobDead.name);
            Assert.True(gobDead.rigidbody.useGravity);
        }
        Assert.True(bees[1].transform.position.y < fltHeight - 2);
        bees[0].transform.SendMessage("Flared", null, SendMessageOptions.DontRequireReceiver);
        Host.Frame(0.02f);
        Assert.Equal(1, sctFight.sintNuisanceCount);
    }

    [Fact]
    public void BeeStingsASphereWithin4AndSticksToIt()
    {
        Scene.Spheres(1);
        GameObject[] bees = Bees(2);
        GameObject gobSphere = GameObject.Find("Sphere");
        bees[0].transform.position = gobSphere.transform.position + new Vector3(3, 0, 0);
        Run(0.2f);
        Assert.Same(gobSphere.transform, bees[0].transform.parent);
        Assert.Equal("Dead bee", bees[0].name);
        Assert.Equal(1, sctFight.sintNuisanceCount);
        Assert.Equal(0, sctFight.sintEnemyCount);
        Assert.False(gobSphere.rigidbody.isKinematic);
    }
}
