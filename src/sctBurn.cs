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
        // Flames and sound happen on the first flare only; later hits do nothing.
        if (!pbooFlared)
        {
            pbooFlared = true;
            UnityEngine.Object.Instantiate((UnityEngine.Object)pgobFlames, ((UnityEngine.Component)this).transform.position, ((UnityEngine.Component)this).transform.rotation);
            ((AudioSource)((UnityEngine.Component)this).GetComponent(typeof(AudioSource))).Play();
        }
    }
}
