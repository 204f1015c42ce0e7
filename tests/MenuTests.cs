/*
 * Checks the entry level, the main, settings, help and high score menus, the score table, the
 * score upload and some small scripts. Tests start a level through Play.Start or Host and feed
 * taps, touches, keys and keyboard text. They then read PlayerPrefs, the static fields of
 * AudioController and GameCenterBinding, and the logged lines in Play.Lines. The upload test
 * points HttpClient's default proxy at a local listener so the game's request can be read and
 * answered there.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class MenuTests : IDisposable
{
	/// <summary>
	/// Kept so Dispose can restore the culture that Language replaces.
	/// </summary>
	readonly CultureInfo culture = CultureInfo.CurrentUICulture;

	public void Dispose() { CultureInfo.CurrentUICulture = culture; }

	static void Language(string name) { CultureInfo.CurrentUICulture = new CultureInfo(name); }

	[Theory]
	[InlineData(960, 640, 0)]
	[InlineData(1024, 768, 1)]
	[InlineData(1136, 640, -1)]
	public void EntrySavesTheDeviceKeepsLandscapeSignsInAndOpensTheMainMenu(int width, int height, int device)
	{
		// 960 by 640 saves device 0 and 1024 by 768 saves 1; for 1136 by 640 the read gives -1,
		// the default passed here. The screen orientation follows the device, and Game Center
		// sign-in has run.
		Host.Reset();
		Host.SetScreen(width, height);
		Host.SetDeviceOrientation(DeviceOrientation.LandscapeRight);
		Host.LevelBuilder = Levels.Build;
		Host.LoadFirstLevel(Levels.FIRST);
		Host.RunFrames(2);

		Assert.Equal(device, PlayerPrefs.GetInt("deviceID", -1));
		Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
		Assert.True(GameCenterBinding.authenticated);
		Assert.NotNull(Camera.main.GetComponent<mainmenucontrol>());
		Host.SetDeviceOrientation(DeviceOrientation.LandscapeLeft);
		Host.RunFrames(1);
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
	}

	[Theory]
	[InlineData("en-US", null)]
	[InlineData("de-DE", "cut_deutsch_mainmenu_menu")]
	[InlineData("pt-BR", "unsupportedlanguage")]
	public void MainMenuShowsTheCaptionOfTheSystemLanguage(string language, string caption)
	{
		// English moves the caption strip to x 200; German gets its caption texture, and other
		// languages get the unsupported one.
		Language(language);
		Play.Start("MainMenu");
		Host.RunFrames(1);

		if (caption == null) Assert.Equal(200f, Play.Find("background_language").transform.position.x);
		else Assert.Equal(caption, Play.Texture("background_language"));
		Assert.Equal("hs_ipad2_menu_main_v4", Play.Texture("background"));
	}

	[Fact]
	public void FirstRunTurnsMusicAndSoundOnAndTheButtonsOpenTheirLevelsWithAClick()
	{
		// A first start stores music and sound as 1 and plays the playlist at volume 0.5; each tap
		// gives one Click, and each cache object exists once across loads.
		Play.Start("MainMenu");
		Host.RunFrames(1);
		Assert.Equal(1, PlayerPrefs.GetInt("musicStatus"));
		Assert.Equal(1, PlayerPrefs.GetInt("soundStatus"));
		Assert.True(AudioController.playlistPlaying);
		Assert.Equal(0.5f, AudioController.volume);

		Play.Tap("neu_scores");
		Assert.NotNull(Camera.main.GetComponent<highscoremenucontrol>());
		Assert.Equal("MainMenu", PlayerPrefs.GetString("last_loaded"));
		Assert.Equal(new[] { "Click" }, AudioController.played);
		Play.Tap("back_to_menu");
		Host.RunFrames(1);
		Play.Tap("neu_settings");
		Assert.NotNull(Camera.main.GetComponent<settingsmenucontrol>());
		Play.Tap("back_to_menu");
		Host.RunFrames(1);
		Play.Tap("playbutton");
		Assert.NotNull(Play.Find("Player"));

		// The textures were cached once and kept across the levels.
		Assert.Single(Engine.objects, o => o.name == "_loadingCache");
		Assert.Single(Engine.objects, o => o.name == "_helpscreen1Cache");
	}

	[Fact]
	public void WithMusicAndSoundOffTheMusicStopsAndButtonsMakeNoClick()
	{
		// With both seeded off, the playlist stays stopped and the settings tap plays no Click.
		Play.Start("MainMenu", ("musicStatus", 0), ("soundStatus", 0));
		Host.RunFrames(1);
		Play.Tap("neu_settings");

		Assert.False(AudioController.playlistPlaying);
		Assert.Empty(AudioController.played);
	}

	[Fact]
	public void HelpShowsPageOneThenPageTwoThenClosesAndBlocksTheOtherButtons()
	{
		// While help is open, settings and play leave the main menu in place. The toggle shows
		// page two, then closes help and puts the loading screen back at x 38.3.
		Language("de-DE");
		Play.Start("MainMenu");
		Play.Tap("neu_help");
		Assert.Equal("help_screen_1", Play.Texture("loadingscreen"));
		Assert.Equal("cut_deutsch_help1_menu", Play.Texture("background_language"));

		Play.Tap("neu_settings");
		Play.Tap("playbutton");
		Assert.NotNull(Camera.main.GetComponent<mainmenucontrol>());

		Play.Tap("helpscreentoggle");
		Assert.Equal("help_screen_2", Play.Texture("loadingscreen"));
		Assert.Equal("cut_deutsch_help2_menu", Play.Texture("background_language"));

		Play.Tap("helpscreentoggle");
		Assert.Equal("cut_loading_notext", Play.Texture("loadingscreen"));
		Assert.Equal("cut_deutsch_mainmenu_menu", Play.Texture("background_language"));
		Assert.Equal(38.3f, Play.Find("loadingscreen").transform.position.x);
	}

	[Fact]
	public void SettingsToggleAndSaveMusicSoundAndTheColourWheelAndGoBack()
	{
		Play.Start("MainMenu");
		Play.Tap("neu_settings");
		Host.RunFrames(1);

		// Each toggle saves 0 or 1 and swaps the button material between ON and OFF; the music
		// toggle also stops or restarts the playlist.
		Play.Tap("musiconoff");
		Host.RunFrames(1);
		Assert.Equal(0, PlayerPrefs.GetInt("musicStatus"));
		Assert.False(AudioController.playlistPlaying);
		Assert.Equal("OFF", Play.Find("musiconoff").renderer.material.name);
		Play.Tap("musiconoff");
		Host.RunFrames(1);
		Assert.Equal(1, PlayerPrefs.GetInt("musicStatus"));
		Assert.True(AudioController.playlistPlaying);
		Assert.Equal("ON", Play.Find("musiconoff").renderer.material.name);

		Play.Tap("soundonoff");
		Host.RunFrames(1);
		Assert.Equal(0, PlayerPrefs.GetInt("soundStatus"));
		Assert.Equal("OFF", Play.Find("soundonoff").renderer.material.name);
		Play.Tap("colorwheel");
		Host.RunFrames(1);
		Assert.Equal(1, PlayerPrefs.GetInt("colorWheelStatus"));
		Assert.Equal("ON", Play.Find("colorwheel").renderer.material.name);

		Play.Tap("back_to_menu");
		Assert.NotNull(Camera.main.GetComponent<mainmenucontrol>());
	}

	[Fact]
	public void AddScoreShiftsTheTopFiveDownAndMarksTheNewEntry()
	{
		Host.Reset();
		// The seeded table holds scores 100, 80, 60, 40 and 20 (120 - 20 i) for A to E.
		string[] names = { "A", "B", "C", "D", "E" };
		for (int i = 1; i <= 5; i++)
		{
			PlayerPrefs.SetInt("SCORE" + i, 120 - 20 * i);
			PlayerPrefs.SetString("Player" + i, names[i - 1]);
		}
		// The entry of an earlier run whose name was never confirmed.
		PlayerPrefs.SetInt("entryNr", 1);

		// 70 enters third: 60 and 40 move down and 20 drops off. The new row is named --- and
		// entryNr points to it.
		HighScoreManager.AddScore(70);

		Assert.Equal(new[] { 100, 80, 70, 60, 40 }, Enumerable.Range(1, 5).Select(i => PlayerPrefs.GetInt("SCORE" + i)));
		Assert.Equal(new[] { "A", "B", "---", "C", "D" }, Enumerable.Range(1, 5).Select(i => PlayerPrefs.GetString("Player" + i)));
		Assert.Equal(3, PlayerPrefs.GetInt("entryNr"));
		Assert.Contains("score 70 Highscore", GameCenterBinding.reported);
	}

	[Fact]
	public void HighScoresFromTheMenuListTheDefaultsAndTheButtonsDoTheirPart()
	{
		// With no saved table the rows show Player 01 and 0.
		Play.Start("MainMenu");
		Play.Tap("neu_scores");
		Host.RunFrames(1);
		Assert.Equal("android_menu_score_no_achievements_no_leaderboard", Play.Texture("Cube"));
		Assert.Equal("Player 01", Play.Find("sprite_Text_01_Name").GetComponent<exSpriteFont>().text);
		Assert.Equal("0", Play.Find("sprite_Text_05_Score").GetComponent<exSpriteFont>().text);

		// Achievements and Highscore log their Game Center calls, and colorwheel flips the saved
		// status.
		int wheel = colorWheelControl.colorWheelStatus;
		Play.Tap("Achievments");
		Play.Tap("Highscore");
		Play.Tap("colorwheel");
		Assert.Contains(Play.Lines, l => l.EndsWith("GameCenterBinding.showAchievements"));
		Assert.Contains(Play.Lines, l => l.EndsWith("GameCenterBinding.showLeaderboardWithTimeScope AllTime"));
		Assert.Equal(1 - wheel, PlayerPrefs.GetInt("colorWheelStatus"));

		// The level loads on the touch down; the finger that lifts there opens no help page.
		Play.Tap("back_to_menu");
		Host.RunFrames(1);
		Assert.Equal(38.3f, Play.Find("loadingscreen").transform.position.x);
		Play.Tap("neu_scores");
		Host.RunFrames(1);
		// playagain opens the game on help page one with time stopped.
		Play.Tap("playagain");
		Assert.NotNull(Play.Find("Player"));
		Assert.Equal("help_screen_1", Play.Texture("pause_menu"));
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public async Task AfterARunTheNameIsTypedStoredAndPostedWithTheScore()
	{
		// Port 0 takes a free loopback port, and the default proxy sends the game's HTTP post to
		// it.
		TcpListener server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		IWebProxy proxy = HttpClient.DefaultProxy;
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
		try
		{
			// The saved name Anna fills the keyboard after a score of 250; typing Alexandrina
			// keeps the first eight letters.
			Play.Start("MainMenu", ("LAST_PLAYER", "Anna"));
			PlayerDies.killPlayer(250);
			Host.RunFrames(2);
			Assert.Equal("android_menu_score_after_death_no_achievements_no_leaderboard", Play.Texture("Cube"));
			Assert.Equal("Anna", TouchScreenKeyboard.open.text);

			Task<string> request = Task.Run(() => Receive(server));
			Host.FillKeyboard("Alexandrina");
			// Frames keep running, at most 500 with 10 ms waits, until the reply is logged.
			for (int i = 0; i < 500 && !Play.Lines.Any(l => l.Contains("WWW Ok!")); i++)
			{
				Host.RunFrames(1);
				await Task.Delay(10);
			}

			Assert.Equal("Alexandr", PlayerPrefs.GetString("Player1"));
			Assert.Equal("Alexandr", Play.Find("sprite_Text_01_Name").GetComponent<exSpriteFont>().text);
			Assert.Equal("250", Play.Find("sprite_Text_01_Score").GetComponent<exSpriteFont>().text);
			string posted = await request;
			Assert.StartsWith("POST http://www.gamescores.example/globalscoresdemo.php", posted);
			Assert.EndsWith("s46drfvoz8f97weftvzb=Alexandr&z8fevgf2uebf2972g3efg=250", posted);
			Assert.Contains(Play.Lines, l => l.EndsWith("WWW Ok!: saved"));
		}
		finally
		{
			// Restored even when an assertion fails.
			HttpClient.DefaultProxy = proxy;
			server.Stop();
		}
	}

	// Reads one request as the proxy gets it and answers "saved".
	static string Receive(TcpListener server)
	{
		using TcpClient client = server.AcceptTcpClient();
		NetworkStream stream = client.GetStream();
		StringBuilder text = new StringBuilder();
		byte[] buffer = new byte[4096];
		// length stays -1 until the blank line after the headers arrives. It then becomes the
		// header size plus 4 plus Content-Length. ASCII gives one byte per character, so the
		// counts compare directly.
		int length = -1;
		while (length < 0 || Encoding.ASCII.GetByteCount(text.ToString()) < length)
		{
			text.Append(Encoding.ASCII.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length)));
			string s = text.ToString();
			int head = s.IndexOf("\r\n\r\n");
			if (head < 0) continue;
			string header = s.Split("\r\n").FirstOrDefault(h => h.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase));
			length = head + 4 + int.Parse(header.Split(':')[1].Trim());
		}
		// The five-byte body saved is what the game logs after WWW Ok!.
		byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 5\r\nConnection: close\r\n\r\nsaved");
		stream.Write(answer, 0, answer.Length);
		return text.ToString();
	}

	[Fact]
	public void SmallPartsRotateTestscriptAndLog()
	{
		Play.Start("MainMenu");
		// After 28 frames the help button's x axis points near 0 in x, and after 68 frames it
		// points along x again.
		Transform help = Play.Find("neu_help").transform;
		Play.Tap("neu_help");
		Host.RunFrames(28);
		Assert.InRange(help.TransformDirection(new Vector3(1, 0, 0)).x, -0.2f, 0.2f);
		Host.RunFrames(40);
		Assert.Equal(1f, help.TransformDirection(new Vector3(1, 0, 0)).x, 3);

		// testscript starts within 5 units of x 0 and has moved after 61 frames.
		Transform jumper = Play.Find("testscript").transform;
		Assert.InRange(jumper.position.x, -5f, 5f);
		float x = jumper.position.x;
		Host.RunFrames(61);
		Assert.NotEqual(x, jumper.position.x);

		// With Log.ENABLE off, debug lines never reach Play.Lines.
		Log.debug("shown");
		Log.ENABLE = false;
		Log.debug("hidden");
		Log.ENABLE = true;
		Assert.Contains(Play.Lines, l => l.EndsWith("shown"));
		Assert.DoesNotContain(Play.Lines, l => l.EndsWith("hidden"));
	}
}
