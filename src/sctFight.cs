using System;
using UnityEngine;

[Serializable]
public class sctFight : MonoBehaviour
{
    /// <summary>
    /// Bees alive: sctBee adds its swarm, and each bee takes itself off as it dies or is recalled.
    /// </summary>
    [NonSerialized]
    public static int sintNuisanceCount;

    /// <summary>
    /// Spheres alive: sctSphere adds them, and each takes itself off when it is stung.
    /// </summary>
    [NonSerialized]
    public static int sintEnemyCount;

    public sctFight()
    {
    }
}
