/*
 * Drives one bee as a per-frame state machine kept in pintBehavior: 1 wanders, 2 chases the flier,
 * 3 guards the hive, 4 picks between dying and 5 following the hive, 10 and 11 fall dead, 20 and
 * 21 wait for a numbered turn to vanish in a beam, and 30 stays stuck in a sphere. States change
 * with the distance to the flier read each frame from sctFly.svecXYZ, with the hive's shared
 * sctHive.sintLifetime and sctHive.svecPosition, and with collisions, Flared messages and spheres
 * within reach. FlowerFind picks a target for the current state, TurnTowardTarget and
 * MoveByTranslate fly toward it, and FlightHeight samples the ground. Dying through state 10, a
 * sphere sting, a state-20 beam or a failed name parse lowers sctFight.sintNuisanceCount by one,
 * never below zero.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class sctBeeInstance : MonoBehaviour
{
    public Material pmatLaser;

    /// <summary>
    /// Parsed from characters 4 to 6 of the object's name in Start; in state 20 the bee vanishes
    /// when sctHive.sintLifetime minus 100 equals it.
    /// </summary>
    private int pintID;

    private Vector3 pvecFlier;

    private float pfltFlierDistance;

    private bool pbooFollow;

    /// <summary>
    /// Flier distance under which states 1 and 3 start a chase; 48 at first, raised by 16 each time
    /// a chasing wanderer is sent to guard.
    /// </summary>
    private float pfltFindDistance;

    /// <summary>
    /// Flier distance beyond which a chase ends; with the find distance 16 lower, a bee whose flier
    /// is between the two keeps doing whatever it was doing.
    /// </summary>
    private float pfltLoseDistance;

    private int pintBehavior;

    private float pfltSpeed;

    private Vector3 pvecTarget;

    private float pfltRotateSpeed;

    /// <summary>
    /// State to resume when a chase is lost; set only when state 1 or 3 starts a chase.
    /// </summary>
    private int pintBehaviorReturn;

    /// <summary>
    /// Cached copy of sctHive.svecPosition; state 5 compares it with the shared value to notice the
    /// hive moving, and targets in states 5 and 20 are picked around it.
    /// </summary>
    private Vector3 pvecHivePosition;

    /// <summary>
    /// Time the state-20 beam fired; state 21 waits 0.5 s from it.
    /// </summary>
    private float pfltWaitTime;

    /// <summary>
    /// Position at the end of the previous state-1 frame; an exact match means the bee did not
    /// move.
    /// </summary>
    private Vector3 pvecPrevious;

    /// <summary>
    /// Clip Animate last recorded: the first clip unless it is one-shot, then the follow-up clip
    /// after its delay.
    /// </summary>
    private string pstrAnimation;

    private LineRenderer lineRenderer;

    private Color c0;

    private Color c1;

    private Color c2;

    /// <summary>
    /// Vertex count for the state-20 beam: a bottom point and a top point.
    /// </summary>
    private int lengthOfLineRenderer;

    public sctBeeInstance()
    {
        this.pfltFindDistance = 48f;
        this.pfltLoseDistance = 64f;
        this.pintBehavior = 1;
        this.pfltSpeed = 10f;
        this.pfltRotateSpeed = 10f;
        this.c0 = Color.green;
        this.c1 = Color.yellow;
        this.c2 = Color.red;
        this.lengthOfLineRenderer = 2;
    }
    public virtual void Start()
    {
        string strHundreds;
        string strTens;
        string strUnits;
        string strID = string.Empty;
        strHundreds = null;
        strTens = null;
        strUnits = null;
        // A name like "Bee0042" gives "0", "4", "2": hundreds is zero and tens is not, so "42" is
        // parsed to 42; leading zeros are dropped before parseInt.
        try
        {
            strHundreds = this.name.Substring(4, 1);
            strTens = this.name.Substring(5, 1);
            strUnits = this.name.Substring(6, 1);
            if (strHundreds == "0")
            {
                if (strTens == "0")
                {
                    strID = strUnits;
                }
                else
                {
                    strID = strID + strTens + strUnits;
                }
            }
            else
            {
                strID = strHundreds + strTens + strUnits;
            }
            this.pintID = UnityBuiltins.parseInt(strID);
        }
        catch (Exception)
        {
            // If slicing or parsing throws, the bee is removed and its count taken back; Destroy
            // takes effect later in the frame, so the rest of Start still runs.
            if (sctFight.sintNuisanceCount > 0)
            {
                sctFight.sintNuisanceCount--;
            }
            UnityEngine.Object.Destroy(this.gameObject);
        }
        this.pvecHivePosition = sctHive.svecPosition;
        this.FlowerFind();
        // Replaces the constructor's 10 before any Update: TurnTowardTarget then closes about 1.57
        // × deltaTime of the remaining angle per frame, near 2.6% at 60 frames per second.
        this.pfltRotateSpeed = 1.5707964f;
        // Two-point beam in world space; its positions are first set in state 20.
        this.lineRenderer = (LineRenderer)this.gameObject.AddComponent(typeof(LineRenderer));
        this.lineRenderer.material = this.pmatLaser;
        this.lineRenderer.SetWidth(0.25f, 0.25f);
        this.lineRenderer.SetVertexCount(this.lengthOfLineRenderer);
        this.lineRenderer.useWorldSpace = true;
        this.lineRenderer.SetColors(this.c2, this.c2);
    }
    public virtual System.Collections.IEnumerator Animate(string str1, int intWrap, string str2)
    {
        float fltLength;
        fltLength = default(float);
        // One-shot clips (wrap code 1) are not recorded as the current animation.
        if (intWrap != 1)
        {
            this.pstrAnimation = str1;
        }
        this.animation.Play(str1, PlayMode.StopAll);
        // Wrap codes 0 to 4 map to Loop, Once, PingPong, Default and ClampForever; any other code
        // leaves the wrap mode as it was.
        switch (intWrap)
        {
            case 0:
                this.animation.wrapMode = WrapMode.Loop;
                break;
            case 1:
                this.animation.wrapMode = WrapMode.Once;
                break;
            case 2:
                this.animation.wrapMode = WrapMode.PingPong;
                break;
            case 3:
                this.animation.wrapMode = WrapMode.Default;
                break;
            case 4:
                this.animation.wrapMode = WrapMode.ClampForever;
                break;
        }
        // With a follow-up clip, waits the first clip's length, or 2 s if that is over 10 s, then
        // plays the follow-up once, as SphereNearby does with "Sting" then "Die".
        if (str2 != string.Empty)
        {
            fltLength = this.animation.GetClip(str1).length;
            if (fltLength > 10f)
            {
                fltLength = 2f;
            }
            yield return new WaitForSeconds(fltLength);
            this.pstrAnimation = str2;
            this.animation.Play(str2);
            this.animation.wrapMode = WrapMode.Once;
        }
    }
    public virtual void Collided(Collision collision)
    {
        // A dead bee is past harm: a lasting contact would count its death again.
        if (this.name == "Dead bee")
        {
            return;
        }
        // Only the first four letters of the other object's name decide the reaction.
        string strName = collision.gameObject.name.Substring(0, 4);
        if (strName == "Flie")
        {
            // Integer Range excludes 10, so only a roll of 9 passes: a 1 in 10 chance per call,
            // and because OnCollisionStay calls this too, each physics step of lasting contact
            // rolls again.
            if (UnityEngine.Random.Range(0, 10) > 8)
            {
                sctGUI.sstrFlierHurtBy = "Bee stinger";
                sctFly.sbooGotcha = true;
            }
        }
        else if (strName == "Flar")
        {
            this.pintBehavior = 10;
        }
        else if (strName == "Sphe")
        {
            // Acts only if an object named exactly "Sphere" is within 4 units.
            this.SphereNearby();
        }
        else
        {
            // Any other contact, such as terrain, sends the bee toward a fresh target.
            this.FlowerFind();
        }
    }
    public virtual float FlightHeight(Vector3 vecIn)
    {
        // Casts straight down from y 1024 at the given x and z and returns the y of the first
        // surface hit, 1024 minus the ray distance: a hit 1000 below gives 24. With no hit it
        // returns 2. vecIn is a struct copy, so the caller's vector keeps its y.
        float fltHeight = 2f;
        vecIn.y = 1024f;
        RaycastHit hit;
        hit = default(RaycastHit);
        if (Physics.Raycast(vecIn, -Vector3.up, out hit))
        {
            fltHeight = 1024f - hit.distance;
        }
        return fltHeight;
    }
    public virtual void FlowerFind()
    {
        float fltRange = 64f;
        Vector3 vecCentre;
        vecCentre = default(Vector3);
        if (this.pintBehavior == 1)
        {
            // State 1 aims anywhere in the ±255 square, 1 to 32 above the surface found there.
            this.pvecTarget = new Vector3(UnityEngine.Random.Range(-255f, 255f), 0f, UnityEngine.Random.Range(-255f, 255f));
            this.pvecTarget.y = this.FlightHeight(this.pvecTarget) + UnityEngine.Random.Range(1f, 32f);
        }
        else if (this.pintBehavior == 3)
        {
            // State 3 reads the hive's live shared position and picks inside a cube ±64 around it.
            vecCentre = sctHive.svecPosition;
            this.pvecTarget = new Vector3(UnityEngine.Random.Range(vecCentre.x - fltRange, vecCentre.x + fltRange), UnityEngine.Random.Range(vecCentre.y - fltRange, vecCentre.y + fltRange), UnityEngine.Random.Range(vecCentre.z - fltRange, vecCentre.z + fltRange));
        }
        else if (this.pintBehavior == 5)
        {
            // States 5 and 20 use half the range, ±32, around the cached hive position; state 20
            // is only entered once that cache is Vector3.zero, so its targets cluster around the
            // origin. Other states keep the current target.
            fltRange /= 2f;
            vecCentre = this.pvecHivePosition;
            this.pvecTarget = new Vector3(UnityEngine.Random.Range(vecCentre.x - fltRange, vecCentre.x + fltRange), UnityEngine.Random.Range(vecCentre.y - fltRange, vecCentre.y + fltRange), UnityEngine.Random.Range(vecCentre.z - fltRange, vecCentre.z + fltRange));
        }
        else if (this.pintBehavior == 20)
        {
            fltRange /= 2f;
            vecCentre = this.pvecHivePosition;
            this.pvecTarget = new Vector3(UnityEngine.Random.Range(vecCentre.x - fltRange, vecCentre.x + fltRange), UnityEngine.Random.Range(vecCentre.y - fltRange, vecCentre.y + fltRange), UnityEngine.Random.Range(vecCentre.z - fltRange, vecCentre.z + fltRange));
        }
    }
    public virtual void MoveByTranslate(Vector3 vecMove)
    {
        // Translate works in the bee's local space, so forward × speed moves it along its facing
        // at speed units per second.
        this.transform.Translate(vecMove * Time.deltaTime);
    }
    public virtual void OnCollisionEnter(Collision collision)
    {
        this.Collided(collision);
    }
    public virtual void OnCollisionStay(Collision collision)
    {
        this.Collided(collision);
    }
    public virtual void Flared()
    {
        // As in Collided, a dead bee is past harm.
        if (this.name != "Dead bee")
        {
            this.pintBehavior = 10;
        }
    }
    public virtual void SphereNearby()
    {
        Collider colSphere = null;
        // Looks within 4 units for a collider whose object is named exactly "Sphere" and acts on
        // the first one only.
        Collider[] colliders = Physics.OverlapSphere(this.transform.position, 4f);
        for (int i = 0; i < colliders.Length; i++)
        {
            if (colliders[i].gameObject.name == "Sphere")
            {
                colSphere = colliders[i];
                this.transform.LookAt(colSphere.transform.position);
                // Parents the bee to the sphere at its centre so it rides along; state 30
                // re-zeroes the local position each frame.
                this.transform.parent = colSphere.transform;
                this.transform.localPosition = Vector3.zero;
                // Adds 90 degrees of pitch after facing the sphere.
                float fltPitch = this.transform.eulerAngles.x + 90f;
                Vector3 vecAngles = this.transform.eulerAngles;
                vecAngles.x = fltPitch;
                this.transform.eulerAngles = vecAngles;
                this.StartCoroutine_Auto(this.Animate("Sting", 1, "Die"));
                // Renaming stops Collided and Flared from acting again, and the hive's nearest-bee
                // search only matches names starting with "Bee".
                this.name = "Dead bee";
                if (sctFight.sintNuisanceCount > 0)
                {
                    sctFight.sintNuisanceCount--;
                }
                // Tells the sphere it was stung; no error is raised if it has no DeadSuddenly
                // handler.
                colSphere.SendMessage("DeadSuddenly", 0, SendMessageOptions.DontRequireReceiver);
                this.pintBehavior = 30;
                break;
            }
        }
    }
    public virtual void TurnTowardTarget(Vector3 vecTarget)
    {
        Quaternion quaTarget = Quaternion.LookRotation(vecTarget - this.transform.position);
        // Slerp by deltaTime × pfltRotateSpeed turns a fraction of the remaining angle each frame,
        // so the turn eases off as the bee lines up.
        this.transform.rotation = Quaternion.Slerp(this.transform.rotation, quaTarget, Time.deltaTime * this.pfltRotateSpeed);
    }
    public virtual void Update()
    {
        float fltHeight;
        fltHeight = default(float);
        // Built from the speed before this frame's state sets it, so a speed change shows in
        // movement from the next frame.
        Vector3 vecForward = Vector3.forward * this.pfltSpeed;
        this.pvecFlier = sctFly.svecXYZ;
        this.pfltFlierDistance = Vector3.Distance(this.transform.position, this.pvecFlier);
        if (this.pintBehavior == 1)
        {
            if (this.pfltSpeed != 10f)
            {
                this.pfltSpeed = 10f;
            }
            // A flier within the find distance starts a chase; the rest of this branch still flies
            // toward the old target this frame.
            if (!(this.pfltFlierDistance >= this.pfltFindDistance))
            {
                this.pintBehaviorReturn = this.pintBehavior;
                this.pintBehavior = 2;
            }
            this.TurnTowardTarget(this.pvecTarget);
            this.MoveByTranslate(vecForward);
            fltHeight = this.FlightHeight(this.transform.position);
            // When FlightHeight at the bee's spot returns under 2, the bee is also lifted by speed
            // × deltaTime.
            if (!(fltHeight >= 2f))
            {
                Vector3 vecPosition = this.transform.position;
                vecPosition.y = vecPosition.y + this.pfltSpeed * Time.deltaTime;
                this.transform.position = vecPosition;
            }
            // Within 4 units of the target it picks a new one.
            if (!(Vector3.Distance(this.transform.position, this.pvecTarget) >= 4f))
            {
                this.FlowerFind();
            }
            // A position unchanged since last frame also gets a new target.
            if (this.transform.position == this.pvecPrevious)
            {
                this.FlowerFind();
            }
            this.pvecPrevious = this.transform.position;
            this.SphereNearby();
            // Any hive damage moves a wandering bee to guard.
            if (sctHive.sintLifetime > 0)
            {
                this.pintBehavior = 3;
            }
        }
        else
        {
            if (this.pintBehavior == 2)
            {
                if (this.pfltSpeed != 15f)
                {
                    this.pfltSpeed = 15f;
                }
                // Past the lose distance the chase ends, going back to the stored state with a
                // target picked for it; the hive checks below may still override that state this
                // frame.
                if (!(this.pfltFlierDistance <= this.pfltLoseDistance))
                {
                    this.pintBehavior = this.pintBehaviorReturn;
                    this.FlowerFind();
                }
                this.TurnTowardTarget(this.pvecFlier);
                this.MoveByTranslate(vecForward);
                fltHeight = this.FlightHeight(this.transform.position);
                if (!(fltHeight >= 2f))
                {
                    Vector3 vecPosition = this.transform.position;
                    vecPosition.y = vecPosition.y + this.pfltSpeed * Time.deltaTime;
                    this.transform.position = vecPosition;
                }
                // Heavy hive damage ends the chase; light damage sends a bee that was wandering to
                // guard and widens its find and lose ranges by 16, while a guard keeps chasing.
                if (sctHive.sintLifetime > 5)
                {
                    this.pintBehavior = 4;
                }
                else if (sctHive.sintLifetime > 0 && this.pintBehaviorReturn != 3)
                {
                    this.pintBehavior = 3;
                    this.pfltFindDistance += 16f;
                    this.pfltLoseDistance += 16f;
                }
            }
            else
            {
                if (this.pintBehavior == 3)
                {
                    // Guarding repeats the wander steps around the hive, without the no-movement
                    // check, and leaves for state 4 only once hive damage passes 5.
                    if (this.pfltSpeed != 15f)
                    {
                        this.pfltSpeed = 15f;
                    }
                    if (!(this.pfltFlierDistance >= this.pfltFindDistance))
                    {
                        this.pintBehaviorReturn = this.pintBehavior;
                        this.pintBehavior = 2;
                    }
                    this.TurnTowardTarget(this.pvecTarget);
                    this.MoveByTranslate(vecForward);
                    fltHeight = this.FlightHeight(this.transform.position);
                    if (!(fltHeight >= 2f))
                    {
                        Vector3 vecPosition = this.transform.position;
                        vecPosition.y = vecPosition.y + this.pfltSpeed * Time.deltaTime;
                        this.transform.position = vecPosition;
                    }
                    if (!(Vector3.Distance(this.transform.position, this.pvecTarget) >= 4f))
                    {
                        this.FlowerFind();
                    }
                    this.SphereNearby();
                    if (sctHive.sintLifetime > 5)
                    {
                        this.pintBehavior = 4;
                    }
                }
                else
                {
                    if (this.pintBehavior == 4)
                    {
                        // State 4 lasts one frame: a bee within 96 of the hive dies with it, one
                        // further off moves to 5.
                        if (!(Vector3.Distance(sctHive.svecPosition, this.transform.position) >= 96f))
                        {
                            this.pintBehavior = 10;
                        }
                        else
                        {
                            this.pintBehavior++;
                        }
                    }
                    else
                    {
                        if (this.pintBehavior == 5)
                        {
                            if (this.pfltSpeed != 15f)
                            {
                                this.pfltSpeed = 15f;
                            }
                            // When the hive's shared position moves the cache follows; a move to
                            // Vector3.zero, set by sctHive when its countdown ends, switches the
                            // bee to 20.
                            if (this.pvecHivePosition != sctHive.svecPosition)
                            {
                                this.pvecHivePosition = sctHive.svecPosition;
                                if (this.pvecHivePosition == Vector3.zero)
                                {
                                    this.pintBehavior = 20;
                                }
                                else
                                {
                                    this.FlowerFind();
                                }
                            }
                            this.TurnTowardTarget(this.pvecTarget);
                            this.MoveByTranslate(vecForward);
                            if (!(Vector3.Distance(this.transform.position, this.pvecTarget) >= 4f))
                            {
                                this.FlowerFind();
                            }
                        }
                        else
                        {
                            if (this.pintBehavior == 10)
                            {
                                // Renaming keeps Collided and Flared from restarting this; the
                                // count drops once, since the state then moves to 11.
                                this.name = "Dead bee";
                                if (sctFight.sintNuisanceCount > 0)
                                {
                                    sctFight.sintNuisanceCount--;
                                }
                                this.rigidbody.useGravity = true;
                                // Velocity is along world forward, not the bee's facing, at its
                                // current speed; gravity then pulls it down.
                                this.rigidbody.velocity = Vector3.forward * this.pfltSpeed;
                                this.rigidbody.drag = 0.5f;
                                this.rigidbody.angularDrag = 0.25f;
                                this.StartCoroutine_Auto(this.Animate("Die", 1, string.Empty));
                                this.pintBehavior++;
                            }
                            else
                            {
                                if (this.pintBehavior == 11)
                                {
                                    // A fallen bee is removed only once it is below y 0 and the
                                    // flier is more than 512 away.
                                    if (!(this.transform.position.y >= 0) && !(this.pfltFlierDistance <= 512f))
                                    {
                                        UnityEngine.Object.Destroy(this.gameObject);
                                    }
                                }
                                else
                                {
                                    if (this.pintBehavior == 20)
                                    {
                                        // sctHive sets sintLifetime to 100 plus the elapsed
                                        // seconds as an int, so bee 7 fires when it reads 107, and
                                        // bees go one per second in ID order.
                                        if (sctHive.sintLifetime - 100 == this.pintID)
                                        {
                                            // Beam runs from y -1000 to 1000 through the bee; as
                                            // its points are in world space it stays where the bee
                                            // was after the bee is moved 2000 down.
                                            Vector3 vecTop = this.transform.position;
                                            vecTop.y = 1000f;
                                            Vector3 vecBottom = vecTop;
                                            vecBottom.y = -1000f;
                                            this.lineRenderer.SetPosition(1, vecTop);
                                            this.lineRenderer.SetPosition(0, vecBottom);
                                            if (sctFight.sintNuisanceCount > 0)
                                            {
                                                sctFight.sintNuisanceCount--;
                                            }
                                            Vector3 vecPosition = this.transform.position;
                                            vecPosition.y = vecPosition.y - 2000f;
                                            this.transform.position = vecPosition;
                                            this.pfltWaitTime = Time.time;
                                            this.pintBehavior++;
                                        }
                                        this.TurnTowardTarget(this.pvecTarget);
                                        this.MoveByTranslate(vecForward);
                                        if (!(Vector3.Distance(this.transform.position, this.pvecTarget) >= 4f))
                                        {
                                            this.FlowerFind();
                                        }
                                    }
                                    else
                                    {
                                        if (this.pintBehavior == 21)
                                        {
                                            // After 0.5 s the beam collapses to a point and the
                                            // bee is removed.
                                            if (!(Time.time - this.pfltWaitTime <= 0.5f))
                                            {
                                                this.lineRenderer.SetPosition(1, this.transform.position);
                                                this.lineRenderer.SetPosition(0, this.transform.position);
                                                UnityEngine.Object.Destroy(this.gameObject);
                                            }
                                        }
                                        else
                                        {
                                            if (this.pintBehavior == 30)
                                            {
                                                // Holds the stung bee at its sphere's centre; once
                                                // the sphere carries it below y -1000 it is removed.
                                                this.transform.localPosition = Vector3.zero;
                                                if (!(this.transform.position.y >= -1000f))
                                                {
                                                    UnityEngine.Object.Destroy(this.gameObject);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
