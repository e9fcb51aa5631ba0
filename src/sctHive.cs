/*
 * Tracks the hive's damage and its shared position for bees, and runs a timed sequence once it
 * falls. Awake resets the static sintLifetime counter and publishes svecPosition; each Damage
 * call, from a Flared message or a flare collision, adds one, lighting flames at 2, 4 and 6, and
 * at 6 drops the hive and starts a 130-second countdown. Update moves svecPosition in phases as
 * the countdown passes 130, 120, 60, 30 and 0, ending at Vector3.zero, after which sintLifetime
 * becomes 100 plus elapsed seconds, the clock bees in state 20 read. FixedUpdate moves the
 * "Buzzer" object to the bee nearest the flier within 48 units.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class sctHive : MonoBehaviour
{

    /// <summary>
    /// Bees read above 0 as a cue to guard and above 5 to leave for state 4.
    /// </summary>
    [NonSerialized]
    public static int sintLifetime;

    [NonSerialized]
    public static Vector3 svecPosition;

    public GameObject pgobSmallFlames;

    public GameObject pgobSmallExplosion;

    public GameObject pgobLargeFlames;

    private AudioSource pausAudio;

    private GameObject pgobBuzzer;

    private Vector3 pvecFlier;

    private float pfltFlierDistance;

    private GameObject pgobFlare1;

    private GameObject pgobFlare2;

    private GameObject pgobFlare3;

    private float pfltBurnSign;

    private float pfltKillRadius;

    private float pfltDirectTime;

    /// <summary>
    /// Countdown phase, 0 to 5; it advances by at most one per frame.
    /// </summary>
    private int pintDirection;

    private float pfltIndividualTime;

    public sctHive()
    {
        this.pfltBurnSign = 1f;
        this.pfltKillRadius = 32f;
        // -999.9 means no countdown yet: Update stops early and OnCollisionEnter lets every
        // contact through.
        this.pfltDirectTime = -999.9f;
    }
    public virtual void Awake()
    {
        // Statics outlive the scene, so they are reset here.
        sctHive.svecPosition = this.transform.position;
        this.pausAudio = (AudioSource)this.GetComponent(typeof(AudioSource));
        sctHive.sintLifetime = 0;
    }
    public virtual void Start()
    {
        this.pgobBuzzer = GameObject.Find("Buzzer");
        // Needs an object named "Buzzer" in the scene; it starts on the hive.
        this.pgobBuzzer.transform.position = this.transform.position;
    }
    public void Damage()
    {
        float fltFlameSize = 20f;
        sctHive.sintLifetime++;
        switch (sctHive.sintLifetime)
        {
            case 2:
                // Flames are parented to the hive at its centre so they move with it when it
                // falls.
                this.pgobFlare1 = (GameObject)UnityEngine.Object.Instantiate(this.pgobSmallFlames, this.transform.position, this.transform.rotation);
                this.pgobFlare1.transform.parent = this.transform;
                this.pgobFlare1.transform.localPosition = Vector3.zero;
                this.pgobFlare1.particleEmitter.maxSize = fltFlameSize;
                this.pgobFlare1.particleEmitter.emit = true;
                break;
            case 4:
                // The count grows by one per call, so case 2 has already created pgobFlare1 when
                // case 4 stops it.
                this.pgobFlare1.particleEmitter.emit = false;
                this.pgobFlare2 = (GameObject)UnityEngine.Object.Instantiate(this.pgobSmallFlames, this.transform.position, this.transform.rotation);
                this.pgobFlare2.transform.parent = this.transform;
                this.pgobFlare2.transform.localPosition = Vector3.zero;
                this.pgobFlare2.particleEmitter.maxSize = fltFlameSize;
                this.pgobFlare2.particleEmitter.emit = true;
                break;
            case 6:
                this.pgobFlare3 = (GameObject)UnityEngine.Object.Instantiate(this.pgobLargeFlames, this.transform.position, this.transform.rotation);
                this.pgobFlare3.transform.parent = this.transform;
                this.pgobFlare3.transform.localPosition = Vector3.zero;
                this.pgobFlare3.particleEmitter.maxSize = fltFlameSize * 2f;
                this.pgobFlare3.particleEmitter.emit = true;
                this.pausAudio.Stop();
                // The hive becomes a falling body and the countdown starts; counts past 6 change
                // nothing here but still raise sintLifetime.
                this.rigidbody.isKinematic = false;
                this.rigidbody.useGravity = true;
                this.pfltDirectTime = 130f;
                break;
        }
    }
    public void FixedUpdate()
    {
        float fltDistance;
        fltDistance = default(float);
        Collider colBee = null;
        Vector3 vecBee;
        vecBee = default(Vector3);
        Vector3 vecNearest;
        vecNearest = default(Vector3);
        float fltNearest = 999999.9f;
        float fltRadius = 48f;
        // Uses the flier position from the last Update; names starting with "Dead" fail the "Bee"
        // test. OverlapSphere can return colliders whose centres lie past 48, so the final check
        // also requires the nearest centre inside the radius.
        Collider[] colliders = Physics.OverlapSphere(this.pvecFlier, fltRadius);
        for (int i = 0; i < colliders.Length; i++)
        {
            if (colliders[i].gameObject.name.Substring(0, 3) == "Bee")
            {
                colBee = colliders[i];
                vecBee = colBee.gameObject.transform.position;
                fltDistance = Vector3.Distance(this.pvecFlier, vecBee);
                if (!(fltDistance >= fltNearest))
                {
                    fltNearest = fltDistance;
                    vecNearest = vecBee;
                }
            }
        }
        // With no bee found, fltNearest stays 999999.9 and the buzzer stays put.
        if (!(fltNearest >= fltRadius))
        {
            this.pgobBuzzer.transform.position = vecNearest;
        }
    }
    public virtual void Flared()
    {
        this.Damage();
    }
    public virtual void OnCollisionEnter(Collision collision)
    {
        string strName = collision.gameObject.name.Substring(0, 4);
        // While the countdown is above zero, contacts other than the terrain are ignored.
        if (!(this.pfltDirectTime <= 0) && strName != "Terr")
        {
            return;
        }
        // A flare hit damages the hive; terrain contact puts out the large flames from case 6.
        if (strName == "Flar")
        {
            this.Damage();
        }
        else
        {
            if (strName == "Terr")
            {
                this.pgobFlare3.particleEmitter.emit = false;
            }
        }
    }
    public void Update()
    {
        float fltOffset = 256f;
        this.pvecFlier = sctFly.svecXYZ;
        this.pfltFlierDistance = Vector3.Distance(this.transform.position, this.pvecFlier);
        if (this.pfltDirectTime == -999.9f)
        {
            return;
        }
        this.pfltDirectTime -= Time.deltaTime;
        // From 130: the first frame moves to phase 1; at 120 the position jumps to (256, 32, 256);
        // at 60 to (512, 32, 512); at 30 to (3072, 32, 3072) with a far-reaching bee sound; at 0
        // to Vector3.zero.
        if (this.pintDirection == 0 && !(this.pfltDirectTime >= 130f))
        {
            this.pintDirection++;
        }
        else
        {
            if (this.pintDirection == 1 && !(this.pfltDirectTime >= 120f))
            {
                this.pintDirection++;
                sctHive.svecPosition = new Vector3(256f, 32f, 256f);
            }
            else
            {
                if (this.pintDirection == 2 && !(this.pfltDirectTime >= 60f))
                {
                    this.pintDirection++;
                    sctHive.svecPosition.x = sctHive.svecPosition.x + fltOffset;
                    sctHive.svecPosition.z = sctHive.svecPosition.z + fltOffset;
                }
                else
                {
                    if (this.pintDirection == 3 && !(this.pfltDirectTime >= 30f))
                    {
                        this.pintDirection++;
                        sctHive.svecPosition.x = sctHive.svecPosition.x + fltOffset * 10f;
                        sctHive.svecPosition.z = sctHive.svecPosition.z + fltOffset * 10f;
                        this.pausAudio.clip = (AudioClip)Resources.Load("Audio/Bees");
                        this.pausAudio.maxDistance = 16384f;
                        this.pausAudio.pitch = 0.9f;
                        this.pausAudio.Play();
                        this.pausAudio.loop = false;
                    }
                    else
                    {
                        if (this.pintDirection == 4 && !(this.pfltDirectTime >= 0))
                        {
                            this.pintDirection++;
                            sctHive.svecPosition = Vector3.zero;
                            // Start time for phase 5, which rewrites sintLifetime every frame as
                            // 100 plus the elapsed time as an int.
                            this.pfltIndividualTime = Time.time;
                        }
                        else
                        {
                            if (this.pintDirection == 5 && !(this.pfltDirectTime >= 0))
                            {
                                sctHive.sintLifetime = 100 + UnityBuiltins.parseInt(Time.time - this.pfltIndividualTime);
                            }
                        }
                    }
                }
            }
        }
        if (this.pausAudio.isPlaying)
        {
            // Volume falls by 1/60 per second, so a full volume of 1 fades over 60 seconds; near
            // zero it is pinned to exactly 0.
            this.pausAudio.volume = this.pausAudio.volume - Time.deltaTime / 60f;
            if (Mathf.Approximately(this.pausAudio.volume, 0f))
            {
                this.pausAudio.volume = 0f;
            }
        }
    }
}
