/*
 * Starts on a 1024 by 768 screen with the intro already seen, and checks that the run uses the
 * iPad camera sizes, HUD positions, sprites and clips.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class IpadTests
{
	[Fact]
	public void OnAnIpadScreenTheRunUsesTheIpadSpritesClipsHudAndCameras()
	{
		// This screen saves device 1; the menu camera's orthographic size is 12 and the game
		// camera's is 9.6, with a pixel-perfect width of 1024.
		Play.StartOn(1024, 768, Levels.FIRST, ("introCount", 2));
		Host.RunFrames(1);
		Assert.Equal(1, PlayerPrefs.GetInt("deviceID"));
		Assert.Equal(12f, Camera.main.orthographicSize);

		Play.Tap("playbutton");
		Host.RunFrames(2);
		Assert.Equal(9.6f, Camera.main.orthographicSize);
		Assert.Equal(1024f, Camera.main.GetComponent<exPixelPerfectCamera>().width);
		Assert.Equal(new Vector3(48f, 8.6f, -0.4f), Play.Find("sprite_highscore").transform.position);
		Assert.Equal(new Vector3(49.17f, -8.28f, -0.4433329f), Play.Find("steuerung_blue_trigger").transform.position);

		Assert.Contains(Play.Clones("ipad2_sprite_Block00-5(Clone)"), s => s.transform.position == new Vector3(-2.1875f, 6, -1.2f));
		Assert.Single(Play.Clones("ipad2_sprite_special_bottom(Clone)"));
		Assert.Empty(Play.Clones("sprite_Block00-5"));
		Assert.Equal("ipad2_red_run_right", Play.Find("sprite_player_ipad2").GetComponent<exSpriteAnimation>().playing);

		// Blue brings the iPad grey overlay to z 0, while the ordinary one stays at -20.
		Host.Touch(TouchPhase.Began, Host.ScreenPointOf("steuerung_blue_trigger"));
		Host.RunFrames(2);
		Assert.Equal(0f, Play.Find("blau_grau_ipad").transform.position.z);
		Assert.Equal(-20f, Play.Find("blau_grau").transform.position.z);
		Assert.Equal("ipad2_blue_run_right", Play.Find("sprite_player_ipad2").GetComponent<exSpriteAnimation>().playing);

		// The spawner's monster wears the iPad enemy sprite, whose prefab holds the run clips.
		Play.Seconds(8);
		Assert.StartsWith("enemy1_run_", Play.Find("ipad2_sprite_enemy1(Clone)(Clone)").GetComponent<exSpriteAnimation>().playing);
	}
}
