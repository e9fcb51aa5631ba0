using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class sctLight : MonoBehaviour
{
	// Original intensity.
	[System.NonSerialized]
	public static float sfltLightIntensityDefault;

	// Lighting settings.
	LightShadows pllsLightShadows;
	LightShadows pllsLightShadowsDefault;
	bool pbooNoShadow;
	int pintShadowQualify;

	// Light settings.
	int pintVisionSetting;
	float pfltIntensitySetting;
	bool pbooWasPerformanceHit;

	// Sky sounds.
	AudioSource pausAudio;

	public sctLight()
	{
	}

	/// <summary>
	/// Captured in Awake, before Start or FixedUpdate can overwrite intensity from the GUI setting.
	/// </summary>
	public virtual void Awake()
	{
		// Must record this value preemptively.
		sfltLightIntensityDefault = light.intensity;
	}

	public virtual void Start()
	{
		// Deactivate the shadows if the user doesn't want them.
		if ( light.shadows == LightShadows.None )
			pbooNoShadow = true;
		else {
			// We'll see if the shadows can be applied later.
			pllsLightShadowsDefault = light.shadows;
			light.shadows = LightShadows.None;
			// 2 means full shadow quality still allowed; frame-rate checks only ever lower it to 1
			// or 0.
			pintShadowQualify = 2;
		}

		// Recognize the setting.
		pintVisionSetting = sctGUI.sintVisionSetting;
	}

	public virtual void FixedUpdate()
	{
		bool booTrue = true;

		// Check to see if the lighting should change.
		if ( pintVisionSetting != sctGUI.sintVisionSetting ) {

			pintVisionSetting = sctGUI.sintVisionSetting;

			// This loop runs exactly once; the unconditional break below leaves after the switch.
			for ( int intCounter = pintVisionSetting;
				intCounter <= intCounter; intCounter += 0 )
			{
				// Setting 0 enables the light, 1 and 2 disable it; other values leave it
				// unchanged.
				switch ( intCounter ) {
				case 0:
					// Activate it.
					if ( ! light.enabled )
						light.enabled = true;
					break;
				case 1:
					// Deactivate it.
					if ( light.enabled == booTrue )
						light.enabled = false;
					break;
				case 2:
					// Deactivate it.
					if ( light.enabled == booTrue )
						light.enabled = false;
					break;
				}

				// Break;
				break;
			} // For.
		} // If.

		// Change the light's intensity.
		if ( pfltIntensitySetting != sctGUI.sfltLightIntensity ) {

			// Match it.
			pfltIntensitySetting = sctGUI.sfltLightIntensity;
			light.intensity = pfltIntensitySetting;
		}

		// Don't worry about this request if shadows are turned off.
		if ( ! ( pbooNoShadow ) ) {

			// The user wants performance over graphics.
			if ( sctGUI.sbooPerformanceHit == booTrue ) {
				// Shadows are saved only on the first frame of performance mode so the restore
				// below gets the pre-hit value.
				if ( ! pbooWasPerformanceHit ) {
					// State the performance was sacrificed in the past.
					pbooWasPerformanceHit = true;

					// Remove the shadows.
					pllsLightShadows = light.shadows;
					light.shadows = LightShadows.None;
				}
			}
			else {
				if ( pbooWasPerformanceHit == booTrue ) {
					pbooWasPerformanceHit = false;
					light.shadows = pllsLightShadows;
				}
				
				// Turn the shadows off if the frame rate is too low.
				if (sctGUI.sfltFrameRate < 30) {
					// Below 30 fps shadows are dropped permanently: pbooNoShadow skips this whole
					// block on later frames.
					if (pintShadowQualify > 0) {
						// Quality is too low.
						// All shadows are turned off to work on performance.
						pintShadowQualify = 0;//-Tells the system the user should not see shadows later on.-
						light.shadows = LightShadows.None;
						pbooNoShadow = true;
					}
				}
				// Let the user know they can have hard shadows.
				else if (sctGUI.sfltFrameRate < 60) {
					// Between 30 and 60 fps shadows step down once to Hard; the >1 check stops
					// repeating it every frame.
					if (pintShadowQualify > 1) {
						// Quality is almost what's necessary.
						// Regular shadows are turned off.
						pintShadowQualify = 1;//-Without this, the hard shadows would be active.-
						light.shadows = LightShadows.Hard;
					}
				}
				// At 60 fps or more the shadows set at the start stay, unless a lower rate stepped them down.
				else if (pintShadowQualify > 1)
					light.shadows = pllsLightShadowsDefault;
			}
		}
	}
}
