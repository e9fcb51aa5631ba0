using System;
using UnityEngine;

[Serializable]
public class sctGUI : MonoBehaviour
{
    /// <summary>
    /// 0 lights the scene; 1 and 2 turn the light off.
    /// </summary>
    [NonSerialized]
    public static int sintVisionSetting;

    [NonSerialized]
    public static float sfltLightIntensity;

    /// <summary>
    /// The player prefers speed to shadows.
    /// </summary>
    [NonSerialized]
    public static bool sbooPerformanceHit;

    /// <summary>
    /// What last hurt the craft.
    /// </summary>
    [NonSerialized]
    public static string sstrFlierHurtBy = string.Empty;

    /// <summary>
    /// Frames per second, which sctLight reads to step the shadows down.
    /// </summary>
    [NonSerialized]
    public static float sfltFrameRate;

    public sctGUI()
    {
    }
    public virtual void Start()
    {
        // sctLight.Awake has recorded the scene's own intensity by now.
        sctGUI.sfltLightIntensity = sctLight.sfltLightIntensityDefault;
        // Measured here too, so the light's first FixedUpdate doesn't read 0.
        this.Update();
    }
    public virtual void Update()
    {
        sctGUI.sfltFrameRate = 1f / Time.deltaTime;
    }
}
