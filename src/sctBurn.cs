/*
 * On its first Flared message, spawns the flame prefab at this object's position and rotation and
 * plays its AudioSource; pbooFlared makes later messages do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class sctBurn : MonoBehaviour
{
    public GameObject pgobFlames;

    private bool pbooFlared;

    public sctBurn()
    {
    }
    public virtual void Flared()
    {
        if (!pbooFlared)
        {
            pbooFlared = true;
            UnityEngine.Object.Instantiate(pgobFlames, this.transform.position, this.transform.rotation);
            ((AudioSource)this.GetComponent(typeof(AudioSource))).Play();
        }
    }
}
