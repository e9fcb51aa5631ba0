/*
 * A sphere enemy chases the craft's position in sctFly.svecXYZ at 50 units a second through its
 * CharacterController. Whenever its countdown has run out and the craft is within 64, it launches
 * a clone of its fireball prefab. A bee's DeadSuddenly message ends the chase: the sphere plays
 * its sound, leaves an explosion, takes flames and smoke as children and turns its rigidbody
 * non-kinematic, after which Update does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class sctSphereInstance : MonoBehaviour
{
    public GameObject pgobFireball;

    public GameObject pgobSmokeTrail;

    public GameObject pgobSmallFlames;

    public GameObject pgobSmallExplosion;

    private float pfltSpeed;

    private float pfltFireRange;

    private float pfltFireInterval;

    /// <summary>
    /// Starts at 0, so the first fireball comes on the first frame in range; after that, every 3
    /// seconds.
    /// </summary>
    private float pfltFireTime;

    private bool pbooDead;

    public sctSphereInstance()
    {
        this.pfltSpeed = 50f;
        this.pfltFireRange = 64f;
        this.pfltFireInterval = 3f;
    }
    /// <summary>
    /// Comes toward the craft and, once within range, launches a fireball every few seconds.
    /// </summary>
    public virtual void Update()
    {
        if (this.pbooDead)
        {
            return;
        }
        Vector3 vecFlier = sctFly.svecXYZ;
        Vector3 vecPosition = this.transform.position;
        ((CharacterController)this.GetComponent(typeof(CharacterController))).Move(Vector3.MoveTowards(vecPosition, vecFlier, this.pfltSpeed * Time.deltaTime) - vecPosition);
        this.pfltFireTime -= Time.deltaTime;
        if (this.pfltFireTime <= 0 && Vector3.Distance(this.transform.position, vecFlier) <= this.pfltFireRange)
        {
            this.pfltFireTime = this.pfltFireInterval;
            UnityEngine.Object.Instantiate(this.pgobFireball, this.transform.position, this.transform.rotation);
        }
    }
    /// <summary>
    /// Sent by a stinging bee; only the first one counts. The sphere bursts into flames and falls
    /// with the bee stuck to it.
    /// </summary>
    public virtual void DeadSuddenly()
    {
        if (this.pbooDead)
        {
            return;
        }
        this.pbooDead = true;
        ((AudioSource)this.GetComponent(typeof(AudioSource))).Play();
        UnityEngine.Object.Instantiate(this.pgobSmallExplosion, this.transform.position, this.transform.rotation);
        this.Attach(this.pgobSmallFlames);
        this.Attach(this.pgobSmokeTrail);
        this.rigidbody.isKinematic = false;
        if (sctFight.sintEnemyCount > 0)
        {
            sctFight.sintEnemyCount--;
        }
    }
    private void Attach(GameObject gobEffect)
    {
        GameObject gobChild = (GameObject)UnityEngine.Object.Instantiate(gobEffect, this.transform.position, this.transform.rotation);
        // Setting parent keeps the world pose, and the zero local position then centres the effect
        // on the sphere so it follows it down.
        gobChild.transform.parent = this.transform;
        gobChild.transform.localPosition = Vector3.zero;
        gobChild.particleEmitter.emit = true;
    }
}
