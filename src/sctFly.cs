using System;
using UnityEngine;

[Serializable]
public class sctFly : MonoBehaviour
{
    /// <summary>
    /// The craft's position, read each frame by the bees, the hive and the fireballs.
    /// </summary>
    [NonSerialized]
    public static Vector3 svecXYZ;

    /// <summary>
    /// Set when a bee stings the craft.
    /// </summary>
    [NonSerialized]
    public static bool sbooGotcha;

    public sctFly()
    {
    }
    public virtual void Update()
    {
        sctFly.svecXYZ = this.transform.position;
    }
}
