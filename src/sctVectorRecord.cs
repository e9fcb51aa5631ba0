/*
 * Records a ground path as the object moves. Comma starts recording, and then every
 * pfltTimeBetweenReads seconds a downward raycast drops the object's position onto the surface
 * below it and pushes that point into an array. Period stops recording, and FileSave joins the
 * points with commas and writes them to a text file, which defaults to PathData.txt.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class sctVectorRecord : MonoBehaviour
{
	// This is a recording system.-
	
	public float pfltTimeBetweenReads;
	UnityScript.Lang.Array paryOut;
	bool pbooRecord;
	
	string pstrFilename;
	float pfltDwellTime;
	
	public sctVectorRecord()
	{
		pfltTimeBetweenReads = 1;
		paryOut = new UnityScript.Lang.Array();
		// A large negative start makes the first recording take a sample on its first step, after
		// which the timer resets to the interval.
		pfltDwellTime = -999.9f;
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void FileSave()
	{
		string strOut = string.Empty;
		
		if ( pstrFilename == null || pstrFilename == string.Empty )
			pstrFilename = "PathData.txt";

		System.IO.StreamWriter ioWriter = null;
		
		if ( paryOut.length > 0 ) {
			strOut = paryOut.Join( "," );
			
			// Open it.
			try {
				ioWriter = new System.IO.StreamWriter( pstrFilename );
			}
			catch ( System.Exception e ) {
				print( "We tried to create the " + pstrFilename 
			              + " file but failed to communicate with your computer." );
			}
			
			try {
				ioWriter.Write( strOut );
				// Array clears only once written, so a failed save keeps the points for the next one.
				paryOut = new UnityScript.Lang.Array();
			} catch ( System.Exception e ) {
				print( "We tried to write a file to the default folder as " + pstrFilename 
			              + " but failed." );
			}
			
			// Close it.
			if ( ioWriter != null )
				ioWriter.Close();
			ioWriter = null;
		}
		else
			print( "Array is empty." );
	}
	
	public virtual void FixedUpdate()
	{
		if ( pbooRecord == true ) {
			if ( Input.GetKey(KeyCode.Period) ) {
				Input.ResetInputAxes();
				pbooRecord = false;
				
				// Write to file.
				FileSave();
			} else {
				pfltDwellTime -= Time.deltaTime;
				if ( pfltDwellTime <= 0 ) {
					RaycastHit rchHitInfo = new RaycastHit();
					if ( Physics.Raycast(transform.position, -Vector3.up, out rchHitInfo) ) {
						Vector3 vecInsert = transform.position;
						// Subtracting the hit distance lowers the point onto the surface, so at
						// height 5 with a hit 3 units below, y becomes 2.
						vecInsert.y -= rchHitInfo.distance;
						paryOut.Push( vecInsert );
					}
					else
						print( "Nothing was hit at " + Time.deltaTime );
					
					// Reset the timer.
					pfltDwellTime = pfltTimeBetweenReads;
				}
			}
		}
		else if ( Input.GetKey(KeyCode.Comma) ) {
			Input.ResetInputAxes();
			pbooRecord = true;
		}
	}
}
