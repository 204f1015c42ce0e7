/*
 * Tracks achievement progress, saves it in PlayerPrefs, and turns gameplay events into progress.
 * Start looks up the achievements by gameCenterID and restores saved state. Update adds frame time
 * to three timed achievements, and the public event methods reset or advance the others. When an
 * achievement reaches its target, AchievementEarned stores "true", reports it to Game Center and
 * starts both the popup and the unlock bar. OnDisable writes unfinished progress back as strings.
 */
using System.Linq;
using UnityEngine;
using System.Collections;

public class AchievementManager : MonoBehaviour
{
    /// <summary>
    /// Only 0 and 1 move the popup on screen; any other value leaves it where it is until the
    /// coroutine sends x to 100.
    /// </summary>
    private int mydevice; //0 = iPhone, 1 = iPad
	
	public Achievement[]  Achievements;
	public AudioClip  earnedSound;
	
	private float showAchievementTimer = 5.0f;
	private bool  showEarnedAchievement;
    /// <summary>
    /// Static, so every manager instance moves the same popup transform.
    /// </summary>
    private static Transform achievementEarned;
    /// <summary>
    /// Baseline for playerHeight, which only counts the change since the previous call.
    /// </summary>
    private int   lastPlayerHeight;
	
	private Achievement little_red_shifter;
	private Achievement little_green_shifter;
	private Achievement noone_likes_left;
	private Achievement cant_touch_this;
	private Achievement who_needs_walls;
	private Achievement good_climber;
	private Achievement so_l33t;
	private Achievement so_fast_so_huerious;
	private Achievement this_color_suits_me;
	private Achievement little_chameleon;
	private Achievement chameleon;
	private Achievement maelstrom;
	private Achievement little_hue_shifter;
	private Achievement rainbow;
	private Achievement a_lot_of_boost;
	private Achievement little_blue_shifter;
	private Achievement such_great_heights;
	private Achievement big_hue_shifter;
	private Achievement monster_killer;
	private Achievement boost_master;
	
	/// <summary>
	/// timeCheck compares the stored progress of so_fast_so_huerious against this many units.
	/// </summary>
	private const float FAST_SECTION_TIME = 35.0f;
    private const float MOVE_EARNED_ACHIEVEMENT_CUBE_TO_X_POSITION = 46.0f;
    private const float MOVE_EARNED_ACHIEVEMENT_CUBE_TO_Y_POSITION = 9.0f;
	
	void Start()
	{
        mydevice = PlayerPrefs.GetInt("deviceID");
        achievementEarned = GameObject.Find("AchievementEarned").transform;
        
        // Every ID from 2 to 21 must exist in Achievements, because Update and the event methods
        // read .earned on these fields before any null check.
        little_red_shifter		= GetAchievementByNumber(2);
        little_green_shifter	= GetAchievementByNumber(3);
        noone_likes_left		= GetAchievementByNumber(4);
        cant_touch_this			= GetAchievementByNumber(5);			
        who_needs_walls			= GetAchievementByNumber(6);
        good_climber			= GetAchievementByNumber(7);
        so_l33t					= GetAchievementByNumber(8);
        so_fast_so_huerious		= GetAchievementByNumber(9);
        this_color_suits_me		= GetAchievementByNumber(10);
        little_chameleon		= GetAchievementByNumber(11);
        chameleon				= GetAchievementByNumber(12);
        maelstrom				= GetAchievementByNumber(13);
        little_hue_shifter		= GetAchievementByNumber(14);
        rainbow					= GetAchievementByNumber(15);
        a_lot_of_boost			= GetAchievementByNumber(16);
        little_blue_shifter		= GetAchievementByNumber(17);
        such_great_heights		= GetAchievementByNumber(18);
        big_hue_shifter			= GetAchievementByNumber(19);
        monster_killer			= GetAchievementByNumber(20);
        boost_master			= GetAchievementByNumber(21);
        
        // Loading walks the same array objects the fields point to, so the fields see the restored
        // state.
        getOrInitiatePayerPrefs();
        // Starting at 0 means the first playerHeight call counts the whole height as progress.
        lastPlayerHeight = 0;
    }
    
    void Update()
    {
		// Releasing T shows the popup without earning anything.
		if (Input.GetKeyUp("t"))
		{
			StartCoroutine(earnedAchievementPopup());
		}
		// Timed achievements gain progress in seconds; maelstrom gains none while the level number
		// is 1.
		float delta = Time.deltaTime;
        if (!maelstrom.earned && RowSpawnerScript.currentLevelNr != 1)
		   AddProgressToAchievement(maelstrom, delta);
		if (!little_hue_shifter.earned)
			AddProgressToAchievement(little_hue_shifter, delta);
		if (!big_hue_shifter.earned)
			AddProgressToAchievement(big_hue_shifter, delta);
	}
    
	public void getOrInitiatePayerPrefs()
	{
		// Goes through all the achievements in the array and tries to load data from PlayerPrefs.
		// If there's no data, sets the earned state to false and current progress to 0.
		foreach ( Achievement achievement in Achievements )
		{
			// Check if achievement has already data in PlayerPrefs
			if ( PlayerPrefs.HasKey(achievement.nameInPlayerPrefs) )
			{
				// If it was already earned, set the earned boolean
				if ( PlayerPrefs.GetString(achievement.nameInPlayerPrefs) == "true" )
				{
					achievement.earned = true;
				}
				// If not, load the current progress
				else
				{
					// Saved progress is a float string, for example "2.5" gives 2.5. float.Parse
					// throws on any other text. Calling setProgress directly here can set earned
					// without AchievementEarned running.
					achievement.setProgress(float.Parse(PlayerPrefs.GetString(achievement.nameInPlayerPrefs)));
				}
			}
			// If it doesn't have any data in PlayerPrefs, set value false
			else
			{
				// A missing key is created as "0", so the next load reads progress 0.
				PlayerPrefs.SetString(achievement.nameInPlayerPrefs, "" + 0);
				achievement.setProgress(0);
			}
		}
	}
	
	public Achievement GetAchievementByNumber(int achievementNumber)
	{
		// Returns the first match when IDs repeat, and null when none matches.
		return Achievements.FirstOrDefault(achievement => achievement.gameCenterID == achievementNumber);
	}
	
	public void AddProgressToAchievement( Achievement achievement, float progressAmount )
	{
		// Progress is dropped while boosting or while pauseState is nonzero. Because the null
		// check sits inside this gate, a null achievement is ignored silently in those states.
		// SetProgressToAchievement has no such gate.
		if (!PlayerScript.boostNow && touchEvents.pauseState == 0)
		{
			// Safety block if the achievement doesn't exist
			if (achievement == null)
			{
				Log.debug("AchievementManager::AddProgressToAchievement() - Trying to add progress to an achievemnet that doesn't exist");
				return;
			}
			// addProgress returns true only on the call that crosses the target, so
			// AchievementEarned runs once per achievement.
			if (achievement.addProgress( progressAmount ))
			{
				AchievementEarned(achievement);
			}
		}
	}
	
	public void SetProgressToAchievement( Achievement achievement, float newProgress )
	{
		// Safety block if the achievement doesn't exist
		if ( achievement == null ) 
		{
			Log.debug( "AchievementManager::SetProgressToAchievement() - Trying to add progress to an achievemnet that doesn't exist" );
			return;
		}
		if ( achievement.setProgress( newProgress ) )
		{
			AchievementEarned( achievement );
		}
	}
	
	public float GetProgressOfAchievement( Achievement achievement )
	{
		// Safety block if the achievement doesn't exist
		if ( achievement == null ) 
		{
			Log.debug( "AchievementManager::GetProgressOfAchievement() - Trying to get progress of an achievemnet that doesn't exist" );
			return 0.0f;
		}
		return achievement.getProgress();
	}
	
	private void AchievementEarned( Achievement achievement )
	{
		// "true" replaces the stored progress string; getOrInitiatePayerPrefs reads it back as
		// earned.
		PlayerPrefs.SetString( achievement.nameInPlayerPrefs, "true" ); 	// Store earned achievement
       	GameCenterBinding.reportAchievement( achievement.gameCenterID.ToString(), 100.0f ); // Store for GameCenter
		StartCoroutine(earnedAchievementPopup()); //start achievement on screen		
		// Needs an AchievmentUnlockBarControler on the same GameObject as this manager.
		GetComponent<AchievmentUnlockBarControler>().AchievmentUnlockedwithID(achievement.gameCenterID);
		Log.debug("achievement unlocked: "+achievement.name+" "+achievement.getProgress());
	}
	
	// Following are a specific behaviours for some achievements
	
	public void playerFalling()
	{
		// A fall sets the progress of these three achievements back to zero.
		if (!maelstrom.earned)
			SetProgressToAchievement(maelstrom, 0.0f);
		if (!good_climber.earned)
			SetProgressToAchievement(good_climber, 0.0f);
		if (!this_color_suits_me.earned)
			SetProgressToAchievement(this_color_suits_me, 0.0f);
	}
	
	public void playerClimbing()
	{
		// Climbing also resets maelstrom, then adds one step to each of the two climbing counters.
		if (!maelstrom.earned)
			SetProgressToAchievement(maelstrom, 0.0f);
		if (!this_color_suits_me.earned)
			AddProgressToAchievement(this_color_suits_me, 1.0f);
		if (!good_climber.earned)
			AddProgressToAchievement(good_climber, 1.0f);
	}
	
	public void playerHeight(int currentPlayerHeight)
	{
		// Progress is the height difference: with last 10 and current 14 it adds 4, and a lower
		// height adds a negative amount.
		float progress = currentPlayerHeight - lastPlayerHeight;
		lastPlayerHeight = currentPlayerHeight;
		
		if (!so_l33t.earned)
			AddProgressToAchievement(so_l33t, progress);
		if(!such_great_heights.earned)
			AddProgressToAchievement(such_great_heights, progress);
	}
	
	public void timeCheck()
	{
		if (!so_fast_so_huerious.earned)
		{
			// Progress at or below 35 is replaced with 5000, which earns the achievement when its
			// targetProgress is at most 5000.
			if (GetProgressOfAchievement(so_fast_so_huerious) <= FAST_SECTION_TIME)
			{
				SetProgressToAchievement(so_fast_so_huerious, 5000);
			}
		}
	}
	
	public void colorChange(int color)
	{
		// Colours 1, 2 and 3 feed the red, green and blue shifters. Any colour value, including
		// others, counts toward both chameleon achievements.
		switch (color) {
		case 1:
			if (!little_red_shifter.earned)
				AddProgressToAchievement(little_red_shifter, 1.0f);
			break;
		case 2:
			if (!little_green_shifter.earned)
				AddProgressToAchievement(little_green_shifter, 1.0f);
			break;
		case 3:
			if (!little_blue_shifter.earned)
				AddProgressToAchievement(little_blue_shifter, 1.0f);
			break;
		}
		if (!chameleon.earned)
			AddProgressToAchievement(chameleon, 1.0f);
		if (!little_chameleon.earned)
			AddProgressToAchievement(little_chameleon, 1.0f);
	}
    
	void OnDisable()
	{
		// Everytime the game is restarted or minimized, save current progress to PlayerPrefs
		foreach ( Achievement achievement in Achievements )
		{
			// If achievement is earned, don't save progress
			if ( !achievement.earned && !achievement.dontSaveProgress )
			{
				// The float is written as a string, which float.Parse reads back on the next load.
				PlayerPrefs.SetString(achievement.nameInPlayerPrefs, "" + achievement.getProgress());
			}
		}
		
	}

    /// <summary>
    /// Moves the popup to a position that depends on the device, waits 5 seconds, then moves it off
    /// screen. Overlapping runs each move it away after their own 5 seconds.
    /// </summary>
    IEnumerator earnedAchievementPopup()
    {
        Vector3 temp = achievementEarned.position;

        if (mydevice == 0) // iPhone
        {
            temp.x = MOVE_EARNED_ACHIEVEMENT_CUBE_TO_X_POSITION;
            temp.y = MOVE_EARNED_ACHIEVEMENT_CUBE_TO_Y_POSITION;
            temp.z = -1.0f;
        }
        else if (mydevice == 1) // iPad
        {
            temp.x = 48.6f;
            temp.y = 8.6f;
            temp.z = -1.0f;
        }
        
        achievementEarned.position = temp;

        yield return new WaitForSeconds(5.0f);

        // Only x changes here; y and z keep their on-screen values.
        temp.x = 100.0f;

        achievementEarned.position = temp;
    }
}
