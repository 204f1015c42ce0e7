using UnityEngine;

public class testscript : MonoBehaviour {

	Transform mytransform;
	int counter;
	Vector3 xposition;
	
	// Use this for initialization
	void Start () {
		xposition = new Vector3(0f,4.1f,-3.5f);
		mytransform = transform;
		// Picks a new random x in the range -5 to 5, at a fixed y of 4.1 and z of -3.5.
		xposition.x = Random.Range(-5f,5f);
		
		mytransform.position = xposition;
		// The counter runs down once per frame, so the object jumps about every 61 frames, the
		// time depending on the frame rate.
		counter = 60;
	}
	
	// Update is called once per frame
	void Update () {
		if(counter > 0) {
			counter -= 1;
		} else {
			xposition.x = Random.Range(-5f,5f);
			
			mytransform.position = xposition;
			
			counter = 60;
		}
	}
}
