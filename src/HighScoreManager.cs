/*
 * Shows and maintains a five-entry local high-score table kept in PlayerPrefs. When a game ends,
 * the static AddScore runs first: it inserts the score into slots SCORE1 to SCORE5, shifts lower
 * entries down, records the new slot in "entryNr" and sets the static showKeyboard flag. After the
 * scene loads, Start fills the ten labels and picks backgrounds depending on whether the
 * "last_loaded" key says "Game". Update then polls GetName, which writes the typed name into the
 * recorded slot, clears "entryNr" and posts the name and the stored score to a web form.
 */
using UnityEngine;
using System.Collections;

public class HighScoreManager : MonoBehaviour
{
	private Texture2D imgTexture;
	private TextAsset tmp;
	private GameObject _background;
	
	private exSpriteFont text_01_name;
	private exSpriteFont text_01_score;
	private exSpriteFont text_02_name;
	private exSpriteFont text_02_score;
	private exSpriteFont text_03_name;
	private exSpriteFont text_03_score;
	private exSpriteFont text_04_name;
	private exSpriteFont text_04_score;
	private exSpriteFont text_05_name;
	private exSpriteFont text_05_score;
	
	private GameObject _background_language;
	
	public Font iphone_480;
	public Font iphone_960;
	
	private TouchScreenKeyboard keyboard;
	private GameObject playagain;
	/// <summary>
	/// Static so that a value set by the static AddScore before the scene change is still seen by
	/// Start and Update on the new instance; GetName is the only place that clears it.
	/// </summary>
	private static bool showKeyboard = false;
	private string playerName = "Your Name";
	/// <summary>
	/// Score from the latest AddScore call, held statically until GetName sends it with the chosen
	/// name.
	/// </summary>
	private static int score_for_php;
	/// <summary>
	/// Stays empty when the key was never saved, which sends Start down the menu branch and makes
	/// Update do nothing.
	/// </summary>
	private string last_loaded = string.Empty;
	
	public static int labelNr = 1;
	
	private static string LAST_PLAYER = "LAST_PLAYER";
	
	/// <summary>
	/// Picks the localized overlay image with the replay option for the system language. Any
	/// language without a match, English included, loads the fallback asset, but for English no
	/// texture is applied; the overlay is instead moved to x = 200 and keeps its other coordinates.
	/// </summary>
	private void LoadLanguageAfterDeath()
	{
		string language = Application.systemLanguage.ToString();
		
		_background_language = GameObject.Find("background_language");
		
		if(language.Equals("Japanese"))
		{
			tmp = Resources.Load("cut_japan_scores_replay_menu") as TextAsset;
		}else if(language.Equals("Chinese"))
		{
			tmp = Resources.Load("cut_china_scores_replay_menu") as TextAsset;
		}
		else if(language.Equals("Italian"))
		{
			tmp = Resources.Load("cut_italien_scores_replay_menu") as TextAsset;
		}
		else if(language.Equals("Spanish"))
		{
			tmp = Resources.Load("cut_spanien_scores_replay_menu") as TextAsset;
		}
		else if(language.Equals("German"))
		{
			tmp = Resources.Load("cut_deutsch_scores_replay_menu") as TextAsset;
		}
		else if(language.Equals("French"))
		{
			tmp = Resources.Load("cut_frankreich_scores_replay_menu") as TextAsset;
		}else
		{
			tmp = Resources.Load("unsupportedlanguage") as TextAsset;
		}
		
		if(!language.Equals("English"))
		{
			// 1024 by 1024 is only a starting size; LoadImage resizes the texture to the decoded
			// image.
			imgTexture = new Texture2D(1024,1024);
			imgTexture.LoadImage(tmp.bytes);
			_background_language.renderer.material.mainTexture = imgTexture;
		}else{
			Vector3 pos = _background_language.transform.position;
			pos.x = 200f;
			_background_language.transform.position = pos;	
		}
	}
	
	/// <summary>
	/// Same selection as LoadLanguageAfterDeath, but it uses the images without the replay option,
	/// for when the table is opened from the menu.
	/// </summary>
	private void LoadLanguageFromMenu()
	{
		string language = Application.systemLanguage.ToString();
		
		_background_language = GameObject.Find("background_language");
		
		if(language.Equals("Japanese"))
		{
			tmp = Resources.Load("cut_japan_scores_NOreplay_menu") as TextAsset;
		}
		else if(language.Equals("Chinese"))
		{
			tmp = Resources.Load("cut_china_scores_NOreplay_menu") as TextAsset;
		}
		else if(language.Equals("Italian"))
		{
			tmp = Resources.Load("cut_italien_scores_NOreplay_menu") as TextAsset;
		}
		else if(language.Equals("Spanish"))
		{
			tmp = Resources.Load("cut_spanien_scores_NOreplay_menu") as TextAsset;
		}
		else if(language.Equals("German"))
		{
			tmp = Resources.Load("cut_deutsch_scores_NOreplay_menu") as TextAsset;
		}
		else if(language.Equals("French"))
		{
			tmp = Resources.Load("cut_frankreich_scores_NOreplay_menu") as TextAsset;
		}
		else{
			tmp = Resources.Load("unsupportedlanguage") as TextAsset;
		}
		
		
		if(!language.Equals("English"))
		{
			imgTexture = new Texture2D(1024,1024);
			imgTexture.LoadImage(tmp.bytes);
			_background_language.renderer.material.mainTexture = imgTexture;
		}else{
			Vector3 pos = _background_language.transform.position;
			pos.x = 200f;
			_background_language.transform.position = pos;
		}
		
	}
	
	// Use this for initialization
	void Start () {
		
		text_01_name = GameObject.Find("sprite_Text_01_Name").GetComponent<exSpriteFont>();
		text_01_score = GameObject.Find("sprite_Text_01_Score").GetComponent<exSpriteFont>();
		text_02_name = GameObject.Find("sprite_Text_02_Name").GetComponent<exSpriteFont>();
		text_02_score = GameObject.Find("sprite_Text_02_Score").GetComponent<exSpriteFont>();		
		text_03_name = GameObject.Find("sprite_Text_03_Name").GetComponent<exSpriteFont>();
		text_03_score = GameObject.Find("sprite_Text_03_Score").GetComponent<exSpriteFont>();
		text_04_name = GameObject.Find("sprite_Text_04_Name").GetComponent<exSpriteFont>();
		text_04_score = GameObject.Find("sprite_Text_04_Score").GetComponent<exSpriteFont>();
		text_05_name = GameObject.Find("sprite_Text_05_Name").GetComponent<exSpriteFont>();
		text_05_score = GameObject.Find("sprite_Text_05_Score").GetComponent<exSpriteFont>();
		
		// A slot without a saved name shows a numbered placeholder; for example, slot 3 shows
		// "Player 03".
		if(PlayerPrefs.HasKey("Player1"))
		{
			text_01_name.text = PlayerPrefs.GetString("Player1");
		}else{
			text_01_name.text = "Player 01";
		}
		
		if(PlayerPrefs.HasKey("Player2"))
		{
			text_02_name.text = PlayerPrefs.GetString("Player2");
		}else{
			text_02_name.text = "Player 02";
		}
		
		if(PlayerPrefs.HasKey("Player3"))
		{
			text_03_name.text = PlayerPrefs.GetString("Player3");
		}else{
			text_03_name.text = "Player 03";
		}
		
		if(PlayerPrefs.HasKey("Player4"))
		{
			text_04_name.text = PlayerPrefs.GetString("Player4");
		}else{
			text_04_name.text = "Player 04";
		}
		
		if(PlayerPrefs.HasKey("Player5"))
		{
			text_05_name.text = PlayerPrefs.GetString("Player5");
		}else{
			text_05_name.text = "Player 05";
		}
		
		// GetInt returns 0 for a slot that was never written, so empty rows read 0; these
		// constants are the same strings AddScore builds as "SCORE" + i.
		text_01_score.text = PlayerPrefs.GetInt(PlayerPrefsScript.SCORE1).ToString();
		text_02_score.text = PlayerPrefs.GetInt(PlayerPrefsScript.SCORE2).ToString();
		text_03_score.text = PlayerPrefs.GetInt(PlayerPrefsScript.SCORE3).ToString();
		text_04_score.text = PlayerPrefs.GetInt(PlayerPrefsScript.SCORE4).ToString();
		text_05_score.text = PlayerPrefs.GetInt(PlayerPrefsScript.SCORE5).ToString();	
		
		playagain = GameObject.Find("playagain");
		
		// PlayerDies.killPlayer saves "Game" here before it loads this scene, so this branch means
		// the table follows a finished run.
		last_loaded = PlayerPrefsScript.ReadPrefString("last_loaded");		
		
		if("Game".Equals(last_loaded))
		{
			LoadLanguageAfterDeath();
			
			// This overwrites tmp after the language method has used it; the after-death
			// background goes on the object named "Cube".
			tmp = Resources.Load("android_menu_score_after_death_no_achievements_no_leaderboard") as TextAsset;
		
			imgTexture = new Texture2D(1024,1024);
			imgTexture.LoadImage(tmp.bytes);
	
			_background = GameObject.Find("Cube");
			_background.renderer.material.mainTexture = imgTexture;
			
			// AddScore sets this only when the score took a slot, and it stays true until GetName
			// finishes.
			if(showKeyboard)
			{
				
				// The current playerName, at first "Your Name", is passed as the placeholder; the
				// last saved name, if there is one, is then prefilled as the text.
				keyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default, false, false, false, false, playerName);
				
				
				if(keyboard != null)
				{
					string lastUsedName = PlayerPrefs.GetString(LAST_PLAYER);
					
					if(string.Empty != lastUsedName)
					{
						keyboard.text = lastUsedName;
					}
				}
			}	
		}else{	
				
			LoadLanguageFromMenu();
			
			tmp = Resources.Load("android_menu_score_no_achievements_no_leaderboard") as TextAsset;
		
			imgTexture = new Texture2D(1024,1024);
			imgTexture.LoadImage(tmp.bytes);
	
			_background = GameObject.Find("Cube");
			_background.renderer.material.mainTexture = imgTexture;
			
			playagain.collider.isTrigger = true;
		}
	}
	
	/// <summary>
	/// Coroutine that waits for the form post to finish and then logs either the response text or
	/// the error; nothing else reads the result.
	/// </summary>
	private IEnumerator WaitForRequest(WWW www)
    {
        yield return www;

        // check for errors
        if (www.error == null)
        {
            Debug.Log("WWW Ok!: " + www.data);
        } else {
            Debug.Log("WWW Error: "+ www.error);
        }
    }
	
	// Update is called once per frame
	void Update () {
		
		// Name entry is polled every frame, but only after a game and only while AddScore's flag
		// is still set.
		if("Game".Equals(last_loaded))
		{
			
			if(showKeyboard)
			{
				GetName();	
			}
		}
	}
	
	void GetName()
	{

		// Returns at once until the keyboard reports done, so Update keeps calling it each frame.
		if(keyboard != null && keyboard.done )
		{
			
			// Names are cut to 8 characters before they are shown, saved and sent; for example,
			// "ABCDEFGHIJ" becomes "ABCDEFGH".
			if(keyboard.text.Length > 8)
			{
				keyboard.text = keyboard.text.Substring(0, 8);
			}
			
			playerName = keyboard.text;	
			
			PlayerPrefs.SetString(LAST_PLAYER, playerName);
			
			// entryNr is the slot that AddScore filled with "---", and values 1 to 5 map to
			// text_01 to text_05. If the key is missing, no row is renamed, but the name is still
			// saved and posted.
			if(PlayerPrefs.HasKey("entryNr"))
			{
				int label_nr = PlayerPrefs.GetInt("entryNr");
				
				if(label_nr == 1)
				{
					text_01_name.text = playerName;
					PlayerPrefs.SetString("Player1", playerName);
				}else if(label_nr == 2)
				{
					text_02_name.text = playerName;
					PlayerPrefs.SetString("Player2", playerName);
				}
				else if(label_nr == 3)
				{
					text_03_name.text = playerName;
					PlayerPrefs.SetString("Player3", playerName);
				}
				else if(label_nr == 4)
				{
					text_04_name.text = playerName;
					PlayerPrefs.SetString("Player4", playerName);
				}
				else if(label_nr == 5)
				{
					text_05_name.text = playerName;
					PlayerPrefs.SetString("Player5", playerName);
				}	
			}
			
			// Cleared so that a later keyboard entry cannot rename the same slot unless AddScore
			// records one again.
			PlayerPrefs.DeleteKey("entryNr");
			
			string url = "http://www.gamescores.example/globalscoresdemo.php";
		    
			WWWForm form = new WWWForm();
			form.AddField("s46drfvoz8f97weftvzb", playerName);
			form.AddField("z8fevgf2uebf2972g3efg", score_for_php);

			WWW w = new WWW(url, form);
        	StartCoroutine(WaitForRequest(w));
			
			// Clearing the flag stops Update from calling this again.
			showKeyboard = false;
		}
	}
	
	/// <summary>
	/// Called from PlayerDies.killPlayer before the scene change. It reports the score to Game
	/// Center under two board ids, then walks the slots from the top as an insertion. Once the
	/// score reaches a slot, each following stored slot takes the entry displaced from the slot
	/// above, and the first empty slot takes the last carried entry and ends the walk. Example:
	/// slots 50, 30, 10, empty, empty and score 40 give 50, 40 with "---", 30, 10, empty, and
	/// entryNr = 2.
	/// </summary>
	public static void AddScore(int score)
	{
		GameCenterBinding.reportScore(score, "Highscore");
		
		GameCenterBinding.reportScore(score, "1");
		
		score_for_php = score;
		
		// Removes a stale slot marker so that the first slot this call changes is the one
		// recorded.
		PlayerPrefs.DeleteKey("entryNr");
		
		int currentScore = score;
		int oldScore = 0;
		
		string currentPlayer = string.Empty;
		string oldPlayer = string.Empty;
		
		// If all five slots hold higher scores, nothing is written and showKeyboard keeps its
		// previous value.
		for(int i = 1; i < 6; i++)
		{	
			string key = "SCORE" + i.ToString();

			if(PlayerPrefs.HasKey(key))
			{
				int value = PlayerPrefs.GetInt(key);
				
				// On a tie the new score goes above the old one. Because currentScore becomes each
				// displaced score, every later stored slot also shifts, and with all five slots
				// full the lowest entry falls off.
				if(value <= currentScore)
				{
					
					oldScore = PlayerPrefs.GetInt(key);
				
					oldPlayer = PlayerPrefs.GetString("Player" + i.ToString());
				
					PlayerPrefs.SetInt(key, currentScore);
					
					showKeyboard = true;
					
					// Only the first slot changed gets the "---" placeholder name and is recorded
					// for GetName; later slots receive the carried name.
					if(!PlayerPrefs.HasKey("entryNr")){
					
					PlayerPrefs.SetString("Player" + i.ToString(), "---");
					
					PlayerPrefs.SetInt("entryNr", i);	
						
					}else
					{
						PlayerPrefs.SetString("Player" + i.ToString(), currentPlayer);	
					}
					
					currentScore = oldScore;
					currentPlayer = oldPlayer;
				}
					
			}else{
				
				// A missing key is an empty row, so the carried score and name land here and
				// nothing further moves. With no keys at all, the score goes to SCORE1.
				PlayerPrefs.SetInt(key, currentScore);
					
				showKeyboard = true;
				
				if(!PlayerPrefs.HasKey("entryNr")){
				
				PlayerPrefs.SetString("Player" + i.ToString(), "---");
					
				PlayerPrefs.SetInt("entryNr", i);					
				
				}else
					{
						PlayerPrefs.SetString("Player" + i.ToString(), currentPlayer);	
					}
				
				currentScore = 0;
				currentPlayer = string.Empty;
				break;
			}
		}
		
	}
}
