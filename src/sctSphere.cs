/*
 * Spawns pintSphereCount spheres high above the origin, each named "Sphere", given one of six
 * textures at random and fitted with a CharacterController, AudioSource, kinematic Rigidbody,
 * SphereCollider and sctSphereInstance where missing. Each sphere's audio is set to the explosion
 * clip, and its sctSphereInstance gets the fireball, smoke and flame prefabs. The count is then
 * added to sctFight.sintEnemyCount and this spawner component removes itself.
 */
using System;
using UnityEngine;

[Serializable]
public class sctSphere : MonoBehaviour
{

    public GameObject pgobFireball;

    public int pintSphereCount;

    public AudioClip pclpExplode;

    public GameObject pgobSmokeTrail;

    public GameObject pgobSmallFlames;

    public GameObject pgobSmallExplosion;

    public sctSphere()
    {
    }
    public virtual void Start()
    {
        int intSphere;
        intSphere = default(int);
        for (intSphere = 0; intSphere < this.pintSphereCount; intSphere++)
        {
            GameObject gobSphere = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            // All start on the vertical line through the origin, between 1000 and 10000 up.
            gobSphere.transform.position = new Vector3(0f, UnityEngine.Random.Range(1000f, 10000f), 0f);
            // Bees match this exact name in SphereNearby and its first four letters in Collided.
            gobSphere.name = "Sphere";
            gobSphere.transform.localScale = new Vector3(2f, 2f, 2f);
            string strTexture = "Texture/tex";
            // Integer Range excludes 6, so 0 to 5 pick each of the six textures with equal chance.
            int intColour = UnityEngine.Random.Range(0, 6);
            switch (intColour)
            {
                case 0:
                    strTexture = strTexture + "B";
                    break;
                case 1:
                    strTexture = strTexture + "C";
                    break;
                case 2:
                    strTexture = strTexture + "G";
                    break;
                case 3:
                    strTexture = strTexture + "GD";
                    break;
                case 4:
                    strTexture = strTexture + "R";
                    break;
                case 5:
                    strTexture = strTexture + "Y";
                    break;
            }
            gobSphere.renderer.material.mainTexture = (Texture)Resources.Load(strTexture);
            if (gobSphere.GetComponent(typeof(CharacterController)) == null)
            {
                gobSphere.AddComponent(typeof(CharacterController));
            }
            if (gobSphere.GetComponent(typeof(AudioSource)) == null)
            {
                gobSphere.AddComponent(typeof(AudioSource));
            }
            if (gobSphere.GetComponent(typeof(Rigidbody)) == null)
            {
                gobSphere.AddComponent(typeof(Rigidbody));
                gobSphere.rigidbody.useGravity = true;
                // Kinematic, so gravity has no effect until isKinematic is cleared.
                gobSphere.rigidbody.isKinematic = true;
            }
            if (gobSphere.GetComponent(typeof(SphereCollider)) == null)
            {
                gobSphere.AddComponent(typeof(SphereCollider));
            }
            if (gobSphere.GetComponent("sctSphereInstance") == null)
            {
                gobSphere.AddComponent("sctSphereInstance");
            }
            AudioSource ausSphere = (AudioSource)gobSphere.GetComponent(typeof(AudioSource));
            ausSphere.rolloffMode = AudioRolloffMode.Linear;
            ausSphere.clip = this.pclpExplode;
            ausSphere.volume = 4f;
            ausSphere.dopplerLevel = 0f;
            sctSphereInstance sctInstance = null;
            sctInstance = (sctSphereInstance)gobSphere.GetComponent("sctSphereInstance");
            sctInstance.pgobFireball = this.pgobFireball;
            sctInstance.pgobSmokeTrail = this.pgobSmokeTrail;
            sctInstance.pgobSmallFlames = this.pgobSmallFlames;
            sctInstance.pgobSmallExplosion = this.pgobSmallExplosion;
        }
        sctFight.sintEnemyCount += this.pintSphereCount;
        // Destroys only this component; the spheres remain.
        UnityEngine.Object.Destroy(this);
    }
}
