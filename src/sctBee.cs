/*
 * Spawns pintCount bees from the pgobBee prefab at random points with x and z in -256 to 256 and y
 * in 2 to 320. Each bee gets a numbered name, a sctBeeInstance if it lacks one, and this spawner's
 * laser material. The count is then added to sctFight.sintNuisanceCount, and this component
 * removes itself so the spawning happens once.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class sctBee : MonoBehaviour
{
    public GameObject pgobBee;

    public Material pmatLaser;

    public int pintCount;

    private GameObject pgobObject;

    public sctBee()
    {
    }
    public virtual void Start()
    {
        int intBee;
        string strNumber;
        intBee = default(int);
        strNumber = null;
        for (intBee = 0; intBee < pintCount; intBee++)
        {
            GameObject gobBee = (GameObject)UnityEngine.Object.Instantiate(pgobBee, new Vector3(UnityEngine.Random.Range(-256f, 256f), UnityEngine.Random.Range(2f, 320f), UnityEngine.Random.Range(-256f, 256f)), Quaternion.identity);

            // For index 7 strNumber is "007" and the name "Bee0007"; for 123 it is "00123", cut to
            // "123", giving "Bee0123". sctBeeInstance reads characters 4 to 6 as the bee's ID.
            strNumber = "00" + intBee;
            gobBee.name = "Bee0" + strNumber.Substring(strNumber.Length - 3);
            if (gobBee.GetComponent(typeof(sctBeeInstance)) == null)
            {
                gobBee.AddComponent("sctBeeInstance");
            }
            sctBeeInstance sctInstance = null;
            sctInstance = (sctBeeInstance)gobBee.GetComponent("sctBeeInstance");
            sctInstance.pmatLaser = this.pmatLaser;
        }
        sctFight.sintNuisanceCount += this.pintCount;
        UnityEngine.Object.Destroy(this);
    }
}
