/*
 * Grows the object's x and y scale from 0.1 by 1.5 per second until it reaches 2.2, which takes
 * about 1.4 seconds, then destroys the object four seconds later.
 */
using UnityEngine;
using System.Collections;

public class achievementunlocked : MonoBehaviour {
	private bool fadeout;
	private int killit=0;
	private float target = 2.2f;
	// Use this for initialization
	void Start () {
		
		this.transform.localScale= new Vector3(0.1f,0.1f, 0f);
		fadeout =false;
	}
	
	private IEnumerator killme(){
		yield return new WaitForSeconds(4f);
		Destroy(gameObject);
	}
	
	private void kill(){
		StartCoroutine(killme());
	}
	// Update is called once per frame
	void Update () {
		Vector3 scale;
		scale = transform.localScale;
		if ((scale.x < target)&&(fadeout==false)){
			scale.x=scale.x+1.5f*Time.deltaTime;
			scale.y=scale.y+1.5f*Time.deltaTime;
			transform.localScale=scale;
			
		}else if(fadeout==false){fadeout=true;}
			
		if ((fadeout==true)&&(scale.x>0f)){
			// killit makes sure the destroy coroutine starts only once, though this branch runs
			// every frame.
			if (killit==0){
				kill();
				killit=1;
			}
			scale = transform.localScale;
			transform.localScale=scale;
		}else {}
	}
}
