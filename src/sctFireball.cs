/*
 * Homing projectile: for its first 10 seconds it faces the flier's shared position and moves
 * straight at it, its base speed starting at 6.6 and growing by 1 per second, plus
 * pfltFireballSpeedAdd. Then its Rigidbody turns non-kinematic and is launched along its facing at
 * the current speed. It is destroyed 5 seconds after that or on any collision.
 */
using System;
using UnityEngine;

[Serializable]
public class sctFireball : MonoBehaviour
{

    public float pfltFireballSpeedAdd;

    private float pfltFireballSpeed;

    private float pfltRotateSpeed;

    private float pfltFlightTime;

    public sctFireball()
    {
        this.pfltFireballSpeed = 6.6f;
        this.pfltRotateSpeed = 20f;
        this.pfltFlightTime = 10f;
    }
    public virtual void OnCollisionEnter()
    {
        UnityEngine.Object.Destroy(this.gameObject);
    }
    public void Update()
    {
        Vector3 vecFlier = sctFly.svecXYZ;
        this.pfltFlightTime -= Time.deltaTime;
        if (!(this.pfltFlightTime >= 0))
        {
            // The kinematic check makes the launch happen once, on the first frame past zero;
            // physics moves it from then on.
            if (this.rigidbody.isKinematic)
            {
                this.rigidbody.isKinematic = false;
                this.rigidbody.velocity = this.transform.forward * (this.pfltFireballSpeed + this.pfltFireballSpeedAdd);
            }
            if (!(this.pfltFlightTime >= -5f))
            {
                UnityEngine.Object.Destroy(this.gameObject);
            }
        }
        else
        {
            this.pfltFireballSpeed += Time.deltaTime;
            this.transform.LookAt(vecFlier);
            this.transform.position = Vector3.MoveTowards(this.transform.position, vecFlier, (this.pfltFireballSpeed + this.pfltFireballSpeedAdd) * Time.deltaTime);
        }
    }
}
