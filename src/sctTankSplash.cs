using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class sctTankSplash : MonoBehaviour
{
	// reference to a particle system for smoke
	public GameObject pgobSmallExplosion;
	private AudioSource pausAudio;
	
	// a vector that will set the direction of the tank
	private Vector3 pvecTarget; 
	
	public virtual void Start()
	{
		// starting position and rotation of the tank
		transform.position = new Vector3( 2 , -1.9f , 25 );
		// Facing 180 degrees about Y points transform.forward down world -Z, so the target
		// computed next lies far along -Z.
		transform.eulerAngles = new Vector3(0,180,0);
		
		//find target for the tank to drive towards
		pvecTarget = new Vector3( ( transform.forward * 10000.0f ).x , 
			( transform.forward * 10000.0f ).y + 4 , 
			( transform.forward * 10000.0f ).z );
		
		// attaches the smoke effect to the tank
		GameObject newExplosion = (GameObject)(Instantiate( pgobSmallExplosion ,
			transform.position , transform.rotation ));
		
		// Parenting keeps the smoke following the tank; zeroing localPosition then pins it to the
		// tank's origin.
		newExplosion.transform.parent = transform;
		
		newExplosion.transform.localPosition = Vector3.zero;
		newExplosion.particleEmitter.emit = true;
		
		// Assumes an AudioSource on this object and a clip at Resources/Audio/TankHum; otherwise
		// these lines fail.
		pausAudio = (AudioSource)(GetComponent( typeof(AudioSource) ));
		pausAudio.clip = (AudioClip)(Resources.Load( "Audio/TankHum" ));
		pausAudio.Play();
	}
	
	public virtual void Update()
	{
		// tells the tank where to go by facing its target and driving
		// towards it
		transform.LookAt( pvecTarget );
		// LookAt first, so Translate moves along the new facing at 5 units per second independent
		// of frame rate.
		transform.Translate( Vector3.forward * 5 * Time.deltaTime );
	}
}
