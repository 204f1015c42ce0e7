/*
 * Moves an enemy back and forth along x between moveFrom and moveTo, and starts the player's death
 * when the player enters its trigger. Update advances it by speed times frame time, clamps it to
 * an end point once it has passed it, flips direction there and restarts the matching run
 * animation once per leg. Movement stops while the game is paused, after monsterdeath is set, or
 * when both end points are equal.
 */
using UnityEngine;

public class MonsterBehaviourScript : MonoBehaviour {
	

	public const int LEFT = 0;
	public const int RIGHT = 1;
	
	public float moveSpeed = 2;
	public int direction = RIGHT;
	public float moveFrom;
	public float moveTo;
	
	public bool monsterdeath;
	
	private bool animationPlaying;
	/// <summary>
	/// Read from the "deviceID" key in Start; 0 and 1 pick which child sprite is animated, and any
	/// other value plays no animation.
	/// </summary>
	private int device;

	
	// Use this for initialization
	void Start () {
		
		monsterdeath = false;
		
		device = PlayerPrefs.GetInt("deviceID");
		
		animationPlaying = false;
		
		Vector3 scaleTemp = gameObject.transform.localScale;
		scaleTemp.x = -2f;
		gameObject.transform.localScale = scaleTemp;
	}
	
	// Update is called once per frame
	void Update () {
		if (touchEvents.pauseState == 0 && !monsterdeath && moveTo != moveFrom){
		
		// calculate distance to move
			float moveDistance = Time.deltaTime * moveSpeed;
		
		// check to see if we have reached to destination point and need to turn
			switch (direction) {
			case RIGHT:
				if (gameObject.transform.position.x > moveTo){                    // Destination Check
					Vector3 temp = gameObject.transform.position;
					temp.x = moveTo;
					gameObject.transform.position = temp;
					direction = LEFT;
					animationPlaying = false;
				
				}
				
				else{
					
					// animationPlaying makes Play run once per leg; each turn resets it, so the
					// next frame starts the animation for the other direction.
					if(!animationPlaying)
					{			
						if (device == 0){
							transform.Find("sprite_enemy1(Clone)").GetComponent<exSpriteAnimation>().Play("enemy1_run_right");
						}
						
						if (device == 1){
							transform.Find("ipad2_sprite_enemy1(Clone)(Clone)").GetComponent<exSpriteAnimation>().Play("enemy1_run_right");
						}
						
						animationPlaying = true;
					}
					
					gameObject.transform.Translate(-moveDistance, 0, 0);     // Normal Move
				}
				break;
		
			case LEFT:
				if (gameObject.transform.position.x < moveFrom) {                // Destination Check
					Vector3 temp = gameObject.transform.position;
					temp.x = moveFrom;
					gameObject.transform.position = temp;
					direction = RIGHT;
					animationPlaying = false;
				} else {
					
					if(!animationPlaying)
					{
						if (device == 0){
							transform.Find("sprite_enemy1(Clone)").GetComponent<exSpriteAnimation>().Play("enemy1_run_left");
						}
						
						if (device == 1){
							transform.Find("ipad2_sprite_enemy1(Clone)(Clone)").GetComponent<exSpriteAnimation>().Play("enemy1_run_left");
						}
						animationPlaying = true;
					}
					
					gameObject.transform.Translate(moveDistance, 0, 0);     // Normal Move
                }
				break;
			}
		}
	}
	
	void OnCollisionEnter (Collision collision) {

	}
	
	void OnCollisionExit (Collision collision) {
		
	}
	
	void OnTriggerEnter (Collider collision) {
		// PLAYER will die if he touches a monster

		if (collision.gameObject.name.Equals ("Player"))
			{
				StartCoroutine( PlayerScript.deathanimation() );
			}


	}
	
}
