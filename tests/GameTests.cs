/*
 * Runs the game scene through Play and Host and checks the runner's movement, colour switching,
 * scoring, death, pause, achievements, sounds and level pacing. Each test starts a run with
 * Play.Game or Play.Start, sometimes seeding saved preferences as name and value pairs. It then
 * advances time with Host.RunFrames or Play.Seconds and inspects objects found by name and static
 * fields of the game scripts. xUnit builds a new instance for each test and calls Dispose
 * afterwards, which puts back any UI culture a test changed.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : IDisposable
{
	/// <summary>
	/// Captured when the instance is built, so Dispose can undo the German culture the pause test
	/// switches to.
	/// </summary>
	readonly CultureInfo culture = CultureInfo.CurrentUICulture;

	public void Dispose() { CultureInfo.CurrentUICulture = culture; }

	/// <summary>
	/// Play.Player is read again on each access, so these follow a runner that a reload replaced.
	/// </summary>
	static float X { get { return Play.Player.transform.position.x; } }
	static float Y { get { return Play.Player.transform.position.y; } }

	/// <summary>
	/// Stays null until Play names a clip that was added, because an unknown name is only logged.
	/// </summary>
	static string Clip(string name) { return Play.Find(name).GetComponent<exSpriteAnimation>().playing; }

	[Fact]
	public void TheRunnerTurnsAtTheWallsJumpsWhenGroundedAndBrakesInTheAir()
	{
		Play.Game();
		float start = X;
		// At 20 frames a second the physics steps three times a frame and the runner keeps its speed.
		Application.targetFrameRate = 20;
		// Twenty frames at 20 a second make one second of play, in which the runner covers 5 to 6
		// units; the rate goes back to 60 before Play.Seconds is used.
		Host.RunFrames(20);
		Application.targetFrameRate = 60;
		Assert.InRange(X - start, 5f, 6f);
		// After two more seconds the runner has met a wall and turned: the direction reads 1 and
		// the next half second takes it to a smaller x.
		Play.Seconds(2);
		Assert.Equal(1, PlayerScript.myMoveDirection);
		float back = X;
		Play.Seconds(0.5f);
		Assert.True(X < back);

		// A grounded jump gives an upward speed of 20 to 24.
		Play.Tap("steuerung_jump2");
		Assert.InRange(Play.Player.rigidbody.velocity.y, 20f, 24f);
		Play.Seconds(0.2f);
		// A second tap 0.2 seconds into the air brakes: the vertical speed lands in -13.5 to
		// -12.5, which is -100/8 with one unit of slack.
		Play.Tap("steuerung_jump2");
		Assert.InRange(Play.Player.rigidbody.velocity.y, -100f / 8 - 1, -100f / 8);
		// One second later the runner stands on the ground row at 1.25, compared to one decimal
		// place.
		Play.Seconds(1);
		Assert.True(PlayerScript.grounded);
		Assert.Equal(1.25f, Y, 1);
	}

	[Fact]
	public void FallsAreCappedAndTheCameraTheWallsAndTheBackgroundsFollow()
	{
		// Two frames after the runner is put at 8.5, the camera stands at height 10.
		Play.Game(("skip_tutorial", 0));
		Play.Put(-2.19f, 8.5f);
		Host.RunFrames(2);
		Assert.Equal(10f, Camera.main.transform.position.y);
		// The two wave layers sway in opposite directions along x.
		Transform wave1 = Play.Find("wave1").transform, wave2 = Play.Find("wave2").transform;
		float sway1 = wave1.position.x, sway2 = wave2.position.x;
		Host.RunFrames(20);
		Assert.True(wave1.position.x > sway1);
		Assert.True(wave2.position.x < sway2);

		// Moving the runner to 58 brings the camera and the left wall there in one frame, and the
		// first wave rises by the camera's climb over 3.125: (58 - 10) / 3.125 = 15.36.
		Play.Put(-2.19f, 58f);
		float waveY = wave1.position.y;
		Host.RunFrames(1);
		Assert.Equal(58f, Camera.main.transform.position.y, 1);
		Assert.Equal(Camera.main.transform.position.y, Play.Find("Wand_links").transform.position.y);
		Assert.Equal(waveY + (58f - 10f) / 3.125f, wave1.position.y, 1);
		Host.RunFrames(1);
		Assert.Equal(74f, Play.Find("background1").transform.position.y);
		Assert.Equal("background_4", Play.Texture("background1"));

		// Falling from 400 for 120 frames, the speed must stay at or above -20 - 215/8/60, about
		// -20.45.
		Play.Put(-2.19f, 400f);
		for (int i = 0; i < 120; i++)
		{
			Host.RunFrames(1);
			// The script caps the speed at 20 before each physics step, which then adds one step of gravity.
			Assert.True(Play.Player.rigidbody.velocity.y >= -20f - 215f / 8 / 60);
		}
	}

	[Fact]
	public void ColourButtonsDragsAndTheWheelSetTheColourTheSolidPlatformsAndTheOverlays()
	{
		// colorWheelStatus 1 turns the wheel on; the runner starts red.
		Play.Game(("colorWheelStatus", 1));
		RowSpawnerScript spawner = Play.Find("RowSpawner").GetComponent<RowSpawnerScript>();
		Assert.Equal("red_run_right", Clip("sprite_Player"));

		// A touch held on green: green (2) becomes active, its grey overlay moves to z 0 while red
		// stays at -20, only green platforms are solid, the runner plays the green clip, and the
		// wheel leaves x -30.
		Vector3 green = Host.ScreenPointOf("steuerung_green_trigger");
		Host.Touch(TouchPhase.Began, green);
		Host.RunFrames(2);
		Assert.Equal(2, playerColorControl.activePlayerColor);
		Assert.Equal(0f, Play.Find("gruen_grau").transform.position.z);
		Assert.Equal(-20f, Play.Find("rot_grau").transform.position.z);
		Assert.All(spawner.platformsGreen, p => Assert.False(p.collider.isTrigger));
		Assert.All(spawner.platformsRed.Concat(spawner.platformsBlue), p => Assert.True(p.collider.isTrigger));
		Assert.Equal("green_run_right", Clip("sprite_Player"));
		Assert.NotEqual(-30f, Play.Find("farbenrad").transform.position.x);

		// A drag onto the blue button, then onto the wheel's red segment.
		Host.Touch(TouchPhase.Moved, Host.ScreenPointOf("steuerung_blue_trigger"));
		Host.RunFrames(2);
		Assert.Equal(3, playerColorControl.activePlayerColor);
		// Sliding the same finger onto the wheel's red segment selects red (1).
		Host.Touch(TouchPhase.Moved, Host.ScreenPointOf("farbenrad_rot"));
		Host.RunFrames(2);
		Assert.Equal(1, playerColorControl.activePlayerColor);
		Assert.All(spawner.platformsRed, p => Assert.False(p.collider.isTrigger));
		Assert.Equal(0f, Play.Find("rot_grau").transform.position.z);

		// Lifting the finger puts the wheel back at x -30 and the red overlay back at z -20.
		Host.Touch(TouchPhase.Ended, green);
		Host.RunFrames(1);
		Assert.Equal(-30f, Play.Find("farbenrad").transform.position.x);
		Assert.Equal(-20f, Play.Find("rot_grau").transform.position.z);
	}

	[Fact]
	public void ClimbingShowsTheHeightFlashesEachHundredAndSavesTheBestAndTheTutorialSkip()
	{
		// Green, a jump, then red 0.7 seconds in lands the runner at 7.25. The display shows 7,
		// and the saved best under hight lies between 8 and 12, above the landing height.
		Play.Game();
		Play.Tap("steuerung_green_trigger");
		Play.Tap("steuerung_jump2");
		Play.Seconds(0.7f);
		Play.Tap("steuerung_red_trigger");
		Play.Seconds(1);
		Assert.Equal(7.25f, Y, 1);
		Assert.Equal("7", Play.Find("sprite_highscore").GetComponent<exSpriteFont>().text);
		Assert.InRange(PlayerPrefs.GetInt("hight"), 8, 12);

		// Passing 100 scales the height display to 1.3, and 0.3 seconds later it is back at 1.
		Play.Put(-2.19f, 100.3f);
		Host.RunFrames(2);
		Assert.Equal(1.3f, Play.Find("sprite_highscore").transform.localScale.x);
		Play.Seconds(0.3f);
		Assert.Equal(1f, Play.Find("sprite_highscore").transform.localScale.x);

		// At 601.5 the saved best becomes 601 and the tutorial skip is stored as SKIP_YES.
		Play.Put(-2.19f, 601.5f);
		Host.RunFrames(1);
		Assert.Equal(601, PlayerPrefs.GetInt("hight"));
		Assert.Equal(PlayerScript.SKIP_YES, PlayerPrefs.GetInt(PlayerScript.SKIP_TUTORIAL));

		// With the skip set, a new run starts at the saved height 601 and at level 3.
		Play.Game(("skip_tutorial", PlayerScript.SKIP_YES));
		Assert.Equal(601, PlayerScript.currentPlayerHight);
		Assert.Equal(3, RowSpawnerScript.currentLevelNr);
	}

	[Fact]
	public void TheDeathbarEndsTheRunInThreeSecondsAndTheScoreEntersTheTable()
	{
		// After 10 seconds the deathbar has killed the runner: Death has played and the left wall
		// is gone. The runner object is still there 2.9 seconds later, and 0.2 seconds after that
		// the high score menu has loaded.
		Play.Game();
		Play.Seconds(10);
		Assert.Contains("Death", AudioController.played);
		Assert.True(PlayerScript.dead);
		Assert.Null(Play.Find("Wand_links"));
		Play.Seconds(2.9f);
		Assert.NotNull(Play.Player);
		Play.Seconds(0.2f);

		// The score 1 fills the first table row and is reported to the Highscore board.
		Assert.NotNull(Camera.main.GetComponent<highscoremenucontrol>());
		Assert.Equal("Game", PlayerPrefs.GetString("last_loaded"));
		Assert.Equal("1", Play.Find("sprite_Text_01_Score").GetComponent<exSpriteFont>().text);
		Assert.Contains("score 1 Highscore", GameCenterBinding.reported);
	}

	[Theory]
	[InlineData("bad block")]
	[InlineData("monster")]
	public void ABadBlockOrAMonsterKillsTheRunner(string killer)
	{
		// The monster case waits 8 seconds for its single spawn and puts the runner on it. The
		// block case spawns blocks 6 and 1 alternating in row 3 and puts the runner at height 5.
		Play.Game();
		if (killer == "monster")
		{
			Play.Seconds(8);
			Vector3 monster = Play.Clones("Monster").Single().transform.position;
			Play.Put(monster.x, monster.y);
		}
		else
		{
			Play.Find("RowSpawner").GetComponent<RowSpawnerScript>().spawnRow(new[] { 6, 1, 6, 1, 6 }, 3);
			Play.Put(-2.19f, 5f);
		}
		Play.Seconds(0.5f);
		Assert.True(PlayerScript.dead);
		Play.Seconds(2);
		Assert.Equal("Game", PlayerPrefs.GetString("last_loaded"));
	}

	[Fact]
	public void MonstersPatrolAndDieWhenTheirBlockIsBumpedFromBelow()
	{
		Play.Game(("soundStatus", 0));
		Play.Seconds(8);
		GameObject monster = Play.Clones("Monster").Single();
		MonsterBehaviourScript patrol = monster.GetComponent<MonsterBehaviourScript>();
		// Patrolling moves the monster within moveFrom to moveTo while a run clip plays.
		float from = monster.transform.position.x;
		Play.Seconds(0.5f);
		Assert.NotEqual(from, monster.transform.position.x);
		Assert.InRange(monster.transform.position.x, patrol.moveFrom, patrol.moveTo);
		Assert.StartsWith("enemy1_run_", Clip("sprite_enemy1(Clone)"));

		// The block under the monster, bumped from below in its own colour.
		GameObject block = Engine.objects.Where(o => o.name.StartsWith("Block0") && o.activeInHierarchy && o.transform.position.y == 204)
			.Single(o => System.Math.Abs(o.transform.position.x - monster.transform.position.x) <= o.transform.localScale.x / 2);
		// The tap picks the colour of the block's tag, and the runner is then put at 202.5 below
		// the block; the monster's speed is zeroed so it stays on the block.
		Play.Tap(block.tag == "red" ? "steuerung_red_trigger" : block.tag == "green" ? "steuerung_green_trigger" : "steuerung_blue_trigger");
		Play.Put(monster.transform.position.x, 202.5f, 10);
		patrol.moveSpeed = 0;
		// A second monster walks onto the block while the first one dies: only the first goes.
		Play.Seconds(0.1f);
		// A copy with the same name is delivered onto the block by hand while the first monster is
		// dying.
		GameObject second = (GameObject)UnityEngine.Object.Instantiate(monster);
		second.name = monster.name;
		block.transform.SendMessage("OnTriggerEnter", second.collider);
		Vector3 at = second.transform.position;
		Play.Seconds(1.5f);
		// Only the first monster has moved to z 30, the runner lives, and achievement 20 reports
		// full progress.
		Assert.Equal(30f, monster.transform.position.z);
		Assert.Equal(at.z, second.transform.position.z);
		Assert.False(PlayerScript.dead);
		AchievementManager manager = Play.Find("AchievementManager").GetComponent<AchievementManager>();
		Assert.Equal(1f, manager.GetProgressOfAchievement(manager.GetAchievementByNumber(20)));
	}

	[Fact]
	public void ABumpPopsATileThatGrowsShrinksAndGoesWithTheNextOnlyHalfASecondLater()
	{
		// A jump bumps the block above. For up to 120 frames the loop tracks the popped tile, the
		// clone at z -2, and records its largest scale until it deactivates.
		Play.Game();
		Play.Tap("steuerung_jump2");
		float biggest = 0;
		GameObject tile = null;
		for (int i = 0; i < 120 && (tile == null || tile.activeSelf); i++)
		{
			Host.RunFrames(1);
			tile = tile ?? Play.Clones("sprite_Block00-5").FirstOrDefault(t => t.transform.position.z == -2);
			if (tile != null) biggest = System.Math.Max(biggest, tile.transform.localScale.x);
		}
		Assert.Contains("Bounce", AudioController.played);
		// The tile peaked at 1.3, and once inactive its scale is back at 1.
		Assert.Equal(1.3f, biggest, 2);
		Assert.False(tile.activeSelf);
		Assert.Equal(1f, tile.transform.localScale.x, 3);

		Play.Seconds(0.6f);
		// Bumps are then sent by hand to the block at height 6. The first one pops a tile, and the
		// bumps 0.2 and 0.4 seconds later add none. At 0.7 seconds no popped tile is left and that
		// bump adds none, and a bump 0.6 seconds later pops one again.
		GameObject block = Play.Clones("Block00-5").Single(b => b.transform.position.y == 6);
		Collision bump = new Collision { collider = Play.Player.collider, contacts = new[] { new ContactPoint { normal = new Vector3(0, 1, 0) } } };
		block.transform.SendMessage("OnCollisionEnter", bump);
		Assert.Single(Play.Clones("sprite_Block00-5"), t => t.transform.position.z == -2);
		Play.Seconds(0.2f);
		block.transform.SendMessage("OnCollisionEnter", bump);
		Play.Seconds(0.2f);
		block.transform.SendMessage("OnCollisionEnter", bump);
		Assert.Single(Play.Clones("sprite_Block00-5"), t => t.transform.position.z == -2);
		Play.Seconds(0.3f);
		block.transform.SendMessage("OnCollisionEnter", bump);
		Assert.DoesNotContain(Play.Clones("sprite_Block00-5"), t => t.transform.position.z == -2);
		Play.Seconds(0.6f);
		block.transform.SendMessage("OnCollisionEnter", bump);
		Assert.Single(Play.Clones("sprite_Block00-5"), t => t.transform.position.z == -2);
	}

	[Fact]
	public void PauseFreezesAndResumeRestoresNewGameReloadsAndMainMenuLeaves()
	{
		// In German the caption strip waits at x 72; once paused, it follows the menu to x 36 with
		// the German pause texture.
		CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
		Play.Game();
		Assert.Equal(72f, Play.Find("background_language").transform.position.x);
		Play.Tap("steuerung_jump2");
		Vector3 velocity = Play.Player.rigidbody.velocity;
		// Pausing sets the time scale to 0 and makes the body kinematic, and the height holds
		// through a second.
		Play.Tap("sprite_pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Play.Player.rigidbody.isKinematic);
		Assert.Equal(36f, Play.Find("pause_menu").transform.position.x);
		Assert.Equal("cut_deutsch_pause_menu", Play.Texture("background_language"));
		Assert.Equal(36f, Play.Find("background_language").transform.position.x);
		float y = Y;
		Play.Seconds(1);
		Assert.Equal(y, Y);

		// Resuming restores the time scale of 1 and the physics, keeps an upward speed above 10,
		// and parks the menu at x 72 on the next frame.
		Play.Tap("resume_button");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Play.Player.rigidbody.isKinematic);
		Assert.True(Play.Player.rigidbody.velocity.y > 10);
		Host.RunFrames(1);
		Assert.Equal(72f, Play.Find("pause_menu").transform.position.x);

		// New game replaces the runner object and leaves time running.
		GameObject first = Play.Player;
		Play.Tap("sprite_pause");
		Play.Tap("newgame_button");
		Host.RunFrames(1);
		Assert.NotSame(first, Play.Player);
		Assert.Equal(1f, Time.timeScale);

		// Main menu loads the level whose camera carries mainmenucontrol.
		Play.Tap("sprite_pause");
		Play.Tap("mainmenu_button");
		Assert.NotNull(Camera.main.GetComponent<mainmenucontrol>());
	}

	[Fact]
	public void TheFirstTwoRunsStartPausedOnTheHelpPagesAndTheThirdDoesNot()
	{
		// On a fresh profile the first play starts paused on help page one. The menu button turns
		// to page two, then resumes with the ordinary pause texture and the runner moving right.
		Play.Start("MainMenu");
		Play.Tap("playbutton");
		Host.RunFrames(1);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("help_screen_1", Play.Texture("pause_menu"));
		Assert.Equal(36f, Play.Find("pause_menu").transform.position.x);
		Play.Tap("mainmenu_button");
		Assert.Equal("help_screen_2", Play.Texture("pause_menu"));
		Play.Tap("mainmenu_button");
		Assert.Equal("falsche_pause_update", Play.Texture("pause_menu"));
		Assert.Equal(1f, Time.timeScale);
		float x = X;
		Play.Seconds(0.5f);
		Assert.True(X > x);

		// With introCount 1 the run still starts paused, and the count rises to 2.
		Play.Start("MainMenu", ("introCount", 1));
		Play.Tap("playbutton");
		Host.RunFrames(1);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(2, PlayerPrefs.GetInt("introCount"));

		// Play.Game starts unpaused, with the pause menu parked at x 72.
		Play.Game();
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("falsche_pause_update", Play.Texture("pause_menu"));
		Assert.Equal(72f, Play.Find("pause_menu").transform.position.x);
	}

	[Fact]
	public void AnEarnedAchievementIsSavedReportedAndShownAndProgressIsSavedWhenTheLevelGoes()
	{
		// Two green taps and 25 red ones earn Little Red Shifter: it is saved as true and reported
		// as achievement 2, and the popup appears at (46, 9, -1) with its name at y -9.
		Play.Game();
		Play.Tap("steuerung_green_trigger");
		Play.Tap("steuerung_green_trigger");
		for (int i = 0; i < 25; i++) Play.Tap("steuerung_red_trigger");

		Assert.Equal("true", PlayerPrefs.GetString("little_red_shifter"));
		Assert.Contains("achievement 2", GameCenterBinding.reported);
		Assert.Equal(new Vector3(46, 9, -1), Play.Find("AchievementEarned").transform.position);
		Assert.Equal(-9f, Play.Find("AchievmentName").transform.position.y);
		Assert.Equal("Little Red Shifter", Play.Find("AchievmentName").GetComponent<TextMesh>().text);
		// After 5.1 seconds the popup is at x 100, and a second later the name is at y -13.
		Play.Seconds(5.1f);
		Assert.Equal(100f, Play.Find("AchievementEarned").transform.position.x);
		Play.Seconds(1);
		Assert.Equal(-13f, Play.Find("AchievmentName").transform.position.y);

		// Releasing t brings the popup back to x 46.
		Host.KeyUp("t");
		Host.RunFrames(1);
		Assert.Equal(46f, Play.Find("AchievementEarned").transform.position.x);

		// Leaving the level saves the progress values as strings.
		Application.LoadLevel("MainMenu");
		Host.RunFrames(1);
		Assert.Equal("2", PlayerPrefs.GetString("little_green_shifter"));
		Assert.Equal("0", PlayerPrefs.GetString("cant_touch_this"));
		Assert.Equal("true", PlayerPrefs.GetString("little_red_shifter"));
	}

	[Fact]
	public void AchievementProgressRules()
	{
		// The seeded values leave achievements 12 and 14 earned at start, and 14 is not reported.
		Play.Game(("little_hue_shifter", "600"), ("chameleon", "true"));
		AchievementManager manager = Play.Find("AchievementManager").GetComponent<AchievementManager>();
		Achievement climber = manager.GetAchievementByNumber(7), l33t = manager.GetAchievementByNumber(8);
		Assert.True(manager.GetAchievementByNumber(12).earned);
		Assert.True(manager.GetAchievementByNumber(14).earned);
		Assert.DoesNotContain("achievement 14", GameCenterBinding.reported);

		// Climbs count up and a fall resets the count to 0.
		manager.playerClimbing();
		manager.playerClimbing();
		Assert.Equal(2f, climber.getProgress());
		manager.playerFalling();
		Assert.Equal(0f, climber.getProgress());

		// Heights add their change since the last report, so the progress follows the height.
		manager.playerHeight(10);
		manager.playerHeight(14);
		Assert.Equal(14f, l33t.getProgress());
		manager.playerHeight(5);
		Assert.Equal(5f, l33t.getProgress());

		// Progress offered while boosting or paused is dropped; a set still counts.
		PlayerScript.boostNow = true;
		// A climb offered while boostNow is set leaves the count at 0.
		manager.playerClimbing();
		PlayerScript.boostNow = false;
		Assert.Equal(0f, climber.getProgress());

		// After setProgress(10) returns true, addProgress returns false and the value stays 10.
		Achievement suits = manager.GetAchievementByNumber(10);
		Assert.True(suits.setProgress(10));
		Assert.False(suits.addProgress(1));
		Assert.Equal(10f, suits.getProgress());
	}

	[Fact]
	public void SoundsPlayOnlyWhileSoundIsOnAndNotWhilePaused()
	{
		// With sound off, a whole run, jump and death included, plays nothing.
		Play.Game(("soundStatus", 0));
		Play.Tap("steuerung_jump2");
		Play.Seconds(0.6f);
		Play.Seconds(10);
		Assert.True(PlayerScript.dead);
		Assert.Empty(AudioController.played);

		// While paused, direct jump and bump calls add no sound; only the pause tap's Click may be
		// listed.
		Play.Game();
		SoundManager sounds = Play.Player.GetComponent<SoundManager>();
		Play.Tap("sprite_pause");
		sounds.playJump();
		sounds.playBump();
		Assert.DoesNotContain(AudioController.played, s => s != "Click");
		Play.Tap("resume_button");
		sounds.playJump();
		Assert.Equal("Jump", AudioController.played.Last());
	}

	[Fact]
	public void TheBadgeGrowsAndGoesAndASpawnedSecondBoostRowIsATrigger()
	{
		// At 1.5 seconds the badge is scaled 2.2 to 2.3; it still exists at 5.3 seconds and is
		// gone by 5.6.
		Play.Game();
		Transform badge = Play.Find("achievement_badge").transform;
		Play.Seconds(1.5f);
		Assert.InRange(badge.localScale.x, 2.2f, 2.3f);
		Play.Seconds(3.8f);
		Assert.NotNull(Play.Find("achievement_badge"));
		Play.Seconds(0.3f);
		Assert.Null(Play.Find("achievement_badge"));

		// The second boost row, made solid and despawned to TilesManager, is active again after a
		// row of 5s spawns at 600, and it is a trigger again.
		GameObject second = Play.Clones("Special_Bottom2").Single();
		second.collider.isTrigger = false;
		PoolManager.Pools["TilesManager"].Despawn(second.transform);
		Play.Find("RowSpawner").GetComponent<RowSpawnerScript>().spawnRow(new[] { 5, 5, 5, 5, 5 }, 600);
		Assert.True(second.activeSelf);
		Assert.True(second.collider.isTrigger);
	}

	[Fact]
	public void TheBoostButtonTogglesTheFastModeAndTheDeathbarSpeedsUpAfterLevelThree()
	{
		// With boost on (state 1) the button plays its single-speed clip and a jump reaches 30 to
		// 34 instead of 20 to 24.
		Play.Game();
		Play.Tap("sprite_boost");
		Assert.Equal(1, touchEvents.boostState);
		Assert.Equal("boost_button_singlespeed", Clip("sprite_boost"));
		Play.Tap("steuerung_jump2");
		Assert.InRange(Play.Player.rigidbody.velocity.y, 30f, 34f);
		Play.Tap("sprite_boost");
		Assert.Equal(0, touchEvents.boostState);
		Assert.Equal("boost_button_doublespeed", Clip("sprite_boost"));

		// At level 3, leaving the second boost row keeps the deathbar at speed 1. From level 4
		// each exit raises 1.45 to 1.55, then by 0.2 up to 2.15, where it stops; rounding to two
		// places keeps float error out of the comparison.
		deathbarScript deathbar = Play.Find("deathbar").GetComponent<deathbarScript>();
		Collider second = Play.Clones("Special_Bottom2").Single().collider;
		RowSpawnerScript.currentLevelNr = 3;
		Play.Player.transform.SendMessage("OnTriggerExit", second);
		Assert.Equal(1f, deathbar.dbMoveSpeed);
		RowSpawnerScript.currentLevelNr = 4;
		deathbar.dbMoveSpeed = 1.45f;
		var speeds = Enumerable.Range(0, 5).Select(i =>
		{
			Play.Player.transform.SendMessage("OnTriggerExit", second);
			return deathbar.dbMoveSpeed;
		}).ToArray();
		Assert.Equal(new[] { 1.55f, 1.75f, 1.95f, 2.15f, 2.15f }, speeds.Select(v => (float)System.Math.Round(v, 2)));
	}

	[Fact]
	public void BackgroundTexturesCycleInTheirOrderUpAndDown()
	{
		// The expected names fix the sequence the calls return, with background_2 given twice at
		// the low end.
		Play.Game();
		background_change_texture textures = Play.Find("background1").GetComponent<background_change_texture>();
		string[] order = { "up", "up", "down", "down", "down", "up", "up" };
		Assert.Equal(new[] { "background_4", "background_5", "background_3", "background_2", "background_2", "background_4", "background_5" },
			order.Select(d => textures.getNextTexture(d).name));
	}

	[Fact]
	public void CrossingATierUpCountsAClimbAndDownAFall()
	{
		// Heights 7.25, 11.9 and 13.25 on successive frames count two climbs, and dropping to 1.25
		// resets the count.
		Play.Game();
		AchievementManager manager = Play.Find("AchievementManager").GetComponent<AchievementManager>();
		Achievement climber = manager.GetAchievementByNumber(7);
		float[] heights = { 7.25f, 11.9f, 13.25f };
		foreach (float y in heights)
		{
			Play.Put(-2.19f, y);
			Host.RunFrames(1);
		}
		Assert.Equal(2f, climber.getProgress());
		Play.Put(-2.19f, 1.25f);
		Host.RunFrames(1);
		Assert.Equal(0f, climber.getProgress());
	}
}
