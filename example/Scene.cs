// The host's part: the scene the scripts expect, built in code with the values a designer would set
// in the inspector.
using UnityEngine;

public static class Scene
{
    /// <summary>
    /// Shared by Hive, which places the hive here, and by the flares Program aims at it.
    /// </summary>
    public static readonly Vector3 HivePosition = new Vector3(0, 20, 0);

    /// <summary>sctFog acts in Awake, so it is set on a prefab that is then cloned into the scene.</summary>
    public static GameObject Fog(Color clrFog)
    {
        // Host.Prefab keeps the object out of the scene, so AddComponent doesn't call Awake yet,
        // and the fields below are set before any Awake runs.
        GameObject gobPrefab = Host.Prefab("Fog");
        sctFog sctFog = (sctFog)gobPrefab.AddComponent(typeof(sctFog));
        sctFog.pclrFogColor = clrFog;
        sctFog.pbooFog = true;
        // The clone copies each component field by field, joins the scene and only then gets
        // Awake, so sctFog sees the colour and the flag; the prefab itself never wakes.
        return (GameObject)UnityEngine.Object.Instantiate(gobPrefab, Vector3.zero, Quaternion.identity);
    }

    public static GameObject Effect(string name)
    {
        GameObject gob = Host.Prefab(name);
        // This emitter is what sctSphereInstance.Attach switches on in each clone; without it
        // gobChild.particleEmitter would be null there.
        gob.AddComponent(typeof(ParticleEmitter));
        return gob;
    }

    /// <summary>
    /// Each effect is made once, outside the scene, and the same four prefabs are handed to the
    /// hive, the spheres, the tank and the barn.
    /// </summary>
    public static readonly GameObject SmallFlames = Effect("SmallFlames"), LargeFlames = Effect("LargeFlames"), SmallExplosion = Effect("SmallExplosion"), SmokeTrail = Effect("SmokeTrail");

    public static GameObject Sun(LightShadows shadows)
    {
        GameObject gob = new GameObject("Sun");
        Light lgtSun = (Light)gob.AddComponent(typeof(Light));
        lgtSun.intensity = 0.8f;
        lgtSun.shadows = shadows;
        // Added last: on an object in the scene AddComponent calls Awake at once, and sctLight's
        // Awake records the intensity set above, which sctGUI.Start then copies.
        gob.AddComponent(typeof(sctLight));
        return gob;
    }

    public static GameObject Ground(float fltHeight)
    {
        GameObject gob = GameObject.CreatePrimitive(PrimitiveType.Cube);
        gob.name = "Terrain";
        gob.transform.localScale = new Vector3(512, fltHeight, 512);
        // Centred half its height down, so the top face lies at y = 0; with a height of 10 the
        // cube spans y from -10 to 0.
        gob.transform.position = new Vector3(0, -fltHeight / 2, 0);
        gob.AddComponent(typeof(Terrain));
        gob.AddComponent(typeof(sctTerrain));
        return gob;
    }

    public static GameObject Body(PrimitiveType type, string name, Vector3 position, bool booKinematic)
    {
        GameObject gob = GameObject.CreatePrimitive(type);
        gob.name = name;
        gob.transform.position = position;
        Rigidbody rbdBody = (Rigidbody)gob.AddComponent(typeof(Rigidbody));
        // With gravity off, a non-kinematic body keeps its velocity. The physics step leaves a
        // kinematic body in place, and a pair of kinematic bodies is never told of contact.
        rbdBody.useGravity = false;
        rbdBody.isKinematic = booKinematic;
        return gob;
    }

    public static GameObject Flier(Vector3 position)
    {
        // Not kinematic, so its contacts with the kinematic hive and fireballs are reported;
        // Program sets its position each frame, and sctFly copies it to svecXYZ.
        GameObject gob = Body(PrimitiveType.Sphere, "Flier", position, false);
        gob.AddComponent(typeof(sctFly));
        gob.AddComponent(typeof(sctVectorRecord));
        return gob;
    }

    public static sctHive Hive()
    {
        new GameObject("Buzzer").AddComponent(typeof(AudioSource));
        GameObject gob = Body(PrimitiveType.Sphere, "Hive", HivePosition, true);
        gob.transform.localScale = new Vector3(4, 4, 4);
        ((AudioSource)gob.AddComponent(typeof(AudioSource))).Play();
        // sctHive wakes before the effect fields below are set; they are in place by its Start,
        // which runs in the first Frame.
        sctHive sctHive = (sctHive)gob.AddComponent(typeof(sctHive));
        sctHive.pgobSmallFlames = SmallFlames;
        sctHive.pgobSmallExplosion = SmallExplosion;
        sctHive.pgobLargeFlames = LargeFlames;
        return sctHive;
    }

    public static GameObject BeePrefab()
    {
        GameObject gob = Host.Prefab("Bee");
        Animation aniBee = (Animation)gob.AddComponent(typeof(Animation));
        aniBee.clip = new AnimationClip { length = 1 };
        aniBee.AddClip(new AnimationClip { length = 0.5f }, "Sting");
        // At scale 1, each bee's collider has a radius of 0.5, and the non-kinematic body lets the
        // physics step move each clone by its velocity.
        gob.AddComponent(typeof(SphereCollider));
        ((Rigidbody)gob.AddComponent(typeof(Rigidbody))).useGravity = false;
        return gob;
    }

    public static sctBee Swarm(int intCount)
    {
        sctBee sctSwarm = (sctBee)new GameObject("Swarm").AddComponent(typeof(sctBee));
        sctSwarm.pgobBee = BeePrefab();
        sctSwarm.pmatLaser = new Material { name = "Laser" };
        sctSwarm.pintCount = intCount;
        return sctSwarm;
    }

    public static GameObject Fireball()
    {
        GameObject gob = Host.Prefab("Fireball");
        gob.AddComponent(typeof(SphereCollider));
        ((Rigidbody)gob.AddComponent(typeof(Rigidbody))).isKinematic = true;
        gob.AddComponent(typeof(sctFireball));
        return gob;
    }

    public static sctSphere Spheres(int intCount)
    {
        sctSphere sctSpawner = (sctSphere)new GameObject("Spheres").AddComponent(typeof(sctSphere));
        sctSpawner.pgobFireball = Fireball();
        sctSpawner.pintSphereCount = intCount;
        sctSpawner.pclpExplode = new AudioClip { name = "Explode" };
        sctSpawner.pgobSmokeTrail = SmokeTrail;
        sctSpawner.pgobSmallFlames = SmallFlames;
        sctSpawner.pgobSmallExplosion = SmallExplosion;
        return sctSpawner;
    }

    public static GameObject Tank()
    {
        GameObject gob = new GameObject("Tank");
        gob.AddComponent(typeof(AudioSource));
        ((sctTankSplash)gob.AddComponent(typeof(sctTankSplash))).pgobSmallExplosion = SmallExplosion;
        return gob;
    }

    public static GameObject Burnable()
    {
        GameObject gob = new GameObject("Barn");
        gob.AddComponent(typeof(AudioSource));
        ((sctBurn)gob.AddComponent(typeof(sctBurn))).pgobFlames = SmallFlames;
        return gob;
    }

    /// <summary>The player's flare: it flies from the craft to the target in a second.</summary>
    public static GameObject Flare(Vector3 vecFrom, Vector3 vecTo)
    {
        GameObject gob = Body(PrimitiveType.Sphere, "Flare", vecFrom, false);
        // With no gravity and no drag, the velocity is the whole offset per second. From (30, 12,
        // 0) to the hive at (0, 20, 0) it is (-30, 8, 0), or (-0.6, 0.16, 0) per 0.02 s frame, so
        // the flare reaches the hive in 50 frames and keeps going.
        gob.rigidbody.velocity = vecTo - vecFrom;
        return gob;
    }

    /// <summary>The whole scene; returns the craft.</summary>
    public static GameObject Build()
    {
        // Objects join the scene in this order, and Host.Frame gives Start in the same order on
        // the first frame; the sun comes first so sctLight has woken before sctGUI starts.
        Sun(LightShadows.Soft);
        new GameObject("GUI").AddComponent(typeof(sctGUI));
        Fog(new Color(0.5f, 0.6f, 0.7f, 1));
        Ground(10);
        GameObject gobFlier = Flier(new Vector3(30, 12, 0));
        Hive();
        Swarm(20);
        Spheres(3);
        Tank();
        Burnable();
        return gobFlier;
    }
}
