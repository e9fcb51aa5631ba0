/*
 * Copies the inspector's fog colour and on/off flag into the global render settings at wake-up,
 * then removes itself.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class sctFog : MonoBehaviour
{
	public Color pclrFogColor;
	public bool pbooFog;
	
	public sctFog()
	{
		pclrFogColor = Color.black;
	}
	
	public virtual void Awake()
	{
		RenderSettings.fogColor = pclrFogColor;
		RenderSettings.fog = pbooFog;
		
		// This game content script destructs itself.
		Destroy( this );
	}
}
