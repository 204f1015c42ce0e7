/*
 * Sets up the scene once at start-up for the device kind stored in player preferences. A value of
 * 0 moves and sizes the main camera for a 960 by 640 target. A value of 1 builds animated player
 * and enemy objects, sets a 1024 by 768 camera target and spawns twenty prefab copies. It then
 * moves, rescales and re-skins existing scene objects, reading atlases from those copies and from
 * other scene sprites. Every looked-up name must belong to an active object in the scene when
 * Awake runs, and the copies must be spawned before the lookups that read their atlas.
 */
using UnityEngine;

/// <summary>
/// Unity calls Awake once per instance; all of the layout work lives there, so nothing changes
/// after the scene has started.
/// </summary>
public class ipadChanges : MonoBehaviour {
	
	/// <summary>
	/// Aspect ratio (width divided by height) of the main camera, captured once in Awake.
	/// </summary>
	private float myAspect;
	private Camera mainCamera;

	/// <summary>
	/// Layout selector read from player preferences: 0 and 1 pick a layout, and any other value
	/// leaves camera and scene untouched.
	/// </summary>
	int device;
	
	/// <summary>
	/// Unity runs Awake on the objects active at scene load before any Start, so Start methods in
	/// other scripts already see the moved camera and the spawned objects.
	/// </summary>
	private void Awake()
	{
		// PlayerPrefs.GetInt returns 0 when the key is absent, so a first run with no stored value
		// takes the 960 by 640 branch.
		device = PlayerPrefs.GetInt("deviceID");
	
		// Camera.mainCamera returns the camera tagged MainCamera; both layouts below change its
		// transform, size and pixel-perfect component.
		mainCamera = Camera.mainCamera;
		myAspect = mainCamera.aspect;
		if(device == 0)
		{		
			Debug.Log("iphone");
			// orthographicSize is half the visible height, so a size of 10 with the camera at y 10
			// shows world y from 0 to 20; the other layout uses 9.6 at y 9.6 for 0 to 19.2,
			// keeping the bottom edge at y 0 in both.
			Vector3 position = new Vector3(0,10,-10);
			mainCamera.transform.position = position;
			mainCamera.orthographicSize = 10f;
			// The camera object must already carry an exPixelPerfectCamera, since its width and
			// height are written directly.
			exPixelPerfectCamera pixelCam = mainCamera.GetComponent<exPixelPerfectCamera>();
			pixelCam.width = 960;
			pixelCam.height = 640;

		}else if(device == 1)
		{		
			Debug.Log("ipad");
			// A new GameObject starts at the world origin; the player object stays there, while
			// the enemy below is pushed to z -15.
			GameObject sprite_Player = new GameObject("sprite_player_ipad2");	
			sprite_Player.AddComponent<exSprite>();
			
			sprite_Player.AddComponent<exPixelPerfect>();
			sprite_Player.AddComponent<exSpriteAnimation>();
		 
			// Resources.Load paths are relative to a Resources folder, and a missing asset returns
			// null, which the cast passes through unchanged.
			exSpriteAnimClip run_blue_left = (exSpriteAnimClip)Resources.Load("characters_ipad2/ipad2_blue_run_left", typeof(exSpriteAnimClip));
			exSpriteAnimClip run_blue_right = (exSpriteAnimClip)Resources.Load("characters_ipad2/ipad2_blue_run_right", typeof(exSpriteAnimClip));
			
			exSpriteAnimClip jump_blue_left = (exSpriteAnimClip)Resources.Load("characters_ipad2/ipad2_blue_jump_left",   typeof(exSpriteAnimClip));
			exSpriteAnimClip jump_blue_right = (exSpriteAnimClip)Resources.Load("characters_ipad2/ipad2_blue_jump_right",   typeof(exSpriteAnimClip));
			
			
			exSpriteAnimClip run_green_left = (exSpriteAnimClip)Resources.Load("characters_ipad2/ipad2_green_run_left",   typeof(exSpriteAnimClip));
			exSpriteAnimClip run_green_right = (exSpriteAnimClip)Resources.Load("characters_ipad2/ipad2_green_run_right",   typeof(exSpriteAnimClip));
			
			exSpriteAnimClip  jump_green_right  =	(exSpriteAnimClip)Resources.Load("characters_ipad2/ipad2_green_jump_right",   typeof(exSpriteAnimClip));
			exSpriteAnimClip  jump_green_left  =	(exSpriteAnimClip)Resources.Load("characters_ipad2/ipad2_green_jump_left",   typeof(exSpriteAnimClip));
			
			
			exSpriteAnimClip run_red_left = (exSpriteAnimClip)Resources.Load("characters_ipad2/ipad2_red_run_left",   typeof(exSpriteAnimClip));
			exSpriteAnimClip run_red_right = (exSpriteAnimClip)Resources.Load("characters_ipad2/ipad2_red_run_right",   typeof(exSpriteAnimClip));
			
			exSpriteAnimClip jump_red_left = (exSpriteAnimClip)Resources.Load("characters_ipad2/ipad2_red_jump_left",   typeof(exSpriteAnimClip));
			exSpriteAnimClip jump_red_right = (exSpriteAnimClip)Resources.Load("characters_ipad2/ipad2_red_jump_right",   typeof(exSpriteAnimClip));
			
			exSpriteAnimClip die_red_right = (exSpriteAnimClip)Resources.Load("characters_ipad2/ipad2_red_die_right", typeof(exSpriteAnimClip));
			exSpriteAnimClip die_red_left = (exSpriteAnimClip)Resources.Load("characters_ipad2/ipad2_red_die_left", typeof(exSpriteAnimClip));
			
			exSpriteAnimClip die_blue_right = (exSpriteAnimClip)Resources.Load("characters_ipad2/ipad2_blue_die_right", typeof(exSpriteAnimClip));
			exSpriteAnimClip die_blue_left = (exSpriteAnimClip)Resources.Load("characters_ipad2/ipad2_blue_die_left", typeof(exSpriteAnimClip));
			
			exSpriteAnimClip die_green_right = (exSpriteAnimClip)Resources.Load("characters_ipad2/ipad2_green_die_right", typeof(exSpriteAnimClip));
			exSpriteAnimClip die_green_left = (exSpriteAnimClip)Resources.Load("characters_ipad2/ipad2_green_die_left", typeof(exSpriteAnimClip));
			
			// Eighteen clips are registered: run, jump and die, each left and right, for blue,
			// green and red.
			sprite_Player.GetComponent<exSpriteAnimation>().AddAnimation(run_blue_left);
			sprite_Player.GetComponent<exSpriteAnimation>().AddAnimation(run_blue_right);
			
			sprite_Player.GetComponent<exSpriteAnimation>().AddAnimation(jump_blue_left);
			sprite_Player.GetComponent<exSpriteAnimation>().AddAnimation(jump_blue_right);
			
			sprite_Player.GetComponent<exSpriteAnimation>().AddAnimation(run_green_left);
			sprite_Player.GetComponent<exSpriteAnimation>().AddAnimation(run_green_right);
			
			sprite_Player.GetComponent<exSpriteAnimation>().AddAnimation(jump_green_right);
			sprite_Player.GetComponent<exSpriteAnimation>().AddAnimation(jump_green_left);
			
			sprite_Player.GetComponent<exSpriteAnimation>().AddAnimation(run_red_left);
			sprite_Player.GetComponent<exSpriteAnimation>().AddAnimation(run_red_right);
			
			sprite_Player.GetComponent<exSpriteAnimation>().AddAnimation(jump_red_left);
			sprite_Player.GetComponent<exSpriteAnimation>().AddAnimation(jump_red_right);
			
			sprite_Player.GetComponent<exSpriteAnimation>().AddAnimation(die_red_right);
			sprite_Player.GetComponent<exSpriteAnimation>().AddAnimation(die_red_left);
			
			sprite_Player.GetComponent<exSpriteAnimation>().AddAnimation(die_blue_right);
			sprite_Player.GetComponent<exSpriteAnimation>().AddAnimation(die_blue_left);
			
			sprite_Player.GetComponent<exSpriteAnimation>().AddAnimation(die_green_right);
			sprite_Player.GetComponent<exSpriteAnimation>().AddAnimation(die_green_left);
			
			// The name passed here matches the file name of the clip loaded into run_red_right, so
			// the player starts in that clip.
			sprite_Player.GetComponent<exSpriteAnimation>().Play("ipad2_red_run_right");
		
			GameObject sprite_enemy = new GameObject("sprite_enemy_ipad2");		
			sprite_enemy.transform.position =  new Vector3(0,0,-15f);
			sprite_enemy.AddComponent<exSprite>();
			
			sprite_enemy.AddComponent<exPixelPerfect>();
			sprite_enemy.AddComponent<exSpriteAnimation>();
		 
			// Only the two enemy run clips are registered here, and none is started in this
			// method.
			exSpriteAnimClip run_enemy_left = (exSpriteAnimClip)Resources.Load("characters_ipad2/enemy1_run_left", typeof(exSpriteAnimClip));
			exSpriteAnimClip run_enemy_right = (exSpriteAnimClip)Resources.Load("characters_ipad2/enemy1_run_right", typeof(exSpriteAnimClip));
			
			sprite_enemy.GetComponent<exSpriteAnimation>().AddAnimation(run_enemy_left);
			sprite_enemy.GetComponent<exSpriteAnimation>().AddAnimation(run_enemy_right);
			 
			// Shifts the view 2.188 units left of the 960 by 640 layout's x of 0.
			Vector3 position = new Vector3(-2.188f,9.6f,-10f);
			mainCamera.transform.position = position;
			mainCamera.orthographicSize = 9.6f;
			exPixelPerfectCamera pixelCam = mainCamera.GetComponent<exPixelPerfectCamera>();
			// pixelWidth is an integer compared with floats, so only exact widths of 1024 or 2048
			// take the first block; a width of 1536, for example, takes the else block. Both
			// blocks set the same 1024 by 768 target and spawn the same twenty prefabs.
			if( (mainCamera.pixelWidth == 1024.0f) || (mainCamera.pixelWidth==2048.0f))
			{
				pixelCam.width = 1024;
				pixelCam.height = 768;
		
				// Each Instantiate places a copy of the prefab from a Resources folder into the
				// scene; the copies are found later by their "(Clone)" names.
				Instantiate(Resources.Load("ipad2_sprite_Block00"));
				Instantiate(Resources.Load("ipad2_sprite_Block00-2"));
				Instantiate(Resources.Load("ipad2_sprite_Block00-3"));
				Instantiate(Resources.Load("ipad2_sprite_Block00-4"));
				Instantiate(Resources.Load("ipad2_sprite_Block00-5"));
				Instantiate(Resources.Load("ipad2_sprite_Block01"));
				Instantiate(Resources.Load("ipad2_sprite_Block01-2"));
				Instantiate(Resources.Load("ipad2_sprite_Block01-3"));
				Instantiate(Resources.Load("ipad2_sprite_Block01-4"));
				Instantiate(Resources.Load("ipad2_sprite_Block01-5"));
				Instantiate(Resources.Load("ipad2_sprite_Block02"));
				Instantiate(Resources.Load("ipad2_sprite_Block02-2"));
				Instantiate(Resources.Load("ipad2_sprite_Block02-3"));
				Instantiate(Resources.Load("ipad2_sprite_Block02-4"));
				Instantiate(Resources.Load("ipad2_sprite_Block02-5"));
				Instantiate(Resources.Load("ipad2_sprite_badblock1"));
				Instantiate(Resources.Load("ipad2_sprite_badblock2"));
				Instantiate(Resources.Load("ipad2_sprite_enemy1"));
				Instantiate(Resources.Load("ipad2_sprite_special_bottom"));
				Instantiate(Resources.Load("ipad2_sprite_special_bottom2"));
				
			}else
			{// try to use resource1024 if you have not other resolutions
				
				pixelCam.width = 1024;
				pixelCam.height = 768;
				
				// Same twenty prefabs as the first block; later lookups of
				// ipad2_sprite_Block00(Clone) need at least one of these blocks to have run.
				Instantiate(Resources.Load("ipad2_sprite_Block00"));
				Instantiate(Resources.Load("ipad2_sprite_Block00-2"));
				Instantiate(Resources.Load("ipad2_sprite_Block00-3"));
				Instantiate(Resources.Load("ipad2_sprite_Block00-4"));
				Instantiate(Resources.Load("ipad2_sprite_Block00-5"));
				Instantiate(Resources.Load("ipad2_sprite_Block01"));
				Instantiate(Resources.Load("ipad2_sprite_Block01-2"));
				Instantiate(Resources.Load("ipad2_sprite_Block01-3"));
				Instantiate(Resources.Load("ipad2_sprite_Block01-4"));
				Instantiate(Resources.Load("ipad2_sprite_Block01-5"));
				Instantiate(Resources.Load("ipad2_sprite_Block02"));
				Instantiate(Resources.Load("ipad2_sprite_Block02-2"));
				Instantiate(Resources.Load("ipad2_sprite_Block02-3"));
				Instantiate(Resources.Load("ipad2_sprite_Block02-4"));
				Instantiate(Resources.Load("ipad2_sprite_Block02-5"));
				Instantiate(Resources.Load("ipad2_sprite_badblock1"));
				Instantiate(Resources.Load("ipad2_sprite_badblock2"));
				Instantiate(Resources.Load("ipad2_sprite_enemy1"));
				Instantiate(Resources.Load("ipad2_sprite_special_bottom"));
				Instantiate(Resources.Load("ipad2_sprite_special_bottom2"));
			}
			
			
		// make sprites visible
			GameObject boostButton = GameObject.Find("sprite_boost");
			
			// Vector3 is a struct, so each assignment copies the value into the transform. Reusing
			// and overwriting vector afterwards never moves the objects already placed.
			Vector3 vector = new Vector3(29.5f,8.5f,1.2283f);
			
			// position is in world space, unlike the walls below, which use localPosition relative
			// to their parent.
			boostButton.transform.position = vector;
			
			GameObject highscoreFlag = GameObject.Find("sprite_highscore");
			vector.x = 48f;
			vector.y = 8.6f;
			vector.z =-0.4f;
			highscoreFlag.transform.position = vector;
			
			GameObject wall1= GameObject.Find("seitenwand1");
			vector.x = -0.545f;
			vector.y = 2f;
			vector.z = -3.5f;
			// localPosition places each wall relative to its parent, so the two walls at x -0.545
			// and 0.47 sit just either side of that parent.
			wall1.transform.localPosition = vector;
			
			GameObject wall2 = GameObject.Find("seitenwand2");
			vector.x = 0.47f;
			vector.y = 2f;
			vector.z = -3.5f;
			wall2.transform.localPosition = vector;
			
			GameObject pauseButton = GameObject.Find("sprite_pause");
			vector.x = 25f;
			vector.y = 8.5f;
			vector.z = 1.2912f;
			pauseButton.transform.position = vector;
			
			GameObject frame1 = GameObject.Find("_rahmen1");
			vector.x = 59.85f;
			vector.y = 0f;
			vector.z = 1f;
			frame1.transform.position = vector;
			
			GameObject frame2 = GameObject.Find("_rahmen2");
			vector.x = 13.21f;
			vector.y = 0f;
			vector.z = 3f;
			frame2.transform.position = vector;
			
			GameObject jump_button = GameObject.Find("steuerung_jump2");
			
			vector.x = 36.43f;
			vector.y = 0;
			vector.z = 6.975f;
			// The jump area is placed before the reused vector is overwritten with its scale
			// values.
			jump_button.transform.position = vector;
			vector.x = 30.37f;
			vector.y = 20f;
			vector.z = 10f;
			// The same vector is reused here as a scale. The jump area is stretched to 30.37
			// by 20, while the colour button below is halved to 0.5.
			jump_button.transform.localScale = vector;
			
			GameObject green_button = GameObject.Find("sprite_rightbar");
			
			vector.x = 48.51f;
			vector.y = -5.5f;
			vector.z = 2.343602f;
			// The colour button moves first, then gets the 0.5 scale from the reused vector.
			green_button.transform.position = vector;
			vector.x = 0.5f;
			vector.y = 0.5f;
			vector.z = 1;
			green_button.transform.localScale = vector;
			
			// The index is looked up in the atlas of sprite_badblock_1, and the same atlas is
			// passed to SetSprite so that index refers to the right sheet.
			int spriteIndex = GameObject.Find("sprite_badblock_1").GetComponent<exSprite>().atlas.GetIndexByName("hs_ipad2_color_change_button_v10");
			green_button.GetComponent<exSprite>().SetSprite(GameObject.Find("sprite_badblock_1").GetComponent<exSprite>().atlas,spriteIndex);
			
			GameObject red_sprite = GameObject.Find("steuerung_red_trigger");
			
			// The three colour triggers share x 49.17, z and a 3.37 by 2.57 scale and are stacked
			// downward at y -2.81, -5.53 and -8.28, steps of 2.72 and 2.75.
			vector.x = 49.17f;
			vector.y = -2.8100f;
			vector.z = -0.4433329f;
			red_sprite.transform.position = vector;
			vector.x = 3.37f;
			vector.y = 2.57f;
			vector.z = 1f;
			red_sprite.transform.localScale = vector;
			
			GameObject green_sprite = GameObject.Find("steuerung_green_trigger");
			
			vector.x = 49.17f;
			vector.y = -5.53f;
			vector.z = -0.4433329f;
			green_sprite.transform.position = vector;
			vector.x = 3.37f;
			vector.y = 2.57f;
			vector.z = 1f;
			green_sprite.transform.localScale = vector;
			
			GameObject blue_sprite = GameObject.Find("steuerung_blue_trigger");
			
			vector.x = 49.17f;
			vector.y = -8.28f;
			vector.z = -0.4433329f;
			blue_sprite.transform.position = vector;
			vector.x = 3.37f;
			vector.y = 2.57f;
			vector.z = 1f;
			blue_sprite.transform.localScale = vector;
			
			// Instantiate appends "(Clone)" to the prefab name, so this lookup only succeeds after
			// the spawning above; sprite_boden takes its new sprite from that copy's atlas.
			spriteIndex = GameObject.Find("ipad2_sprite_Block00(Clone)").GetComponent<exSprite>().atlas.GetIndexByName("hs_ipad2_plattform_oneway_v8");
			GameObject block_0 = GameObject.Find("sprite_boden");
			block_0.GetComponent<exSprite>().SetSprite(GameObject.Find("ipad2_sprite_Block00(Clone)").GetComponent<exSprite>().atlas,spriteIndex);
			
			
			Transform wave_1 = GameObject.Find("wave1").transform;
			
			// Both indices come from the same atlas that SetSprite receives below.
			int spriteIndex2 = GameObject.Find("ipad2_sprite_Block00(Clone)").GetComponent<exSprite>().atlas.GetIndexByName("hs_wave_pattern_mid_v2");
			int spriteIndex3 = GameObject.Find("ipad2_sprite_Block00(Clone)").GetComponent<exSprite>().atlas.GetIndexByName("hs_wave_pattern_top_v2");
			// Enumerating a Transform visits only its direct children; grandchildren and children
			// with other names keep their sprites.
			foreach(Transform child in wave_1)
			{
    			// Names must match exactly, since Equals is case-sensitive.
    			if(child.gameObject.name.Equals("wave_pattern")){
					child.GetComponent<exSprite>().SetSprite(GameObject.Find("ipad2_sprite_Block00(Clone)").GetComponent<exSprite>().atlas,spriteIndex2);
				}
				if(child.gameObject.name.Equals("wave_top")){
					child.GetComponent<exSprite>().SetSprite(GameObject.Find("ipad2_sprite_Block00(Clone)").GetComponent<exSprite>().atlas,spriteIndex3);
				}
			}
			
			
			Transform wave_2 = GameObject.Find("wave2").transform;
			
			// Same two sprite names as for wave1, so all three wave groups get identical mid and
			// top art.
			spriteIndex2 = GameObject.Find("ipad2_sprite_Block00(Clone)").GetComponent<exSprite>().atlas.GetIndexByName("hs_wave_pattern_mid_v2");
			spriteIndex3 = GameObject.Find("ipad2_sprite_Block00(Clone)").GetComponent<exSprite>().atlas.GetIndexByName("hs_wave_pattern_top_v2");
			foreach(Transform child in wave_2)
			{
    			if(child.gameObject.name.Equals("wave_pattern")){
					child.GetComponent<exSprite>().SetSprite(GameObject.Find("ipad2_sprite_Block00(Clone)").GetComponent<exSprite>().atlas,spriteIndex2);
				}
				if(child.gameObject.name.Equals("wave_top")){
					child.GetComponent<exSprite>().SetSprite(GameObject.Find("ipad2_sprite_Block00(Clone)").GetComponent<exSprite>().atlas,spriteIndex3);
				}
			}
			
			Transform wave_3 = GameObject.Find("wave3").transform;
			
			// wave3 repeats the wave1 pass with the same atlas and names.
			spriteIndex2 = GameObject.Find("ipad2_sprite_Block00(Clone)").GetComponent<exSprite>().atlas.GetIndexByName("hs_wave_pattern_mid_v2");
			spriteIndex3 = GameObject.Find("ipad2_sprite_Block00(Clone)").GetComponent<exSprite>().atlas.GetIndexByName("hs_wave_pattern_top_v2");
			foreach(Transform child in wave_3)
			{
    			// Only children named wave_pattern get the mid sprite.
    			if(child.gameObject.name.Equals("wave_pattern")){
					child.GetComponent<exSprite>().SetSprite(GameObject.Find("ipad2_sprite_Block00(Clone)").GetComponent<exSprite>().atlas,spriteIndex2);
				}
				// Only children named wave_top get the top sprite; a child matches at most one of
				// these two checks.
				if(child.gameObject.name.Equals("wave_top")){
					child.GetComponent<exSprite>().SetSprite(GameObject.Find("ipad2_sprite_Block00(Clone)").GetComponent<exSprite>().atlas,spriteIndex3);
				}
			}
			
		}
		
	}	
}
