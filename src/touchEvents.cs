/*
 * Turns screen touches into game input: each frame Update runs TapSelect, which raycasts every
 * touch from this object's camera and reacts to the named collider it hits, then moves the pause
 * menu and clears the per-frame boost latch. A touch that begins can jump, switch the player's
 * color, toggle boost or pause the game. A moving touch can switch color through the control
 * triggers or the color-wheel pieces. An ending touch parks the color wheel and pushes all grau
 * objects back. Results reach other scripts through playerColorControl's static fields, the static
 * pauseState and boostState, and PlayerScript, so Start must run first to look up every reference
 * by name.
 */
using UnityEngine;

public class touchEvents : MonoBehaviour {

/// <summary>
/// Shared with other scripts through the class name; 0 means running and 1 means paused, as Update
/// and the pause button read it.
/// </summary>
public static int pauseState;
/// <summary>
/// Flips between 0 and 1 on each tap of sprite_boost.
/// </summary>
public static int boostState;

/// <summary>
/// True while the pause menu sits at x 72. Update flips it whenever it moves the menu, so the menu
/// moves once per pause change rather than every frame.
/// </summary>
bool ebeneaussen;
/// <summary>
/// Latch that lets sprite_boost toggle only once per frame. The two boost checks in TapSelect test
/// the same collider, so without it one tap would set boostState to 1 and straight back to 0.
/// Update clears it after TapSelect.
/// </summary>
bool boostChangedThisFrame;
GameObject pauseMenu;
GameObject farbenrad;
GameObject spriteboost;
exSpriteAnimation spriteAnimation;
/// <summary>
/// Set by the first Began touch that places the color wheel, so later touches leave the wheel where
/// it is until a touch ends.
/// </summary>
bool farbenradset;

/// <summary>
/// Read from the PlayerPrefs key deviceID: 0 selects the plain grau objects and one wheel scaling,
/// 1 selects the _ipad objects and another scaling, and any other value skips both branches.
/// </summary>
int device;

PlayerScript myPlayerScript;
AchievementManager achievementManager;
Achievement little_red_shifter;
Achievement little_green_shifter;
Achievement little_chameleon;
Achievement chameleon;
Achievement little_blue_shifter;

public int settingsSoundStatus; // 1 soundstatus = an, 0 ist aus

int settingsMusicStatus; // 1 soundstatus = an, 0 ist aus

Transform grau_rot;
Transform grau_gruen;
Transform grau_blau;
Transform grau_rot_ipad;
Transform grau_gruen_ipad;
Transform grau_blau_ipad;
/// <summary>
/// Scratch copy needed because a Transform's position is a struct value: z is edited on the copy
/// and then written back.
/// </summary>
Vector3 grauPos;

void Start()
{

	// Each lookup goes by scene object name; if an object is missing, Find returns null and
	// reading its transform throws here.
	grau_rot = GameObject.Find("rot_grau").transform;
	grau_gruen = GameObject.Find("gruen_grau").transform;
	grau_blau = GameObject.Find("blau_grau").transform;
	grau_rot_ipad = GameObject.Find("rot_grau_ipad").transform;
	grau_gruen_ipad = GameObject.Find("gruen_grau_ipad").transform;
	grau_blau_ipad = GameObject.Find("blau_grau_ipad").transform;

	// GetInt returns 0 for a missing key, so with no saved setting the music branch does nothing;
	// only a stored 1 sets the global volume to 1.
	settingsMusicStatus = PlayerPrefs.GetInt("musicStatus");
	if (settingsMusicStatus == 1) { // Musik ist angeschaltet
		AudioController.SetGlobalVolume(1);
	} else if (settingsMusicStatus == 0) { // Musik ist ausgeschaltet
	}
	
	// The sound setting is kept in the public field for other code to read; here it is only
	// logged.
	settingsSoundStatus = PlayerPrefs.GetInt("soundStatus");
	if (settingsSoundStatus == 1) { // Soundeffekte sind angeschaltet
			Debug.Log("settings - status ist 1");
        } else if (settingsSoundStatus == 0) { // Soundeffekte sind ausgeschaltet
			Debug.Log("settings - status ist 0");
}
	farbenrad = GameObject.Find("farbenrad");
	myPlayerScript = GameObject.Find ("Player").GetComponent<PlayerScript>();
    achievementManager = GameObject.Find ("AchievementManager").GetComponent<AchievementManager>();
    // Looked up once by number; the three Began color branches in TapSelect test these earned
    // flags before reporting a color change.
    little_red_shifter = achievementManager.GetAchievementByNumber(2);
    little_green_shifter = achievementManager.GetAchievementByNumber(3);
    little_chameleon = achievementManager.GetAchievementByNumber(11);
    chameleon = achievementManager.GetAchievementByNumber(12);
    little_blue_shifter = achievementManager.GetAchievementByNumber(17);

	device = PlayerPrefs.GetInt("deviceID");
	
	spriteboost = GameObject.Find("sprite_boost");
	spriteAnimation = spriteboost.GetComponent<exSpriteAnimation>();
	// Static fields keep their values across scene loads, so both shared states are reset here to
	// 0.
	pauseState = 0;
	boostState = 0;
	boostChangedThisFrame = false;
	// Starts true so Update leaves the menu alone until pauseState first becomes 1.
	ebeneaussen = true;
	
	pauseMenu = GameObject.Find("pause_menu");
	farbenradset = false;

}

void Update()
{
	
	// Input runs first, so a pause tapped this frame moves the menu in the same Update.
	TapSelect();
	
	// Moves the pause menu only on a change: at pauseState 0 it goes to x 72, at pauseState 1 to x
	// 36, and ebeneaussen records which move was done. Any other pauseState value moves nothing.
	if(pauseState == 0 && ebeneaussen == false)
	{	
		pauseMenu = GameObject.Find("pause_menu");
		pauseMenu.transform.position = new Vector3(72.0f, -3.85f, -1);
		ebeneaussen = true;
	}
	else if(pauseState == 1 && ebeneaussen == true)
	{	
		pauseMenu = GameObject.Find("pause_menu");
		pauseMenu.transform.position = new Vector3(36.0f, -3.85f, -1);
		ebeneaussen = false;
	}	

	// Cleared after all touches of the frame are handled, so a tap on sprite_boost in the next
	// frame can toggle again.
	boostChangedThisFrame = false;	
}

void TapSelect()
{
	// Every active touch runs through the same checks in the order Input.touches gives them, so
	// several touches in one frame can each act.
	foreach(Touch touch in Input.touches)
	{
		//buttons (buttons = sprites, alt: touchRectangles)
		if(touch.phase == TouchPhase.Began) 
		{
			
			if(device == 1)
			{

				// Only the first touch that begins while the wheel is unset and the
				// colorWheelStatus preference is 1 places the wheel.
				if (farbenradset == false && PlayerPrefs.GetInt("colorWheelStatus") == 1) 
				{
					farbenradset = true;
					// Maps pixels to world units, with the screen spanning 26.5 units across and
					// 19.92 up. A touch at the screen center gives x = 13.25 + 23 = 36.25 and y =
					// 9.96 - 10.23 = -0.27.
					Vector3 farbenradvector3 = new Vector3((touch.position.x/(Screen.width/26.5f))+23, (touch.position.y/(Screen.height/19.92f))-10.23f, -1.8f);				
					farbenrad.transform.position = farbenradvector3;
				}
				
			}
			
			if(device == 0)
			{
			
				if (farbenradset == false && PlayerPrefs.GetInt("colorWheelStatus") == 1) 
				{
					farbenradset = true;
					// Same mapping with 29.96 units across and an offset of 21: the screen center
					// gives x = 14.98 + 21 = 35.98 and y = -0.27.
					Vector3 farbenradvector3 = new Vector3((touch.position.x/(Screen.width/29.96f))+21, (touch.position.y/(Screen.height/19.92f))-10.23f, -1.8f);				
                    farbenrad.transform.position = farbenradvector3;
                }
			}
		
		
			// -- Raycasting: is there a sprite? -> it gets clicked
			
			Ray ray0 = camera.ScreenPointToRay(touch.position);
			RaycastHit hit;
			// Only the nearest collider along the ray is acted on, so a sprite in front hides any
			// button behind it.
			if (Physics.Raycast(ray0, out hit))
			{
				if (hit.collider != null)
				{
					// --------------
					
					//JUMP!!!!
					if (hit.collider.gameObject.name.Equals("steuerung_jump2") && pauseState == 0) 
					{
						// Jump is ignored while paused and, like each color change, sets
						// refreshAnimationSystem to 1.
						myPlayerScript.PlayerJump();
						playerColorControl.refreshAnimationSystem = 1;
					}

					//Frabänderung zu Blau
					if (hit.collider.gameObject.name.Equals("steuerung_blue_trigger") && pauseState == 0) 
					{
						// Color codes used throughout: 1 red, 2 green, 3 blue, both for
						// activePlayerColor and for the argument to colorChange.
						playerColorControl.colorChanged = 1;
						
						playerColorControl.refreshAnimationSystem = 1;

	                    playerColorControl.playerChangedColor = true;

	                    // colorChange is reported only while chameleon, little_chameleon and this
	                    // color's shifter achievement are all unearned; once any of them is
	                    // earned, taps of this color stop reporting.
	                    if (!chameleon.earned && !little_chameleon.earned && !little_blue_shifter.earned) {
	                        achievementManager.colorChange(3);
	                    }

						playerColorControl.activePlayerColor = 3;
						
                        // The chosen color's grau object gets z 0 and the other two get z -20,
                        // keeping x and y; the device value picks which set of three is moved.
                        if(device == 0)
                        {
                            grauPos = grau_blau.position;
                            grauPos.z = 0;
                            grau_blau.position = grauPos;
                            grauPos = grau_gruen.position;
                            grauPos.z = -20;
                            grau_gruen.position = grauPos;
                            grauPos = grau_rot.position;
                            grauPos.z = -20;
                            grau_rot.position = grauPos;
                        }
						
                        if(device == 1)
                        {
                            grauPos = grau_blau_ipad.position;
                            grauPos.z = 0;
                            grau_blau_ipad.position = grauPos;
                            grauPos = grau_gruen_ipad.position;
                            grauPos.z = -20;
                            grau_gruen_ipad.position = grauPos;
                            grauPos = grau_rot_ipad.position;
                            grauPos.z = -20;
                            grau_rot_ipad.position = grauPos;
                        }
					}
					
					//Fabänderung zu Grün
					if (hit.collider.gameObject.name.Equals("steuerung_green_trigger") && pauseState == 0) 
					{
						playerColorControl.colorChanged = 1;
						
						playerColorControl.refreshAnimationSystem = 1;

	                    playerColorControl.playerChangedColor = true;

	                    if (!chameleon.earned && !little_chameleon.earned && !little_green_shifter.earned) {
	                        achievementManager.colorChange(2);
	                    }

						playerColorControl.activePlayerColor = 2;
						
                        if(device == 0)
                        {
                            grauPos = grau_blau.position;
                            grauPos.z = -20;
                            grau_blau.position = grauPos;
                            grauPos = grau_gruen.position;
                            grauPos.z = 0;
                            grau_gruen.position = grauPos;
                            grauPos = grau_rot.position;
                            grauPos.z = -20;
                            grau_rot.position = grauPos;
                        }
						
                        if(device == 1)
                        {
                            grauPos = grau_blau_ipad.position;
                            grauPos.z = -20;
                            grau_blau_ipad.position = grauPos;
                            grauPos = grau_gruen_ipad.position;
                            grauPos.z = 0;
                            grau_gruen_ipad.position = grauPos;
                            grauPos = grau_rot_ipad.position;
                            grauPos.z = -20;
                            grau_rot_ipad.position = grauPos;
                        }
					}	
					
					//Farbänderung zu Rot
					if (hit.collider.gameObject.name.Equals("steuerung_red_trigger") && pauseState == 0) 
					{
						// Same sequence as blue and green, with color 1 and the red grau object at
						// z 0.
						playerColorControl.colorChanged = 1;
						
						playerColorControl.refreshAnimationSystem = 1;

	                    playerColorControl.playerChangedColor = true;

	                    if (!chameleon.earned && !little_chameleon.earned && !little_red_shifter.earned) {
	                        achievementManager.colorChange(1);
	                    }

						playerColorControl.activePlayerColor = 1;
						
                        if(device == 0)
                        {
                            grauPos = grau_blau.position;
                            grauPos.z = -20;
                            grau_blau.position = grauPos;
                            grauPos = grau_gruen.position;
                            grauPos.z = -20;
                            grau_gruen.position = grauPos;
                            grauPos = grau_rot.position;
                            grauPos.z = 0;
                            grau_rot.position = grauPos;
                        }
						
                        if(device == 1)
                        {
                            grauPos = grau_blau_ipad.position;
                            grauPos.z = -20;
                            grau_blau_ipad.position = grauPos;
                            grauPos = grau_gruen_ipad.position;
                            grauPos.z = -20;
                            grau_gruen_ipad.position = grauPos;
                            grauPos = grau_rot_ipad.position;
                            grauPos.z = 0;
                            grau_rot_ipad.position = grauPos;
                        }
					}


						

					//TOUCH LEFT BOOST BUTTON (SPRITE)
					if (hit.collider.gameObject.name.Equals("sprite_boost") && boostState == 0 && boostChangedThisFrame == false) 
					{
						// State 1 plays the single-speed animation and state 0 the double-speed
						// one.
						boostState = 1;
						spriteAnimation.Play("boost_button_singlespeed");
						boostChangedThisFrame = true;
					}				
				
					//TOUCH RIGHT BOOST BUTTON (SPRITE)
					if (hit.collider.gameObject.name.Equals("sprite_boost") && boostState == 1 && boostChangedThisFrame == false) 
					{
						// Reached only if the check above did not fire this frame; the latch is
						// what stops the two checks from undoing each other.
						boostState = 0;
						spriteAnimation.Play("boost_button_doublespeed");
						boostChangedThisFrame = true;
					}				

					//TOUCH PAUSE BUTTON (SPRITE)
					if (hit.collider.gameObject.name.Equals("sprite_pause") && pauseState == 0) 
					{	
						// Pausing stops scaled time, saves the player's velocity in the static
						// PlayerScript.rigidbodyVelocity and makes the body kinematic so physics
						// no longer moves it; Update then moves the pause menu to x 36.
						Time.timeScale = 0;
						pauseState = 1;
						
						GameObject thePlayer = GameObject.Find("Player");
						PlayerScript.rigidbodyVelocity = thePlayer.rigidbody.velocity;
						thePlayer.rigidbody.isKinematic = true;						
					}
				}
			}
		}
		
		
		
		
		
		
		
		
		
		
		
		
		// A dragged finger switches color on every frame it moves over a trigger or a farbenrad
		// piece; unlike a Began tap, it does not set playerChangedColor or report achievement
		// progress.
		if(touch.phase == TouchPhase.Moved) 
		{
		 
			// -- Raycasting: is there a sprite? -> it gets clicked
			
			Ray ray0 = camera.ScreenPointToRay(touch.position);
			RaycastHit hit;
			if (Physics.Raycast(ray0, out hit))
			{
				if (hit.collider != null)
				{
					// --------------

					//TOUCH BLUE BUTTON (SPRITE)
					if (hit.collider.gameObject.name.Equals("steuerung_blue_trigger") || hit.collider.gameObject.name.Equals("farbenrad_blau")) 
					{
						// Checked inside the name test, so a paused game ignores the drag.
						if(pauseState == 0)
						{
							playerColorControl.colorChanged = 1;
							playerColorControl.activePlayerColor = 3;
							playerColorControl.refreshAnimationSystem = 1;

                            if(device == 0)
                            {
                                grauPos = grau_blau.position;
                                grauPos.z = 0;
                                grau_blau.position = grauPos;
                                grauPos = grau_gruen.position;
                                grauPos.z = -20;
                                grau_gruen.position = grauPos;
                                grauPos = grau_rot.position;
                                grauPos.z = -20;
                                grau_rot.position = grauPos;
                            }
						
                            if(device == 1)
                            {
                                grauPos = grau_blau_ipad.position;
                                grauPos.z = 0;
                                grau_blau_ipad.position = grauPos;
                                grauPos = grau_gruen_ipad.position;
                                grauPos.z = -20;
                                grau_gruen_ipad.position = grauPos;
                                grauPos = grau_rot_ipad.position;
                                grauPos.z = -20;
                                grau_rot_ipad.position = grauPos;
                            }
						}	
					}
										
					//TOUCH GREEN BUTTON (SPRITE)
					if (hit.collider.gameObject.name.Equals("steuerung_green_trigger") || hit.collider.gameObject.name.Equals("farbenrad_gruen")) 
					{
						if(pauseState == 0)
						{
							playerColorControl.colorChanged = 1;
							playerColorControl.activePlayerColor = 2;
							playerColorControl.refreshAnimationSystem = 1;

                            if(device == 0)
                            {
                                grauPos = grau_blau.position;
                                grauPos.z = -20;
                                grau_blau.position = grauPos;
                                grauPos = grau_gruen.position;
                                grauPos.z = 0;
                                grau_gruen.position = grauPos;
                                grauPos = grau_rot.position;
                                grauPos.z = -20;
                                grau_rot.position = grauPos;
                            }
						
                            if(device == 1)
                            {
                                grauPos = grau_blau_ipad.position;
                                grauPos.z = -20;
                                grau_blau_ipad.position = grauPos;
                                grauPos = grau_gruen_ipad.position;
                                grauPos.z = 0;
                                grau_gruen_ipad.position = grauPos;
                                grauPos = grau_rot_ipad.position;
                                grauPos.z = -20;
                                grau_rot_ipad.position = grauPos;
                            }
						}	
					}	
					
					//TOUCH RED BUTTON (SPRITE)
					if (hit.collider.gameObject.name.Equals("steuerung_red_trigger") || hit.collider.gameObject.name.Equals("farbenrad_rot")) 
					{
						if(pauseState == 0)
						{
							playerColorControl.colorChanged = 1;
							playerColorControl.activePlayerColor = 1;
							playerColorControl.refreshAnimationSystem = 1;
							
                            if(device == 0)
                            {
                                grauPos = grau_blau.position;
                                grauPos.z = -20;
                                grau_blau.position = grauPos;
                                grauPos = grau_gruen.position;
                                grauPos.z = -20;
                                grau_gruen.position = grauPos;
                                grauPos = grau_rot.position;
                                grauPos.z = 0;
                                grau_rot.position = grauPos;
                            }
						
                            if(device == 1)
                            {
                                grauPos = grau_blau_ipad.position;
                                grauPos.z = -20;
                                grau_blau_ipad.position = grauPos;
                                grauPos = grau_gruen_ipad.position;
                                grauPos.z = -20;
                                grau_gruen_ipad.position = grauPos;
                                grauPos = grau_rot_ipad.position;
                                grauPos.z = 0;
                                grau_rot_ipad.position = grauPos;
                            }
						}	
					}					
					
					
				}
			}
		}		
		
		
		
		//can go outside of buttons while tapping
		if(touch.phase == TouchPhase.Ended) 
		{	
			
			// Any ending touch, wherever it is, clears farbenradset so the next touch may place
			// the wheel again, and parks the wheel at x -30.
			farbenradset = false;
			Vector3 farbenradvector3 = new Vector3(-30f, 0f, -1.8f);
            farbenrad.transform.position = farbenradvector3;

            // All three grau objects of the device's set go to z -20, leaving none at z 0.
            if(device == 0)
            {
                grauPos = grau_blau.position;
                grauPos.z = -20;
                grau_blau.position = grauPos;
                grauPos = grau_gruen.position;
                grauPos.z = -20;
                grau_gruen.position = grauPos;
                grauPos = grau_rot.position;
                grauPos.z = -20;
                grau_rot.position = grauPos;
            }
						
            if(device == 1)
            {
                grauPos = grau_blau_ipad.position;
                grauPos.z = -20;
                grau_blau_ipad.position = grauPos;
                grauPos = grau_gruen_ipad.position;
                grauPos.z = -20;
                grau_gruen_ipad.position = grauPos;
                grauPos = grau_rot_ipad.position;
                grauPos.z = -20;
                grau_rot_ipad.position = grauPos;
            }
		}
	}
}
}
