using System.Linq;
using UnityEngine;
using Xunit;

public class SphereTests : SceneTest
{
    [Fact]
    public void SpawnerMakesTexturedSpheresHighUp()
    {
        sctSphere sctSpawner = Scene.Spheres(4);
        Host.Frame(0.02f);
        GameObject[] spheres = Named("Sphere");
        Assert.Equal(4, spheres.Length);
        foreach (GameObject gobSphere in spheres)
        {
            Assert.InRange(gobSphere.transform.position.y, 1000f, 10000f);
            Assert.Contains(gobSphere.renderer.material.mainTexture.name, new[] { "texB", "texC", "texG", "texGD", "texR", "texY" });
            Assert.NotNull(gobSphere.GetComponent(typeof(CharacterController)));
            Assert.True(gobSphere.rigidbody.isKinematic && gobSphere.rigidbody.useGravity);
            Assert.Same(sctSpawner.pclpExplode, ((AudioSource)gobSphere.GetComponent(typeof(AudioSource))).clip);
            Assert.Same(sctSpawner.pgobFireball, ((sctSphereInstance)gobSphere.GetComponent("sctSphereInstance")).pgobFireball);
        }
        Assert.Equal(4, sctFight.sintEnemyCount);
        Assert.True(GameObject.Find("Spheres").GetComponent(typeof(sctSphere)) == null);
    }

    [Fact]
    public void SphereComesAtTheCraftAndFiresUntilStungOnce()
    {
        Scene.Flier(new Vector3(0, 12, 0));
        Scene.Spheres(1);
        Host.Frame(0.02f);
        GameObject gobSphere = GameObject.Find("Sphere");
        gobSphere.transform.position = new Vector3(100, 12, 0);
        Run(1);
        Assert.InRange(gobSphere.transform.position.x, 49f, 51f);
        Assert.Single(Named("Fireball(Clone)"));
        sctFight.sintEnemyCount = 5;
        for (int intSting = 0; intSting < 2; intSting++)
            gobSphere.transform.SendMessage("DeadSuddenly", 0, SendMessageOptions.DontRequireReceiver);
        Assert.Equal(4, sctFight.sintEnemyCount);
        Assert.True(((AudioSource)gobSphere.GetComponent(typeof(AudioSource))).isPlaying);
        Assert.Single(Named("SmallExplosion(Clone)"));
        Assert.Equal(new[] { "SmallFlames(Clone)", "SmokeTrail(Clone)" }, gobSphere.transform.children.Select(t => t.gameObject.name));
        Assert.All(gobSphere.transform.children, t => Assert.True(t.gameObject.particleEmitter.emit));
        // Released, it falls where it was and comes on no more.
        Run(2);
        Assert.InRange(gobSphere.transform.position.x, 49f, 51f);
        Assert.True(gobSphere.transform.position.y < 0);
    }

    [Fact]
    public void FireballHomesFor10SecondsThenFallsAndGoes()
    {
        GameObject gobFlier = Scene.Flier(new Vector3(0, 12, 0));
        GameObject gobFireball = (GameObject)Object.Instantiate(Scene.Fireball(), new Vector3(0, 12, 150), Quaternion.identity);
        Run(9.9f);
        Assert.InRange(gobFireball.transform.position.z, 150 - 6.6f * 9.9f - 9.9f * 9.9f / 2 - 1, 150 - 6.6f * 9.9f - 9.9f * 9.9f / 2 + 1);
        Assert.Equal(12f, gobFireball.transform.position.y, 3);
        Run(0.2f);
        Assert.False(gobFireball.rigidbody.isKinematic);
        Assert.InRange(gobFireball.rigidbody.velocity.z, -17f, -16f);
        Run(2);
        Assert.True(gobFireball.transform.position.y < 0);
        Run(2.8f);
        Assert.True(gobFireball != null);
        Run(0.2f);
        Assert.True(gobFireball == null);
        GameObject gobHit = (GameObject)Object.Instantiate(Scene.Fireball(), gobFlier.transform.position, Quaternion.identity);
        Host.Frame(0.02f);
        Assert.True(gobHit == null);
    }
}
