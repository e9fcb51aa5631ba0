using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class sctTerrain : MonoBehaviour
{
	Terrain pTerrain;

	public sctTerrain()
	{
	}

	/// <summary>
	/// Terrains with Y scale 2 or 3 get no base; all others get one, and the script always removes
	/// itself.
	/// </summary>
	public virtual void Awake()
	{
		// Allow specified exceptions to this rule.
		if ( transform.localScale.y == 2.0f || transform.localScale.y == 3.0f )
			Destroy( this );
		else {
			// Now place the base for the landscape.
			GameObject gobCube = GameObject.CreatePrimitive( PrimitiveType.Cube );
			gobCube.name = "Base";
			gobCube.transform.localScale = new Vector3(512,2,512);
			gobCube.transform.position = new Vector3(0,-1.25f,0);
			// Layer 2 is Unity's built-in Ignore Raycast layer, so the base never blocks raycasts.
			gobCube.layer = 2;
		}

		Destroy( this );
	}
}
