/*
 * Drives the player character: it moves sideways, jumps, boosts, dies and keeps the score. Each
 * Update picks jump force, gravity and sideways speed from touchEvents.boostState. It also adds
 * achievement time and refreshes the height score. FixedUpdate moves the body sideways in the
 * direction held in myMoveDirection, which collisions with steep surfaces flip. Trigger volumes
 * named Special_Bottom(Clone) and Special_Bottom2(Clone) fire a boost and then re-arm it and move
 * the deathbar. Start must run first, because it resolves the scene objects and achievements the
 * other methods use; grounded, dead and myMoveDirection are static and shared with the static
 * death coroutine.
 */
using UnityEngine;
using System.Collections;

public class PlayerScript: MonoBehaviour
{
	/// <summary>
	/// Set when the first boost pad fires and cleared when the player reaches the second pad;
	/// static, so one value for the whole game.
	/// </summary>
	public static bool boostNow = false;
	/// <summary>
	/// Whole units of the player's y position plus any tutorial-skip bonus, refreshed every Update
	/// while alive.
	/// </summary>
	public static int currentPlayerHight = 0;
	/// <summary>
	/// Only ever raised, in UpdatePlayerHight.
	/// </summary>
	public static int highestPlayerHight = 0;

	/// <summary>
	/// Height past which the tutorial counts as passed; also the score bonus given to a run that
	/// starts with the tutorial skipped.
	/// </summary>
	public const int TUTORIAL_THRESHOLD_HEIGHT = 600;

	public const int SKIP_NO = 0;
	public const int SKIP_YES = 1;

	/// <summary>
	/// PlayerPrefs key; an absent key reads as -1, otherwise it holds SKIP_NO or SKIP_YES.
	/// </summary>
	public const string SKIP_TUTORIAL = "skip_tutorial";

    /// <summary>
    /// Normal-speed values; Update swaps these three to 270, 430 and 0.75 while
    /// touchEvents.boostState is 1 and back when it is 0.
    /// </summary>
    private int jumpForce = 190;
    private int gravity = 215;
    private float playerMoveSpeed = 0.55f;
    /// <summary>
    /// Upward impulses from the first boost pad, chosen by boostState at the moment of contact.
    /// </summary>
    private int boostForce = 430;
    private int boostForceFastMovement = 615;
	
    public float speed = 1f;
    public float jumpSpeed = 8f;
	private Vector3 moveDirection = Vector3.zero;

	private Vector3 velocity = Vector3.zero;
	public static Vector3 rigidbodyVelocity = Vector3.zero;

	/// <summary>
	/// Zero unless the prefs say the tutorial was skipped, then 600; added to every height reading.
	/// </summary>
	private int scorePointsFromSkippingTutorials;
	private deathbarScript deathbarScript;

	/// <summary>
	/// While true, UpdatePlayerHight writes SKIP_YES the first time the height passes the
	/// threshold, then clears this so the write happens once.
	/// </summary>
	private bool testForTutorialSkipping = true;

	bool weBoostAndKeepAnEyeOnTheVelocity;

	void Start()
	{
		deathbarScript = GameObject.Find ("deathbar").GetComponent<deathbarScript> ();
		bruteCountdown = 5;
		bruteTransform = GameObject.Find ("bruteforce").transform;
		bruteForceMustBeRemoved = false;
		enforcerTransform = GameObject.Find ("block_enforcer").transform;

		weBoostAndKeepAnEyeOnTheVelocity = false;

		manager = GameObject.Find ("Player").GetComponent<SoundManager> ();
		alreadyflashed = 0;

		//Achievments
		achievementManager = GameObject.Find("AchievementManager").GetComponent<AchievementManager>();
		noone_likes_left = achievementManager.GetAchievementByNumber(4);
		cant_touch_this = achievementManager.GetAchievementByNumber(5);
		who_needs_walls = achievementManager.GetAchievementByNumber(6);
		so_fast_so_huerious = achievementManager.GetAchievementByNumber(9);
		rainbow = achievementManager.GetAchievementByNumber(15);
		a_lot_of_boost = achievementManager.GetAchievementByNumber(16);
		boost_master = achievementManager.GetAchievementByNumber (21);

		// With the cap met, the 10-frame jumptimer lasts about 10/60 of a second.
		Application.targetFrameRate = 60;
		dead = false;
		TouchScreenKeyboard.autorotateToPortrait = false;
		TouchScreenKeyboard.autorotateToPortraitUpsideDown = false;
		TouchScreenKeyboard.autorotateToLandscapeRight = false;
		TouchScreenKeyboard.autorotateToLandscapeLeft = false;

		boden = GameObject.Find ("Boden");

		spriteboden = GameObject.Find("sprite_boden");
		// Lines the ground sprite up with the physics ground.
		spriteboden.transform.position = boden.transform.position;

		playerTransform = transform;
		thePlayer = GameObject.Find ("Player");
	
		boostcounter = 0;
		allowedToBreak = true;
		myMoveDirection = 2;
		grounded = false;
		jumptimer = 0;
		boost = true;

		spriteHighscore = GameObject.Find ("sprite_highscore");
		highscorefont = spriteHighscore.GetComponent<exSpriteFont> ();

		Time.timeScale = 1;

		tierHeight = RowSpawnerScript.TIER_HEIGHT;
		// Cast applies to y before the integer division: y = 250 with a tier height of 100 starts
		// in tier 2.
		currentPlayerTier = (int)playerTransform.position.y/tierHeight;
		int skipState = PlayerPrefs.GetInt(SKIP_TUTORIAL, -1);

		switch(skipState)
		{
			case -1:
				PlayerPrefs.SetInt(SKIP_TUTORIAL, SKIP_NO);
				testForTutorialSkipping = true;
				break;
			case SKIP_NO:
				testForTutorialSkipping = true;
				break;
			case SKIP_YES:
				scorePointsFromSkippingTutorials = TUTORIAL_THRESHOLD_HEIGHT;
				// Puts the starting tier on the bonus-shifted scale UpdatePlayerHight uses, so its
				// first reading does not look like a climb of 600/tierHeight tiers.
				currentPlayerTier += scorePointsFromSkippingTutorials/tierHeight;
				testForTutorialSkipping = false;
				break;
			// Unknown stored values keep the initial true for testForTutorialSkipping and give no
			// bonus.
			default:
				break;
		}
	}

	void Awake() 
	{
	}

	/// <summary>
	/// Ignores grounded and dead, but blocks normal jumps for 10 frames like PlayerJump.
	/// </summary>
	public void PlayerJumpCheat() 
	{
		rigidbody.AddForce(0, 1305f, 0, ForceMode.Impulse);
		
		jumptimer = 10;
		grounded = false;
	}

	public void killHIM()
	{
		StartCoroutine (deathanimation ());
	}

	/// <summary>
	/// Static, so it reaches the player through GameObject.Find, not instance fields; the whole
	/// sequence takes about two seconds before PlayerDies.killPlayer is called.
	/// </summary>
	public static IEnumerator deathanimation()
	{
		// Read before the waits; once dead is set below, UpdatePlayerHight stops changing the
		// height, so this is the score at death.
		int score = currentPlayerHight;

		if (GameObject.Find("steuerung_cam").GetComponent<touchEvents>().settingsSoundStatus==1) 
		{
			AudioController.Play ("Death" );
		}

		GameObject playersprite = GameObject.Find("sprite_Player");
		exSpriteAnimation anim = playersprite.GetComponent<exSpriteAnimation>();

		// Direction 1 plays the left-facing clip and 2 the right; colour values other than 1 to 3
		// play no clip.
		if (myMoveDirection == 1)
		{
			if (playerColorControl.activePlayerColor == 1) 
			{
				anim.Play("red_die_left");
				
			} 
			else if (playerColorControl.activePlayerColor == 2) 
			{
				anim.Play("green_die_left");							
			} 
			else if (playerColorControl.activePlayerColor == 3) 
			{
				anim.Play("blue_die_left");
			}
		}
		else if (myMoveDirection == 2)
		{	
			if (playerColorControl.activePlayerColor == 1) 
			{
				anim.Play("red_die_right");
				
			} 
			else if (playerColorControl.activePlayerColor == 2) 
			{			
				anim.Play("green_die_right");				
			} 
			else if (playerColorControl.activePlayerColor == 3) 
			{
				anim.Play("blue_die_right");
			}
		}
		// With both walls gone and the collider disabled, nothing stops the body as it falls.
		GameObject wandrechts = GameObject.Find("Wand_rechts");
		Destroy (wandrechts);
		GameObject wandlinks = GameObject.Find("Wand_links");
		Destroy (wandlinks);

		dead = true;
		playerColorControl.dead2 = true;

		GameObject.Find("Player").collider.enabled=false;

		Vector3 fixmovement = GameObject.Find ("Player").transform.position;
		fixmovement.z = -3f;
		GameObject.Find("Player").transform.position = fixmovement;
		GameObject.Find ("Player").gameObject.rigidbody.velocity = Vector3.zero;

		// Hop of jumpForce / 1.5: about 126.7 at normal speed, 180 while boosting.
		GameObject.Find("Player").rigidbody.AddForce(0, GameObject.Find("Player").GetComponent<PlayerScript>().jumpForce / 1.5f, 0, ForceMode.Impulse);
		

		yield return new WaitForSeconds(1f);
		
		GameObject.Find("sprite_Player").GetComponent<exSprite>().transform.Rotate(180, 0, 0);

		GameObject.Find ("Player").gameObject.rigidbody.velocity = Vector3.zero;
		GameObject.Find("Player").rigidbody.AddForce(0, -100f, 0, ForceMode.Impulse);

		yield return new WaitForSeconds(1f);

		PlayerDies.killPlayer(score);
	}

	/// <summary>
	/// One call per tap: on the ground it jumps; in the air it can brake once, until landing or
	/// leaving the second pad re-arms allowedToBreak.
	/// </summary>
	public void PlayerJump()
	{
		//may only jump on ground
		if (grounded && jumptimer == 0 && !dead)
		{
			// Uses the velocity sampled in the last FixedUpdate; no jump while still rising faster
			// than 2 units per second.
			if(velocity.y>2)
			{
				return;
			}

			rigidbody.AddForce(0, jumpForce, 0, ForceMode.Impulse);
		
			// Keeps a collision that sets grounded again at once from allowing a second jump for
			// 10 frames.
			jumptimer = 10;
			grounded = false;
			manager.playJump();
		}
		//brute break
		else if (!grounded && allowedToBreak)
		{
			allowedToBreak = false;
			// Air brake: all momentum is dropped before the downward push, so the push alone sets
			// the fall speed.
			gameObject.rigidbody.velocity = Vector3.zero; 
			rigidbody.AddForce (0, -100, 0, ForceMode.Impulse);
		}
	}

	void Update () 
	{
		// Sets the constant force only while boost is armed; after a pad fires, the force keeps
		// its last value until boost is re-armed.
		if (boost)
		{
			gameObject.constantForce.relativeForce = new Vector3(0, gravity, 0);
		}
		// Other boostState values leave the last tuning in place.
		if (touchEvents.boostState == 1) 
        {
            jumpForce = 270;
            gravity = 430;
            playerMoveSpeed = 0.75f;
		} 
		else if(touchEvents.boostState == 0)
        {
            jumpForce = 190;
            gravity = 215;
            playerMoveSpeed = 0.55f;
        }
		// Standing on ground resets the colour-change count and rainbow progress, so that progress
		// only builds while airborne.
		if (grounded == true)
		{
			playerColorControl.colorChangeCounter = 0;
			if (rainbow.earned == false) 
            {
                achievementManager.SetProgressToAchievement(rainbow, 0);
            }
		}
		// These four add elapsed seconds each frame; wall collisions and the second boost pad set
		// them back to 0.
		if (who_needs_walls.earned == false) 
		{
			achievementManager.AddProgressToAchievement(who_needs_walls, Time.deltaTime);
		}
		if (noone_likes_left.earned == false) 
		{
			achievementManager.AddProgressToAchievement(noone_likes_left, Time.deltaTime);
		}
		if (cant_touch_this.earned == false) 
		{
            achievementManager.AddProgressToAchievement(cant_touch_this, Time.deltaTime);
		}
		if (so_fast_so_huerious.earned == false) 
		{
                achievementManager.AddProgressToAchievement(so_fast_so_huerious, Time.deltaTime);
		}
		if (jumptimer > 0)
		{
			jumptimer--;
		}
		highscorefont.text = currentPlayerHight.ToString();
		// Flashes once per multiple of 100: at 300, alreadyflashed becomes 300, so staying at or
		// returning to 300 does not flash again, but 400 does; 0 never flashes.
		if (currentPlayerHight % 100 == 0 && currentPlayerHight > alreadyflashed) 
		{
			alreadyflashed = currentPlayerHight;
			flash ();		
		}
		// Runs after the text was set, so the shown score lags one frame.
		UpdatePlayerHight();
	}
	private void flash()
	{
		StartCoroutine (flashScore());
	}

	IEnumerator flashScore()
	{
		highscorefont.transform.localScale= new Vector3 (1.3f,1.3f,0);
		yield return new WaitForSeconds(0.2f);

		highscorefont.transform.localScale = new Vector3 (1f,1f,0);
	}	

	void FixedUpdate() 
	{
		// Sampled every physics step, even while paused or dead; PlayerJump reads this copy.
		velocity = gameObject.rigidbody.velocity;
		if (touchEvents.pauseState == 0 && !dead)
		{
			// Direction 2 builds -playerMoveSpeed and 1 builds +playerMoveSpeed; the later *-1
			// flips both. At a 0.02 s step, the move is 0.55 × 0.02 = 0.011 units.
			if (myMoveDirection == 2)
			{
				moveDirection = new Vector3(-playerMoveSpeed, 0f, 0f);
			}
			else if (myMoveDirection == 1)
			{
				moveDirection = new Vector3(playerMoveSpeed, 0f, 0f);
			}
			moveDirection = playerTransform.TransformDirection(moveDirection);
			// Each physics step moves by its own length, so the speed does not depend on the frame rate.
			moveDirection = moveDirection * speed * Time.fixedDeltaTime*-1;
			
			playerTransform.Translate(moveDirection);

			// Caps the fall speed at 20 units per second, changing only y.
			if (velocity.y < -20f) 
			{
				velocity.y = -20f;
				gameObject.rigidbody.velocity = velocity;
			}
		}
		else if(touchEvents.pauseState == 1)
		{
		}
	} 
	
      private void OnCollisionEnter(Collision collision) 
	{
		// The death sequence only starts here; the wall, ground and direction checks below still
		// run for this collision.
		if (collision.gameObject.tag.Equals("bad"))
		{			
			StartCoroutine (deathanimation ());
			
		}

		if (collision.gameObject.name.Equals ("Wand_links")) 
		{
			playerColorControl.refreshAnimationSystem = 1;
			if (noone_likes_left.earned == false) 
			{
				achievementManager.SetProgressToAchievement(noone_likes_left, 0);
			}
			if (who_needs_walls.earned == false) 
			{
				achievementManager.SetProgressToAchievement(who_needs_walls, 0);
			}
		}

		if (collision.gameObject.name.Equals ("Wand_rechts")) 
		{
			playerColorControl.refreshAnimationSystem = 1;
			if (cant_touch_this.earned == false) 
			{
				achievementManager.SetProgressToAchievement(cant_touch_this, 0);
			}
			if (who_needs_walls.earned == false) 
			{
				achievementManager.SetProgressToAchievement(who_needs_walls, 0);
			}
		}

		// Only the first contact is judged; a normal with y above 0.7 (a slope under about 45.6°)
		// counts as ground.
		ContactPoint cp = collision.contacts[0];
		if (cp.normal.y > 0.7)
		{
			playerColorControl.refreshAnimationSystem = 1;
			grounded = true;
			playerColorControl.colorChangeCounter = 0;
			allowedToBreak = true;
		}
		// Steep side contacts set the direction: x > 0.9 gives 2 and x < -0.9 gives 1; anything in
		// between keeps it.
		if (cp.normal.x > 0.9)
		{
			myMoveDirection = 2;
			playerColorControl.refreshAnimationSystem = 1;
		}
		else if (cp.normal.x < -0.9)
		{
			myMoveDirection = 1;
			playerColorControl.refreshAnimationSystem = 1;
		}
	}

	private void OnCollisionExit(Collision collision)
	{
		// Leaving any collider clears grounded, even if another ground contact remains;
		// OnCollisionStay sets it again on the next step.
		grounded = false;
	}

	private void OnCollisionStay(Collision collision)
	{		
		ContactPoint cp = collision.contacts[0];
		if (cp.normal.y > 0.7)
		{
			grounded = true;
		}
	}

	private void OnTriggerEnter(Collider collision)
	{
		//south point trigger.
		if (collision.gameObject.name.Equals("Special_Bottom(Clone)") && boost)
		{
	        RowSpawnerScript.allowEnforcer = true;
			boostNow = true;
			AudioController.Play( "Wusch" );
			if (touchEvents.boostState == 0) 
			{
				rigidbody.AddForce (0, boostForce, 0, ForceMode.Impulse);
			} 
			else 
			{
				rigidbody.AddForce (0, boostForceFastMovement, 0, ForceMode.Impulse);
            }

			boost = false;
			allowedToBreak = false;
			boostcounter++;
			if (so_fast_so_huerious.earned == false) 
			{
				achievementManager.timeCheck();
			}
		}
		//north point trigger. (second boost)
		else if (collision.gameObject.name.Equals("Special_Bottom2(Clone)"))
		{
			playerColorControl.colorChanged = 1;
			boostNow = false;
			if (a_lot_of_boost.earned == false) 
			{
				achievementManager.AddProgressToAchievement(a_lot_of_boost, 1);
			}
			if(boost_master.earned == false) 
			{
				achievementManager.AddProgressToAchievement (boost_master, 1);
			}
			if (so_fast_so_huerious.earned == false)
			{
				achievementManager.SetProgressToAchievement(so_fast_so_huerious, 0);
			}
		}

		// A trigger tagged bad ends the run at once, with no death animation.
		if (collision.gameObject.tag.Equals("bad"))
		{
			int score = currentPlayerHight;
			PlayerDies.killPlayer(score);
		}
	}

	private void OnTriggerExit(Collider collision)
	{	
		if (collision.gameObject.name.Equals("Special_Bottom2(Clone)"))
		{
			// The second pad turns solid once the player has passed through it.
			collision.collider.isTrigger = false;
			boost = true;
			GameObject.Find("deathbar").GetComponent<deathbarScript>().moveDeathbar();
			GameObject.Find ("deathbar").GetComponent<deathbarScript> ().moveDeathbarTo (collision.gameObject.transform.position.y);
			allowedToBreak = true;

			//deathbarSpeed anpassen basierend auf level
			float deathbarSpeed = deathbarScript.dbMoveSpeed;
			// Above level 3, each pass raises the deathbar speed by 0.1 below 1.5 and by 0.2 below
			// 2, then stops: 1.45 goes to 1.55, 1.75, 1.95, 2.15 and then stays.
			if (RowSpawnerScript.currentLevelNr > 3) {
				if (deathbarSpeed < 1.5) {
					deathbarScript.dbMoveSpeed = deathbarScript.dbMoveSpeed + 0.1f;
				} else {
					if (deathbarSpeed < 2) {
						deathbarScript.dbMoveSpeed = deathbarScript.dbMoveSpeed + 0.2f;
					}
				}
			}
		}
		// A gate whose tag matches the active colour (1 red, 2 green, 3 blue) turns solid once the
		// player leaves it.
		if (collision.gameObject.tag.Equals ("red") && playerColorControl.activePlayerColor == 1 
		    || collision.gameObject.tag.Equals ("green") && playerColorControl.activePlayerColor == 2 
		    || collision.gameObject.tag.Equals ("blue") && playerColorControl.activePlayerColor == 3)
 		{
				collision.collider.isTrigger = false;
		}
	}

	private void UpdatePlayerHight()
	{
		if (!dead)
		{
			// The cast drops the fraction: y = 123.9 with the skip bonus gives 723.
			currentPlayerHight = (int)playerTransform.position.y;
			currentPlayerHight = currentPlayerHight + scorePointsFromSkippingTutorials;

			int maximumAppHight = PlayerPrefsScript.ReadPrefInt(PlayerPrefsScript.HIGHT);
			if (currentPlayerHight > maximumAppHight)
			{
				PlayerPrefsScript.SavePrefInt(PlayerPrefsScript.HIGHT, currentPlayerHight);
			}
			if (currentPlayerHight > highestPlayerHight)
			{
				highestPlayerHight = currentPlayerHight;
			}
            	
			achievementManager.playerHeight(currentPlayerHight);
			// Compares whole tiers, so movement inside one tier reports neither falling nor
			// climbing.
			playerTier = currentPlayerHight/tierHeight;
			if (currentPlayerTier > playerTier) {
				achievementManager.playerFalling();
			}
			if (currentPlayerTier < playerTier) {
				achievementManager.playerClimbing();
			}
			currentPlayerTier = playerTier;

			if(testForTutorialSkipping)
			{
				if(currentPlayerHight > TUTORIAL_THRESHOLD_HEIGHT)
				{
					PlayerPrefs.SetInt(SKIP_TUTORIAL, SKIP_YES);
					testForTutorialSkipping = false;
				}
			}
		}
	}

	private AchievementManager achievementManager;

	private Achievement noone_likes_left;

	private Achievement cant_touch_this;

	private Achievement who_needs_walls;

	private Achievement so_fast_so_huerious;

	private Achievement rainbow;

	private Achievement a_lot_of_boost;

	private Achievement boost_master;

	private GameObject thePlayer;
	private Transform bruteTransform;
	private Transform enforcerTransform;
	
	/// <summary>
	/// Armed state for the first boost pad: cleared when it fires, set again on leaving the second
	/// pad.
	/// </summary>
	private bool boost;
	private int boostcounter;

	public int tierHeight;
	private int currentPlayerTier;
	private int playerTier;
	
	/// <summary>
	/// 1 or 2, initialised to 2 in Start; static so the death coroutine can choose the matching
	/// clip.
	/// </summary>
	public static int myMoveDirection;
	public static bool grounded;
	
	/// <summary>
	/// Set by the death sequence; stops sideways movement, jumps and height updates.
	/// </summary>
	public static bool dead;

	private bool bruteForceMustBeRemoved;
	private int bruteCountdown;
	private int alreadyflashed;
	private GameObject spriteHighscore;
	private exSpriteFont highscorefont;
	private GameObject boden;
	private GameObject spriteboden;
	private Transform playerTransform;

	private SoundManager manager;

	/// <summary>
	/// Frames left before PlayerJump allows another jump.
	/// </summary>
	private int jumptimer;
	private bool allowedToBreak;
}
