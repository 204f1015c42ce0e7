/*
 * Tracks which of three colours the player has, makes only platforms of that colour solid, and
 * picks the sprite animation clip that matches colour, movement and device. It shares public
 * static flags with the rest of the game: colorChanged, refreshAnimationSystem and
 * playerChangedColor ask for work, and Update does that work once and then clears them. Start must
 * run first, because it finds the scene objects named AchievementManager, Player, RowSpawner and
 * the device's sprite. After that, each Update moves the sprite onto the player. It replays the
 * animation only on request and rewrites the platform colliders only on the frame a colour change
 * is flagged.
 */
using UnityEngine;

public class playerColorControl : MonoBehaviour
{
	
	/// <summary>
	/// Starts at 0 until Start sets it to 1; a value outside 1 to 3 matches no branch, so neither
	/// the clip nor any collider changes.
	/// </summary>
	public static int activePlayerColor = 0; 
	
	private AchievementManager achievementManager;
	
	private GameObject thePlayer;
	
	/// <summary>
	/// When this is 1, the next Update calls AnimationSystem once, so the clip is not restarted
	/// every frame.
	/// </summary>
	public static int refreshAnimationSystem;

	public bool goingUp;
	
	/// <summary>
	/// Read from the "deviceID" preference: 0 selects the "sprite_Player" object and plain clip
	/// names, 1 selects "sprite_player_ipad2" and the "ipad2_" clip names.
	/// </summary>
	private int device;
	
	private GameObject spriteplayer;
	private exSpriteAnimation playerAnimation;
	
	private Transform playerTrans;
	private Transform spriteplayerTrans;
	
	public static bool dead2;
	/// <summary>
	/// A 1 here asks for a single pass over the platform colliders, and Update resets it to 0 at
	/// the end of the same frame.
	/// </summary>
	public static int colorChangeCounter;
	/// <summary>
	/// When true, the next Update adds rainbow progress and resets this_color_suits_me, then clears
	/// it.
	/// </summary>
	public static bool playerChangedColor;
	public static int colorChanged;
	
	private Achievement rainbow;
	private Achievement this_color_suits_me;
	private Achievement little_red_shifter;
	private Achievement little_green_shifter;
	private Achievement little_chameleon;
	private Achievement chameleon;
	private Achievement little_blue_shifter;
	
	private RowSpawnerScript rowSpawnerScript;
	
	void Start ()
	{
		dead2 = false;
		
		// The achievements are fetched once by their numbers and kept for the progress updates in
		// Update.
		achievementManager = GameObject.Find("AchievementManager").GetComponent<AchievementManager>();
		rainbow = achievementManager.GetAchievementByNumber(15);
		this_color_suits_me = achievementManager.GetAchievementByNumber(10);
		little_red_shifter = achievementManager.GetAchievementByNumber(2);
		little_green_shifter = achievementManager.GetAchievementByNumber(3);
		little_chameleon = achievementManager.GetAchievementByNumber(11);
		chameleon = achievementManager.GetAchievementByNumber(12);
		little_blue_shifter = achievementManager.GetAchievementByNumber(17);
		
		thePlayer = GameObject.Find("Player");
		device = PlayerPrefs.GetInt("deviceID");
		
		rowSpawnerScript = GameObject.Find("RowSpawner").GetComponent<RowSpawnerScript>();
		
		if(device == 0) {
			spriteplayer = GameObject.Find("sprite_Player");
		} else if(device == 1) {
			spriteplayer = GameObject.Find("sprite_player_ipad2");
		} else {
			Debug.Log("error: device is -1. check ipadchanges status");	
		}
		
		playerTrans = thePlayer.transform;
		spriteplayerTrans = spriteplayer.transform;
		playerAnimation = spriteplayer.GetComponent<exSpriteAnimation>();
	
		activePlayerColor = 1; // [ 1 = red, 2 = green, 3 = blue ]
		goingUp = true;
		
		// Setting both flags makes the first Update apply red's platform rules and choose the
		// first clip.
		colorChanged = 1;
		refreshAnimationSystem = 1;
		
		// Every platform starts solid; the first Update then turns the green and blue lists into
		// triggers.
		foreach (Transform platform in rowSpawnerScript.platformsRed) {
			platform.gameObject.collider.isTrigger = false;
		}
		foreach (Transform platform in rowSpawnerScript.platformsGreen) {
			platform.gameObject.collider.isTrigger = false;
		}
		foreach (Transform platform in rowSpawnerScript.platformsBlue) {
			platform.gameObject.collider.isTrigger = false;
		}
	}
	
	void AnimationSystem ()
	{
		// The clip name is built from airborne state, direction (2 right, 1 left), colour and
		// device; for example grounded, direction 2, colour 2 and device 1 plays
		// "ipad2_green_run_right". When dead2 is set or the direction is another value, no clip is
		// played.
		if(PlayerScript.grounded && !dead2) { // stand and run
			if(PlayerScript.myMoveDirection == 2) {
				if(activePlayerColor == 1) {
					if(device == 0) {
						playerAnimation.Play("red_run_right");
					} else if(device == 1) {
						playerAnimation.Play("ipad2_red_run_right");
					}
				}
				if(activePlayerColor == 2) {
					if(device == 0) {
						playerAnimation.Play("green_run_right");
					} else if(device == 1) {
						playerAnimation.Play("ipad2_green_run_right");
					}
				}
				if(activePlayerColor == 3) {
					if(device == 0) {
						playerAnimation.Play("blue_run_right");
					} else if(device == 1) {
						playerAnimation.Play("ipad2_blue_run_right");
					}
				}
			}
			if(PlayerScript.myMoveDirection == 1) {
				if(activePlayerColor == 1) {
					if(device == 0) {
						playerAnimation.Play("red_run_left");
					} else if(device == 1) {
						playerAnimation.Play("ipad2_red_run_left");
					}
				}
				if(activePlayerColor == 2) {
					if(device == 0) {
						playerAnimation.Play("green_run_left");
					} else if(device == 1) {
						playerAnimation.Play("ipad2_green_run_left");
					}
				}
				if(activePlayerColor == 3) {
					if(device == 0) {
						playerAnimation.Play("blue_run_left");
					} else if(device == 1) {
						playerAnimation.Play("ipad2_blue_run_left");
					}
				}
			}
		} else if(!PlayerScript.grounded && !dead2) { // jump in the air
			if(PlayerScript.myMoveDirection == 2) {
				if(activePlayerColor == 1) {
					if(device == 0) {
						playerAnimation.Play("red_jump_right");
					} else if(device == 1) {
						playerAnimation.Play("ipad2_red_jump_right");
					}
				}
				if(activePlayerColor == 2) {
					if(device == 0) {
						playerAnimation.Play("green_jump_right");
					} else if(device == 1) {
						playerAnimation.Play("ipad2_green_jump_right");
					}
				}
				if(activePlayerColor == 3) {
					if(device == 0) {
						playerAnimation.Play("blue_jump_right");
					} else if(device == 1) {
						playerAnimation.Play("ipad2_blue_jump_right");
					}
				}
			}
			else if(PlayerScript.myMoveDirection == 1) {
				if(activePlayerColor == 1) {
					if(device == 0) {
						playerAnimation.Play("red_jump_left");
					} else if(device == 1) {
						playerAnimation.Play("ipad2_red_jump_left");
					}
				}
				if(activePlayerColor == 2) {
					if(device == 0) {
						playerAnimation.Play("green_jump_left");
					} else if(device == 1) {
						playerAnimation.Play("ipad2_green_jump_left");
					}
				}
				if(activePlayerColor == 3) {
					if(device == 0) {
						playerAnimation.Play("blue_jump_left");
					} else if(device == 1) {
						playerAnimation.Play("ipad2_blue_jump_left");
					}
				}
			}
		}
		// Clearing the flag here means a call that came from Update leaves nothing pending for the
		// next frame.
		refreshAnimationSystem = 0;
	}
	
	void Update ()
	{
		// refresh position of second player sprite
		
		spriteplayerTrans.position = playerTrans.position;
		
		// Animation changes only when asked for, so a running clip keeps playing between requests.
		if(refreshAnimationSystem == 1) {
			AnimationSystem();
			refreshAnimationSystem = 0;
		}
		
		// REDDDDDDDDDDD
		
		if(activePlayerColor == 1 && colorChanged == 1) {
			// Color (red)
			if(rowSpawnerScript.platformsRed.Count > 0) {
				// Platforms of the active colour are solid. One named "blocked" stays solid only
				// if the player is grounded, and becomes a trigger the player passes through while
				// airborne. Because this pass runs only on the flagged frame, that state keeps the
				// grounded value from that frame.
				foreach (Transform platform in rowSpawnerScript.platformsRed) {
					if (platform != null) {
						GameObject plat = platform.gameObject;
		
						if(!plat.name.Equals("blocked")) {
							plat.collider.isTrigger = false;
						} else {
							if(PlayerScript.grounded) {
								plat.collider.isTrigger = false;
							} else {
								plat.collider.isTrigger = true;
							}
						}
					}
				}
			}
			if(rowSpawnerScript.platformsGreen.Count > 0) {
				// Platforms of the other colours become triggers, so the player falls or jumps
				// through them.
				foreach (Transform platform in rowSpawnerScript.platformsGreen) {
					if (platform != null) {
						GameObject plat = platform.gameObject;
		
						plat.collider.isTrigger = true;
					}
				}
			}
			if(rowSpawnerScript.platformsBlue.Count > 0) {
				foreach (Transform platform in rowSpawnerScript.platformsBlue) {
					if (platform != null) {
						GameObject plat = platform.gameObject;
		
						plat.collider.isTrigger = true;
					}
				}
			}
		
		// GREENNNNNNNN
		
		} else if(activePlayerColor == 2 && colorChanged == 1) {
			// Color (green)
			if(rowSpawnerScript.platformsGreen.Count > 0) {
				// Same rule as for red, with green as the solid colour.
				foreach (Transform platform in rowSpawnerScript.platformsGreen) {
					if (platform != null) {
						GameObject plat = platform.gameObject;
		
						if(!plat.name.Equals("blocked")) {
							plat.collider.isTrigger = false;
						} else {
							if(PlayerScript.grounded) {
								plat.collider.isTrigger = false;
							} else {
								plat.collider.isTrigger = true;
							}
						}
					}
				}
			}
			// Red and blue become passable while green is active.
			if(rowSpawnerScript.platformsRed.Count > 0) {
				foreach (Transform platform in rowSpawnerScript.platformsRed) {
					if (platform != null) {
						GameObject plat = platform.gameObject;
		
						plat.collider.isTrigger = true;
					}
				}
			}
			if(rowSpawnerScript.platformsBlue.Count > 0) {
				foreach (Transform platform in rowSpawnerScript.platformsBlue) {
					if (platform != null) {
						GameObject plat = platform.gameObject;
		
						plat.collider.isTrigger = true;
					}
				}
			}
		
		// BLUUUUUUUUU
		
		} else if(activePlayerColor == 3 && colorChanged == 1) {
			// Color (blue)
			if(rowSpawnerScript.platformsBlue.Count > 0) {
				// Same rule again with blue as the solid colour.
				foreach (Transform platform in rowSpawnerScript.platformsBlue) {
					if (platform != null) {
						GameObject plat = platform.gameObject;
		
						if(!plat.name.Equals("blocked")) {
							plat.collider.isTrigger = false;
						} else {
							if(PlayerScript.grounded) {
								plat.collider.isTrigger = false;
							} else {
								plat.collider.isTrigger = true;
							}
						}
					}
				}
			}
			// Red and green become passable while blue is active.
			if(rowSpawnerScript.platformsRed.Count > 0) {
				foreach (Transform platform in rowSpawnerScript.platformsRed) {
					if (platform != null) {
						GameObject plat = platform.gameObject;
		
						plat.collider.isTrigger = true;
					}
				}
			}
			if(rowSpawnerScript.platformsGreen.Count > 0) {
				foreach (Transform platform in rowSpawnerScript.platformsGreen) {
					if (platform != null) {
						GameObject plat = platform.gameObject;
		
						plat.collider.isTrigger = true;
					}
				}
			}
		}
		
		// Each flagged change adds 1 to rainbow and sets this_color_suits_me back to 0;
		// achievements already earned are left alone.
		if(playerChangedColor) {
			if(!rainbow.earned) {
				achievementManager.AddProgressToAchievement(rainbow, 1);
			}
			if(!this_color_suits_me.earned) {
				achievementManager.SetProgressToAchievement(this_color_suits_me, 0);
			}
		}
		
		// Both requests are consumed here, so the platform pass and the achievement update happen
		// once per change.
		colorChanged = 0;
		playerChangedColor = false;
	}
}
