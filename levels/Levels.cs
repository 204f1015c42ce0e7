/*
 * Creates the objects of each level by name. Build picks one builder per known level. Each builder
 * makes its objects through the small helpers below, then adds the scripts, mostly on the camera
 * or on the object that holds their data. Obj places a bare root object; Image adds a Renderer;
 * Box scales an object to a size and adds a Collider; Button is a Box one unit deep with a
 * Renderer; Template, Cache and Clips build on these. The engine's LoadLevelNow destroys the old
 * level's root objects and then calls its level builder with the name; every camera here sits at z
 * -10.
 */
using UnityEngine;

/// <summary>
/// Builds the levels (Unity scenes) the scripts load by name, in plain placeholder form: only the
/// objects the scripts look up, each script on the object its lookups point to. Start runs in the
/// order the scripts are added, so a script is added after those whose Start it relies on.
/// </summary>
public static class Levels
{
	/// <summary>
	/// The level built at start; it holds only the camera and the scripts on it.
	/// </summary>
	public const string FIRST = "entry";

	public static void Build(string level)
	{
		switch (level)
		{
		case "entry":
			entry();
			break;
		case "MainMenu":
			MainMenu();
			break;
		case "settings_menu":
			settings_menu();
			break;
		case "HighScores":
			HighScores();
			break;
		case "basic_scene":
			basic_scene();
			break;
		// Names must match exactly, case included; any other name only logs a line, so that level
		// gets no objects at all.
		default:
			Debug.Log("no level " + level);
			break;
		}
	}

	static void entry()
	{
		GameObject cam = MainCamera(0, 0, 10);
		cam.AddComponent<entryScript>();
		cam.AddComponent<deviceCheck>();
		cam.AddComponent<gamecenter_login>();
		cam.AddComponent<NOTES>();
	}

	static void MainMenu()
	{
		GameObject cam = MainCamera(0, 0, 10);
		// background_language at z 4 lies nearer the camera at z -10 than background at z 5, so it
		// is the one in front.
		Image("background", 0, 0, 5);
		Image("background_language", 0, 0, 4);
		// x 38.3 lies outside the view of this size-10 camera at x 0, whose half-width is 13.3 at
		// 4:3 and 17.8 at 16:9.
		GameObject loading = Image("loadingscreen", 38.3f, -4, -8.43f);
		// The toggle travels with the help overlay: parked with it, in view when it shows.
		Button("helpscreentoggle", 50.3f, 6, -8.93f, 4, 2).transform.parent = loading.transform;
		Cache("loadingCache");
		Cache("helpscreen1Cache");
		Cache("helpscreen2Cache");
		// The three buttons along y -7 sit 9 apart and are 5 wide, spanning x -11.5..-6.5,
		// -2.5..2.5 and 6.5..11.5, so gaps of 4 keep them apart; playbutton above spans y
		// -2.5..0.5.
		Button("neu_settings", -9, -7, -1, 5, 2);
		Button("neu_scores", 0, -7, -1, 5, 2);
		Button("neu_help", 9, -7, -1, 5, 2).AddComponent<Rotate>();
		Button("playbutton", 0, -1, -1, 6, 3);
		Obj("testscript", 0, 4.1f, -3.5f).AddComponent<testscript>();
		// Added last, once every object of the menu exists.
		cam.AddComponent<mainmenucontrol>();
	}

	static void settings_menu()
	{
		GameObject cam = MainCamera(0, 0, 10);
		Image("Cube", 0, 0, 5);
		Button("back_to_menu", -9, -8, -1, 5, 2);
		// The right column steps 3 down with height 2, giving y 1..3, -2..0 and -5..-3 with a gap
		// of 1 between them; the top row at y 8 steps 5 with width 4, also leaving a gap of 1.
		Button("colorwheel", 6, 2, -1, 4, 2);
		Button("musiconoff", 6, -1, -1, 4, 2);
		Button("soundonoff", 6, -4, -1, 4, 2);
		Button("playagain", -10, 8, -1, 4, 2);
		Button("Achievments", -5, 8, -1, 4, 2);
		Button("Highscore", 0, 8, -1, 4, 2);
		musicControl music = Obj("musicControl", 0, 0, 0).AddComponent<musicControl>();
		// Named makes a new Material on each call, so the three controls hold six distinct
		// materials, alike only in their names ON and OFF.
		music.ON = Named("ON");
		music.OFF = Named("OFF");
		soundControl sound = Obj("soundControl", 0, 0, 0).AddComponent<soundControl>();
		sound.ON = Named("ON");
		sound.OFF = Named("OFF");
		colorWheelControl wheel = Obj("colorWheelControl", 0, 0, 0).AddComponent<colorWheelControl>();
		wheel.ON = Named("ON");
		wheel.OFF = Named("OFF");
		cam.AddComponent<settingsmenucontrol>();
	}

	static void HighScores()
	{
		GameObject cam = MainCamera(0, 0, 10);
		cam.AddComponent<exPixelPerfectCamera>();
		cam.AddComponent<highscoremenucontrol>();
		Obj("HighScoreManager", 0, 0, 0).AddComponent<HighScoreManager>();
		Obj("menu", 0, 0, 0).AddComponent<menu>();
		for (int i = 1; i <= 5; i++)
		{
			// i runs from 1 to 5 and y is 8 - 2.5i, so row 1 sits at y 5.5 and row 5 at y -4.5;
			// names sit at x -6 and scores at x 4, named sprite_Text_01_Name up to
			// sprite_Text_05_Score.
			Obj("sprite_Text_0" + i + "_Name", -6, 8 - 2.5f * i, -1).AddComponent<exSpriteFont>();
			Obj("sprite_Text_0" + i + "_Score", 4, 8 - 2.5f * i, -1).AddComponent<exSpriteFont>();
		}
		Image("Cube", 0, 0, 5);
		Image("background_language", 0, 0, 4);
		// Carries no component, only its name and position.
		Obj("textbox", 0, 8, -1);
		// Placed so that a finger lifting in the level a button loads touches none of its buttons.
		Button("playagain", -12, -9, -1, 4, 2);
		Button("Achievments", -3, -9, -1, 4, 2);
		Button("Highscore", 3, -9, -1, 4, 2);
		Button("back_to_menu", 9, -9, -1, 4, 2);
		Button("colorwheel", 12, 8, -1, 4, 2);
	}

	static void basic_scene()
	{
		// Raised to y 10, so with size 10 it frames y 0 to 20, with the floor at y 0 on its bottom
		// edge.
		GameObject cam = MainCamera(0, 10, 10);
		cam.AddComponent<exPixelPerfectCamera>();
		cam.AddComponent<camMovement>();
		cam.AddComponent<PlayerPrefsScript>();
		cam.AddComponent<Log>();
		// Both side objects become children of the camera, 15.5 to its left and 14.5 to its right,
		// and follow its moves.
		Obj("seitenwand1", -15.5f, 10, -3.5f).transform.parent = cam.transform;
		Obj("seitenwand2", 14.5f, 10, -3.5f).transform.parent = cam.transform;

		// The HUD: a second camera framing x 21..51, y -10.23..9.69, as touchEvents maps the wheel.
		GameObject hud = Obj("steuerung_cam", 36, -0.27f, -10);
		hud.AddComponent<Camera>().orthographicSize = 9.96f;
		hud.AddComponent<touchEvents>();
		hud.AddComponent<pausemenucontrol>();
		// Its box spans x 21.245..51.615 and y -10..10, about the whole HUD frame, so it overlaps
		// each colour trigger; the triggers sit at z -0.44, nearer the HUD camera at z -10 than
		// its 6.975.
		Button("steuerung_jump2", 36.43f, 0, 6.975f, 30.37f, 20);
		// colours and triggers are read by one index, so rot goes with red, gruen with green and
		// blau with blue. The rows step 2.73 down from y -2.81, then to -5.54 and -8.27, and a
		// trigger's height of 2.57 leaves 0.16 between rows.
		string[] colours = { "rot", "gruen", "blau" };
		string[] triggers = { "red", "green", "blue" };
		for (int i = 0; i < 3; i++)
		{
			Button("steuerung_" + triggers[i] + "_trigger", 49.17f, -2.81f - 2.73f * i, -0.44f, 3.37f, 2.57f);
			Image(colours[i] + "_grau", 49.17f, -2.81f - 2.73f * i, -20);
			Image(colours[i] + "_grau_ipad", 49.17f, -2.81f - 2.73f * i, -20);
		}
		Clips(Button("sprite_boost", 29.5f, 8.5f, 1.23f, 3, 2), "boost_button_singlespeed", "boost_button_doublespeed").gameObject.AddComponent<exSprite>();
		Button("sprite_pause", 25, 8.5f, 1.29f, 2, 2).AddComponent<exSprite>();
		Obj("sprite_highscore", 48, 8.6f, -0.4f).AddComponent<exSpriteFont>();
		Obj("sprite_rightbar", 48.51f, -5.5f, 2.34f).AddComponent<exSprite>();
		Image("_rahmen1", 59.85f, 0, 1);
		Image("_rahmen2", 13.21f, 0, 3);
		// The wheel and its buttons span x -34..-26, left of the main camera's frame at any aspect
		// up to 16:9; as the wheel's children, the buttons move with it.
		GameObject wheel = Obj("farbenrad", -30, 0, -1.8f);
		Button("farbenrad_rot", -33, 2.5f, -1.8f, 2, 2).transform.parent = wheel.transform;
		Button("farbenrad_gruen", -30, 3.5f, -1.8f, 2, 2).transform.parent = wheel.transform;
		Button("farbenrad_blau", -27, 2.5f, -1.8f, 2, 2).transform.parent = wheel.transform;
		GameObject pause = Image("pause_menu", 72, -3.85f, -1);
		// The buttons sit 7 apart and are 5 wide, leaving gaps of 2; like the menu at x 72, they
		// lie right of the HUD frame, which ends at x 51.
		Button("resume_button", 65, -7, -2, 5, 2).transform.parent = pause.transform;
		Button("newgame_button", 72, -7, -2, 5, 2).transform.parent = pause.transform;
		Button("mainmenu_button", 79, -7, -2, 5, 2).transform.parent = pause.transform;
		// The caption of the pause and help pages travels with them.
		Image("background_language", 72, 5, -1.5f).transform.parent = pause.transform;

		// The achievements: their table, the banner and the unlock bar.
		GameObject achievements = Obj("AchievementManager", 0, 0, 0);
		// The manager and the unlock bar controller share this object, and the table is assigned
		// before any Start can run.
		achievements.AddComponent<AchievementManager>().Achievements = AchievementTable();
		achievements.AddComponent<AchievmentUnlockBarControler>();
		Obj("AchievementEarned", 100, 9, -1);
		// The name rides on the bar, which the unlock bar controller moves into view and back.
		GameObject bar = Obj("AchievmentUnlockedBar", 34, -13, 0.633f);
		// The bar and the name start at y -13, below both frames (main y 0..20, HUD -10.23..9.69);
		// the name at z 0.5 lies 0.133 nearer the cameras than the bar.
		GameObject nameTag = Obj("AchievmentName", 34, -13, 0.5f);
		nameTag.transform.parent = bar.transform;
		nameTag.AddComponent<TextMesh>();
		Obj("achievement_badge", 36, 0, -3).AddComponent<achievementunlocked>();

		// The climber: turned upside down so that its relative force pulls it down.
		GameObject player = Box("Player", -2.19f, 1.25f, 0, 1, 1.5f, 1);
		player.transform.rotation = Quaternion.Euler(0, 0, 180);
		Rigidbody body = player.AddComponent<Rigidbody>();
		body.mass = 8;
		body.useGravity = false;
		player.AddComponent<ConstantForce>();
		// speed is set as soon as AddComponent returns, so it holds 10 by the time Start runs in a
		// later frame.
		player.AddComponent<PlayerScript>().speed = 10;
		player.AddComponent<SoundManager>();
		player.AddComponent<playerColorControl>();
		player.AddComponent<PlayerDies>();
		// Eighteen clips: red, green and blue, each with run, jump and die, each facing right and
		// left. The sprite sits at the player's start, at z -1, in front of it.
		Clips(Obj("sprite_Player", -2.19f, 1.25f, -1), "red_run_right", "red_run_left", "red_jump_right", "red_jump_left", "red_die_right", "red_die_left",
			"green_run_right", "green_run_left", "green_jump_right", "green_jump_left", "green_die_right", "green_die_left",
			"blue_run_right", "blue_run_left", "blue_jump_right", "blue_jump_left", "blue_die_right", "blue_die_left").gameObject.AddComponent<exSprite>();

		// Width 25 around x -2.19 spans x -14.69..10.31, exactly between the inner faces of the
		// two 1-wide walls, which rise from y -10 to 30.
		Box("Boden", -2.19f, 0, 0, 25, 1, 2);
		Obj("sprite_boden", 0, 0, -1).AddComponent<exSprite>();
		Box("Wand_links", -15.19f, 10, 0, 1, 40, 4);
		Box("Wand_rechts", 10.81f, 10, 0, 1, 40, 4);
		// 40 wide at y -10, so it lies below the main frame's bottom edge at y 0 and is wider than
		// the walls' span.
		Box("deathbar", -2.19f, -10, 0, 40, 1, 4).AddComponent<deathbarScript>();
		Obj("bruteforce", -2.22f, -100, 0);
		Obj("block_enforcer", -2.22f, -100, -0.5f);
		// y 30 is the top of the walls.
		Obj("RowSpawner", 0, 30, 0).AddComponent<RowSpawnerScript>();

		// The spawner's templates, parked off play.
		string[] tags = { "red", "green", "blue" };
		// c gives the tag and the second digit; n gives the width 5n and the suffix. For example,
		// c 1 and n 3 give Block01-3, 15 wide, tagged green, with sprite_Block01-3, while n 1 has
		// no suffix (Block01). The loops make fifteen templates, 5 to 25 wide.
		for (int c = 0; c < 3; c++)
			for (int n = 1; n <= 5; n++)
			{
				string name = "Block0" + c + (n > 1 ? "-" + n : "");
				Template(name, 5 * n, 2, 1, tags[c]).AddComponent<BlockJuicerScript>();
				Obj("sprite_" + name, 1000, -1000, -1.2f).AddComponent<exSprite>();
			}
		Template("Special_Bottom", 25, 1, 2, "Untagged");
		Template("Special_Bottom2", 25, 1, 2, "Untagged").AddComponent<special2Trigger>();
		Template("badblock_1", 5, 2, 1, "bad");
		Template("badblock_2", 5, 2, 1, "bad");
		foreach (string sprite in new[] { "special_bottom", "special_bottom2", "sprite_badblock_1", "sprite_badblock_2" })
			Obj(sprite, 1000, -1000, -1.2f).AddComponent<exSprite>();
		// The monster and the force field are parked at x 2000 and 3000, apart from the templates
		// at x 1000; the monster's collider is a trigger and its body has gravity off.
		GameObject monster = Box("Monster", 2000, -1000, 0, 2, 2, 1);
		monster.collider.isTrigger = true;
		monster.AddComponent<Rigidbody>().useGravity = false;
		Clips(Obj("sprite_enemy1", 2000, -1000, -1.2f), "enemy1_run_left", "enemy1_run_right").gameObject.AddComponent<exSprite>();
		Box("ForceField", 3000, -1000, 0, 5, 1, 2).AddComponent<ForceFieldScript>();

		// The backgrounds behind and the waves in front.
		for (int i = 1; i <= 5; i++) Cache("bg" + i + "Cache");
		// background2 sits 32 above background1, both at z 20 behind everything; only background1
		// carries the scripts.
		GameObject background = Image("background1", 0, 10, 20);
		Image("background2", 0, 42, 20);
		background.AddComponent<background_change_texture>();
		background.AddComponent<background_movement_helper>();
		// Wave i sits at z -2 - 0.5i, that is -2.5, -3 and -3.5, each with its pattern and top as
		// children one unit apart in y.
		for (int i = 1; i <= 3; i++)
		{
			GameObject wave = Obj("wave" + i, -2.19f, 1, -2 - 0.5f * i);
			Obj("wave_pattern", -2.19f, 1, -2 - 0.5f * i).transform.parent = wave.transform;
			Obj("wave_top", -2.19f, 2, -2 - 0.5f * i).transform.parent = wave.transform;
			wave.AddComponent<background_movement>();
			// Enumerating the wave's transform visits its two children, so the pattern and the top
			// get an exSprite while the wave holds only background_movement.
			foreach (Transform part in wave.transform) part.gameObject.AddComponent<exSprite>();
		}
		// Only wave1 gets wavemover; it is looked up by its name, which is unique in this level.
		GameObject.Find("wave1").AddComponent<wavemover>();

		Obj("ipadChanges", 0, 0, 0).AddComponent<ipadChanges>();
		// Last, so that its intro pause outlasts the Start of touchEvents and PlayerScript.
		cam.AddComponent<texturenzuweisung>();
	}

	/// <summary>gameCenterID: name, nameInPlayerPrefs, target, dontSaveProgress.</summary>
	static Achievement[] AchievementTable()
	{
		// Twenty entries with gameCenterID 2 to 21, each used once; eight of them (IDs 4 to 7, 9,
		// 10, 13 and 15) set dontSaveProgress.
		return new[] {
			Achievement(2, "Little Red Shifter", "little_red_shifter", 25, false),
			Achievement(3, "Little Green Shifter", "little_green_shifter", 25, false),
			Achievement(4, "Noone likes the left Wall", "noone_likes_left", 60, true),
			Achievement(5, "Can't touch this", "cant_touch_this", 60, true),
			Achievement(6, "Who needs walls anyways?", "who_needs_walls", 30, true),
			Achievement(7, "Good Climber", "good_climber", 10, true),
			Achievement(8, "So l33t", "so_l33t", 1337, false),
			Achievement(9, "So fast so huerious", "so_fast_so_huerious", 5000, true),
			Achievement(10, "This colour suits me", "this_color_suits_me", 10, true),
			Achievement(11, "Little Chameleon", "little_chameleon", 100, false),
			Achievement(12, "Big Chameleon", "chameleon", 1000, false),
			Achievement(13, "Maelstrom's Friend", "maelstrom", 30, true),
			Achievement(14, "Little Hue Shifter", "little_hue_shifter", 600, false),
			Achievement(15, "Rainbow", "rainbow", 35, true),
			Achievement(16, "Booooooooooost", "a_lot_of_boost", 10, false),
			Achievement(17, "Little Blue Shifter", "little_blue_shifter", 25, false),
			Achievement(18, "Such great heights", "such_great_heights", 1000, false),
			Achievement(19, "Big Hue Shifter", "big_hue_shifter", 3600, false),
			Achievement(20, "Monster Killer", "monster_killer", 10, false),
			Achievement(21, "Boost Master", "boost_master", 100, false),
		};
	}

	static Achievement Achievement(int gameCenterID, string name, string nameInPlayerPrefs, float target, bool dontSaveProgress)
	{
		return new Achievement { gameCenterID = gameCenterID, name = name, nameInPlayerPrefs = nameInPlayerPrefs, targetProgress = target, dontSaveProgress = dontSaveProgress };
	}

	/// <summary>
	/// Each object starts as a root at a world position and gets no parent unless a builder sets
	/// one afterwards.
	/// </summary>
	static GameObject Obj(string name, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	/// <summary>The main camera, which in every level follows the device's turns between the two
	/// landscape sides.</summary>
	static GameObject MainCamera(float x, float y, float size)
	{
		GameObject cam = Obj("Main Camera", x, y, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>().orthographicSize = size;
		// Added before any script a builder puts on the camera, so in the first frame its Start
		// runs ahead of theirs.
		cam.AddComponent<deviceOrientation>();
		return cam;
	}

	static GameObject Image(string name, float x, float y, float z)
	{
		// An Image gets a Renderer but no Collider; a Button gets its Collider through Box.
		GameObject go = Obj(name, x, y, z);
		go.AddComponent<Renderer>();
		return go;
	}

	static GameObject Box(string name, float x, float y, float z, float width, float height, float depth)
	{
		GameObject go = Obj(name, x, y, z);
		// The size is carried as the scale, so a 5 by 2 button reaches 2.5 to each side of its
		// position and 1 up and down.
		go.transform.localScale = new Vector3(width, height, depth);
		go.AddComponent<Collider>();
		return go;
	}

	static GameObject Button(string name, float x, float y, float z, float width, float height)
	{
		GameObject go = Box(name, x, y, z, width, height, 1);
		go.AddComponent<Renderer>();
		return go;
	}

	/// <summary>A texture cache: an image with its collider off, parked off screen.</summary>
	static void Cache(string name)
	{
		// Unlike a Box, its scale stays 1; the Collider is added only to be switched off.
		Image(name, -1000, -1000, 0).AddComponent<Collider>().enabled = false;
	}

	static Material Named(string name)
	{
		// A fresh Material per call, with only the name set.
		return new Material { name = name };
	}

	/// <summary>A platform template, parked off play; the spawner turns it (90 degrees about x for
	/// platforms, 180 for the boost rows), so its depth and thickness are given in its own axes.</summary>
	static GameObject Template(string name, float width, float y, float z, string tag)
	{
		// The parameters y and z are the template's scale on those axes, not a position; every
		// template stands at (1000, -1000, 0).
		GameObject go = Box(name, 1000, -1000, 0, width, y, z);
		go.tag = tag;
		return go;
	}

	static exSpriteAnimation Clips(GameObject go, params string[] clips)
	{
		exSpriteAnimation animation = go.AddComponent<exSpriteAnimation>();
		// Each clip carries only its name and is added in the order given.
		foreach (string clip in clips) animation.AddAnimation(new exSpriteAnimClip { name = clip });
		return animation;
	}
}
