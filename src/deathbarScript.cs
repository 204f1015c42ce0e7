using UnityEngine;
using System.Collections;

/// <summary>
/// Raises the deathbar every frame while the game is not paused, and runs the death sequence when
/// the bar touches the player.
/// </summary>
public class deathbarScript : MonoBehaviour {
//		modifies the deathbar's movements
	public float dbMoveSpeed = 1f;

	GameObject deathbar;
	bool moveDeathBar;
	float moveToY;
	Vector3 oldPosition;
	GameObject player;
	Vector3 fixmovement;
	int firstmovedirection;
	bool texturechange;
	bool dead;
	int device;

	Transform deathbarTransform;

	// Use this for initialization
	void Start () {
		device = PlayerPrefs.GetInt("deviceID");
		dead = false;
		deathbar = GameObject.Find("deathbar");
		moveDeathBar = false;
		deathbarTransform = deathbar.transform;
		player = GameObject.Find("Player");
		texturechange = false;
	}

	// Update is called once per frame
	void Update () {
		if (touchEvents.pauseState == 0) {
			// A jump requested by moveDeathbar is applied once, before the normal rise in the same
			// frame.
			if (moveDeathBar == true) {	// hier wird die Deathbar sehr nahe an den Spieler gesetzt (siehe same named Methode)
				moveDeathBar = false;
				oldPosition = deathbarTransform.position;
				oldPosition.y = moveToY;
				deathbarTransform.position = oldPosition;
			}
			// jeder Frame:
			oldPosition = deathbarTransform.position;
			// The rise depends on the frame time: at dbMoveSpeed 1 the bar climbs 1 unit per
			// second.
			oldPosition.y = oldPosition.y + Time.deltaTime * dbMoveSpeed;
			deathbarTransform.position = oldPosition;
		}
	}

	// function needed to transport deathbar close to the user
	public void moveDeathbarTo(float newDeathBarPosition){
		// The jump target is 10 units below the given height. The stored value is only used after
		// moveDeathbar sets the flag.
		moveToY = newDeathBarPosition - 10;
	}

	//called in PlayerScript.cs when the game starts. needed to start the camera right behind the player, and the deathbar close behind the camera (since the player cannot kill hisself, like on "school-mode" with deatbarMove)
	public void moveDeathbar(){
	  moveDeathBar = true;
	}

	//intended to only be used by the touch event "Fertig"
	public void cheatDeath(){
		oldPosition = deathbarTransform.position;
		// Setting z to 1000 moves the bar out of the player's depth without changing its height.
		oldPosition.z = 1000;
		deathbarTransform.position = oldPosition;
	}

	//if a collision  person+ obstacle occurs > wenn Kollision von Spieler mit irgendwas stattfindet
	void OnCollisionEnter(Collision collision){
		if(collision.gameObject.name.Equals("Player")){
			// The flag makes sure the death sequence starts only once, even if several collisions
			// happen.
			if(dead == false){
				// The direction is captured at the moment of contact, so the death drift keeps the
				// sideways direction the player had when hit.
				firstmovedirection = PlayerScript.myMoveDirection; //hackfix for killing like "escape-underneath"
				StartCoroutine("diediedie");
				dead = true;
			}
		}
	}

	IEnumerator driftWhileDying(float someParameter) {
		while(true) {
			if(texturechange == true) {
				changedeathtexture();
				texturechange = false;
			}
			// While the x position is between -13.6 and 9.2, the player drifts 0.1 units per frame
			// in its captured direction.
			if(firstmovedirection == 2) {
				if(player.transform.position.x > -13.6f) {
					if(player.transform.position.x < 9.2f){
						fixmovement = player.transform.position;
						fixmovement.x =fixmovement.x + 0.1f;
						player.transform.position = fixmovement;
					}
				}
			}
			if(firstmovedirection == 1) {
				if(player.transform.position.x > -13.6f) {
					if(player.transform.position.x < 9.2f){
						fixmovement = player.transform.position;
						fixmovement.x =fixmovement.x - 0.1f;
						player.transform.position = fixmovement;
					}
				}
			}
			yield return null; // return null means that the coroutine is re-executed every frame which is like using Update
		}
	}

	IEnumerator driftBackWhileDying(float someParameter) {
		while(true) {
			if(texturechange == true) {
				changedeathtexture();
				texturechange = false;
			}
			// Same as driftWhileDying, with slightly wider limits of -13.8 and 9.4.
			if(firstmovedirection == 2) {
				if(player.transform.position.x > -13.8f) {
					if(player.transform.position.x < 9.4f){
						fixmovement = player.transform.position;
						fixmovement.x =fixmovement.x + 0.1f;
						player.transform.position = fixmovement;
					}
				}
			}
			if(firstmovedirection == 1) {
				if(player.transform.position.x > -13.8f) {
					if(player.transform.position.x < 9.4f){
						fixmovement = player.transform.position;
						fixmovement.x =fixmovement.x - 0.1f;
						player.transform.position = fixmovement;
					}
				}
			}
			yield return null; // return null means that the coroutine is re-executed every frame which is like using Update
		}
	}

	//change death texture depending on the device
	void changedeathtexture() {
		// Device 1 uses the ipad2 sprite and clips, device 0 uses the default ones. Any other ID
		// or colour plays nothing.
		if (device == 1) {
			GameObject player = GameObject.Find ("sprite_player_ipad2");
			exSpriteAnimation playeranimation = player.GetComponent<exSpriteAnimation>();
			if (PlayerScript.myMoveDirection == 1) {
				if(playerColorControl.activePlayerColor == 1){
					playeranimation.Play("ipad2_red_die_left");
				}
				else if(playerColorControl.activePlayerColor == 2){
					playeranimation.Play("ipad2_green_die_left");
				}
				else if(playerColorControl.activePlayerColor == 3){
					playeranimation.Play("ipad2_blue_die_left");
				}
			}
			else if (PlayerScript.myMoveDirection == 2) {
				if(playerColorControl.activePlayerColor == 1){
					playeranimation.Play("ipad2_red_die_right");
				}
				else if(playerColorControl.activePlayerColor == 2){
					playeranimation.Play("ipad2_green_die_right");
				}
				else if(playerColorControl.activePlayerColor == 3){
					playeranimation.Play("ipad2_blue_die_right");
				}
			}
		}
		if (device == 0) {
			GameObject player = GameObject.Find ("sprite_Player");
			exSpriteAnimation playeranimation = player.GetComponent<exSpriteAnimation>();
			if (PlayerScript.myMoveDirection == 1) {
				if(playerColorControl.activePlayerColor == 1){
					playeranimation.Play("red_die_left");
				}
				else if(playerColorControl.activePlayerColor == 2){
					playeranimation.Play("green_die_left");
				}
				else if(playerColorControl.activePlayerColor == 3){
					playeranimation.Play("blue_die_left");
				}
			}
			else if (PlayerScript.myMoveDirection == 2) {
				if(playerColorControl.activePlayerColor == 1){
					playeranimation.Play("red_die_right");
				}
				else if(playerColorControl.activePlayerColor == 2){
					playeranimation.Play("green_die_right");
				}
				else if(playerColorControl.activePlayerColor == 3){
					playeranimation.Play("blue_die_right");
				}
			}
		}
	}
	/// <summary>
	/// The death sequence: disable walls and collision, drift for 2 seconds, reverse direction and
	/// drift 1 second more, then report the score.
	/// </summary>
	IEnumerator diediedie () {
		if((GameObject.Find("steuerung_cam").GetComponent<touchEvents>().settingsSoundStatus) == 1) {
			AudioController.Play("Death");
		}
		GameObject wandrechts = GameObject.Find("Wand_rechts");
		Destroy(wandrechts);
		GameObject wandlinks = GameObject.Find("Wand_links");
		Destroy(wandlinks);
		PlayerScript.dead = true;
		playerColorControl.dead2 = true;
		// The collider is turned off so the dying player triggers no further collisions.
		player.collider.enabled = false;
		fixmovement = player.transform.position;
		// A z of -3 draws the player in front of the other sprites while it dies.
		fixmovement.z = -3;
		player.transform.position = fixmovement;
		player.rigidbody.constraints = RigidbodyConstraints.FreezePositionY;

		texturechange = true;
		StartCoroutine("driftWhileDying", 2.0f);

		yield return new WaitForSeconds(2.0f);
		// Now coroutine will finish as soon as two seconds are over
		StopCoroutine("driftWhileDying");
		if(firstmovedirection == 1) {
			// Both directions are flipped so that driftBackWhileDying drifts the player back the
			// other way and the die animation faces the new direction.
			firstmovedirection = 2;
		}
		else if (firstmovedirection == 2) {
			firstmovedirection = 1;
		}
		if(PlayerScript.myMoveDirection == 1) {
			PlayerScript.myMoveDirection = 2;
		}
		else if (PlayerScript.myMoveDirection == 2){
			PlayerScript.myMoveDirection = 1;
		}
		texturechange = true;
		StartCoroutine("driftBackWhileDying", 2.0f);
		yield return new WaitForSeconds(1f);
		StopCoroutine("driftBackWhileDying");
		//killplayer
		int score = PlayerScript.currentPlayerHight;
		// The height at this moment is what gets reported as the score.
		PlayerDies.killPlayer(score);
	}
}
