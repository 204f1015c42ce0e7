/*
 * Builds levels as lists of five-slot rows, where each slot holds one of the int codes below. The
 * constructor fills an easy pool and a medium pool of color rows, gives the hard and expert pools
 * the medium list, seeds a difficulty queue, and reads a saved tutorial-skip flag. getNextLevel
 * creates a Level, gives it the easy pool, adds fixed rows, then calls generateLevel, which tops
 * the list up to NUMBER_OF_ROWS with rows from LevelDictionary.getRandomRow. All random picks
 * share the static previousRowIndex across every pool, so getNextLevel resets it before each
 * level. BoostSection is a Level made only of fixed rows, and Monster holds two ints that a Level
 * can map by key.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Turns difficulty pools of five-slot color rows into levels. The constants below are the slot
/// values stored in every row array.
/// </summary>
public class RowSpawnLevelManager {

	/// <summary>
	/// Slot codes are compared by value, so the numbers must stay distinct. BAD is 6 while SPECIAL
	/// and SPECIAL2 are 4 and 5, so the order of these declarations does not match the numeric
	/// order.
	/// </summary>
	public const int EMPTY = 0;
	public const int RED = 1;
	public const int BLUE = 2;
	public const int GREEN = 3;
	public const int BAD = 6;
	public const int SPECIAL = 4;
	public const int SPECIAL2 = 5;

	/// <summary>
	/// Thresholds for the percentage rolls that getRandomRow makes on hard pools. Random.Range(0,
	/// 100) yields 0 to 99, and a slot changes only when the roll is strictly greater. So 75 leaves
	/// 24 winning rolls out of 100 (76..99), and 85 leaves 14 (86..99). Raising either value makes
	/// the change rarer.
	/// </summary>
	public const int EMPTY_PROBABILITY = 75;
	public const int BAD_PROBABILITY = 85;

	/// <summary>
	/// One pool per difficulty. Hard and expert are given the medium pool's row list, so the three
	/// pools share a single List instance.
	/// </summary>
	LevelDictionary lvlDictEasy, lvlDictMedium, lvlDictHard, lvlDictExpert;

	/// <summary>
	/// Maps a level number to a queue of difficulty codes. setupMasterPlan fills it, and
	/// getNextLevel points currentDifficultyQueue at the stored queue when the upcoming level
	/// number is a key. The queue reference itself is assigned, so dequeuing through
	/// currentDifficultyQueue would also empty the entry held here.
	/// </summary>
	Dictionary<int, Queue<int>> levelModes = new Dictionary<int, Queue<int>>();
	/// <summary>
	/// Starts empty and gets difficulty 0 (easy) from the constructor. It keeps that single entry
	/// until a level number matches a key in levelModes.
	/// </summary>
	Queue<int> currentDifficultyQueue = new Queue<int>();
	/// <summary>
	/// Set to true only by checkSkipTutorialLevels; nothing in this class sets it back to false.
	/// </summary>
	public bool skipTutorialLevels = false;

	public RowSpawnLevelManager()
	{
		// Order matters: initMediumDictionary must run before initHardDictionary and
		// initExpertDictionary, because both read lvlDictMedium.rows. If medium were still null,
		// those calls would throw NullReferenceException.
		setupMasterPlan();
		initEasyDictionary();
		initMediumDictionary();
		initHardDictionary();
		initExpertDictionary();
		checkSkipTutorialLevels();

		currentDifficultyQueue.Enqueue(0);
	}

	/// <summary>
	/// Index of the last row picked by any LevelDictionary. Because it is static, it is shared by
	/// every pool and every manager instance, so a pick from one pool steers the next pick from
	/// another. -1 never equals a valid index, so the first draw after a reset is not retried.
	/// </summary>
	static int previousRowIndex = -1;

	void setupMasterPlan()
	{

		// These locals repeat the LevelDictionary difficulty codes 0 to 3. The keys are the level
		// numbers where the plan changes: 1 easy, 5 medium, 7 hard then medium, 10 hard. Levels
		// between keys keep whatever queue was assigned last. Dictionary.Add throws on a repeated
		// key, so each level number may appear only once.
		int easy = 0, medium = 1, hard = 2, expert = 3;
		levelModes.Add(1, new Queue<int>(new int[]{easy}));
		levelModes.Add(5, new Queue<int>(new int[]{medium}));
		// A Queue built from an array dequeues in array order, so hard comes out before medium.
		levelModes.Add(7, new Queue<int>(new int[]{hard, medium}));
		levelModes.Add(10, new Queue<int>(new int[]{hard}));
	}

	/// <summary>
	/// Fills the easy pool with 63 rows, each using at most two of the three colors; only the
	/// all-RED, all-GREEN and all-BLUE rows use a single color. addRow stores each array reference,
	/// and getRandomRow clones before editing, so these arrays stay as written.
	/// </summary>
	void initEasyDictionary()
	{
		lvlDictEasy = new LevelDictionary(LevelDictionary.DIFFICULTY_EASY);
		lvlDictEasy.addRow(new int[]{RED, RED, RED, RED, RED});
		lvlDictEasy.addRow(new int[]{RED, RED, RED, GREEN, GREEN});
		lvlDictEasy.addRow(new int[]{RED, RED, RED, BLUE, BLUE});
		lvlDictEasy.addRow(new int[]{RED, RED, GREEN, RED, GREEN});
		lvlDictEasy.addRow(new int[]{RED, RED, GREEN, GREEN, RED});
		lvlDictEasy.addRow(new int[]{RED, RED, GREEN, GREEN, GREEN});
		lvlDictEasy.addRow(new int[]{RED, RED, BLUE, RED, BLUE});
		lvlDictEasy.addRow(new int[]{RED, RED, BLUE, BLUE, RED});
		lvlDictEasy.addRow(new int[]{RED, RED, BLUE, BLUE, BLUE});
		lvlDictEasy.addRow(new int[]{RED, GREEN, RED, RED, GREEN});
		lvlDictEasy.addRow(new int[]{RED, GREEN, RED, GREEN, RED});
		lvlDictEasy.addRow(new int[]{RED, GREEN, RED, GREEN, GREEN});
		lvlDictEasy.addRow(new int[]{RED, GREEN, GREEN, RED, RED});
		lvlDictEasy.addRow(new int[]{RED, GREEN, GREEN, RED, GREEN});
		lvlDictEasy.addRow(new int[]{RED, GREEN, GREEN, GREEN, RED});
		lvlDictEasy.addRow(new int[]{RED, BLUE, RED, RED, BLUE});
		lvlDictEasy.addRow(new int[]{RED, BLUE, RED, BLUE, RED});
		lvlDictEasy.addRow(new int[]{RED, BLUE, RED, BLUE, BLUE});
		lvlDictEasy.addRow(new int[]{RED, BLUE, BLUE, RED, RED});
		lvlDictEasy.addRow(new int[]{RED, BLUE, BLUE, RED, BLUE});
		lvlDictEasy.addRow(new int[]{RED, BLUE, BLUE, BLUE, RED});
		lvlDictEasy.addRow(new int[]{GREEN, RED, RED, RED, GREEN});
		lvlDictEasy.addRow(new int[]{GREEN, RED, RED, GREEN, RED});
		lvlDictEasy.addRow(new int[]{GREEN, RED, RED, GREEN, GREEN});
		lvlDictEasy.addRow(new int[]{GREEN, RED, GREEN, RED, RED});
		lvlDictEasy.addRow(new int[]{GREEN, RED, GREEN, RED, GREEN});
		lvlDictEasy.addRow(new int[]{GREEN, RED, GREEN, GREEN, RED});
		lvlDictEasy.addRow(new int[]{GREEN, GREEN, RED, RED, RED});
		lvlDictEasy.addRow(new int[]{GREEN, GREEN, RED, RED, GREEN});
		lvlDictEasy.addRow(new int[]{GREEN, GREEN, RED, GREEN, RED});
		lvlDictEasy.addRow(new int[]{GREEN, GREEN, GREEN, RED, RED});
		lvlDictEasy.addRow(new int[]{GREEN, GREEN, GREEN, GREEN, GREEN});
		lvlDictEasy.addRow(new int[]{GREEN, GREEN, GREEN, BLUE, BLUE});
		lvlDictEasy.addRow(new int[]{GREEN, GREEN, BLUE, GREEN, BLUE});
		lvlDictEasy.addRow(new int[]{GREEN, GREEN, BLUE, BLUE, GREEN});
		lvlDictEasy.addRow(new int[]{GREEN, GREEN, BLUE, BLUE, BLUE});
		lvlDictEasy.addRow(new int[]{GREEN, BLUE, GREEN, GREEN, BLUE});
		lvlDictEasy.addRow(new int[]{GREEN, BLUE, GREEN, BLUE, GREEN});
		lvlDictEasy.addRow(new int[]{GREEN, BLUE, GREEN, BLUE, BLUE});
		lvlDictEasy.addRow(new int[]{GREEN, BLUE, BLUE, GREEN, GREEN});
		lvlDictEasy.addRow(new int[]{GREEN, BLUE, BLUE, GREEN, BLUE});
		lvlDictEasy.addRow(new int[]{GREEN, BLUE, BLUE, BLUE, GREEN});
		lvlDictEasy.addRow(new int[]{BLUE, RED, RED, RED, BLUE});
		lvlDictEasy.addRow(new int[]{BLUE, RED, RED, BLUE, RED});
		lvlDictEasy.addRow(new int[]{BLUE, RED, RED, BLUE, BLUE});
		lvlDictEasy.addRow(new int[]{BLUE, RED, BLUE, RED, RED});
		lvlDictEasy.addRow(new int[]{BLUE, RED, BLUE, RED, BLUE});
		lvlDictEasy.addRow(new int[]{BLUE, RED, BLUE, BLUE, RED});
		lvlDictEasy.addRow(new int[]{BLUE, GREEN, GREEN, GREEN, BLUE});
		lvlDictEasy.addRow(new int[]{BLUE, GREEN, GREEN, BLUE, GREEN});
		lvlDictEasy.addRow(new int[]{BLUE, GREEN, GREEN, BLUE, BLUE});
		lvlDictEasy.addRow(new int[]{BLUE, GREEN, BLUE, GREEN, GREEN});
		lvlDictEasy.addRow(new int[]{BLUE, GREEN, BLUE, GREEN, BLUE});
		lvlDictEasy.addRow(new int[]{BLUE, GREEN, BLUE, BLUE, GREEN});
		lvlDictEasy.addRow(new int[]{BLUE, BLUE, RED, RED, RED});
		lvlDictEasy.addRow(new int[]{BLUE, BLUE, RED, RED, BLUE});
		lvlDictEasy.addRow(new int[]{BLUE, BLUE, RED, BLUE, RED});
		lvlDictEasy.addRow(new int[]{BLUE, BLUE, GREEN, GREEN, GREEN});
		lvlDictEasy.addRow(new int[]{BLUE, BLUE, GREEN, GREEN, BLUE});
		lvlDictEasy.addRow(new int[]{BLUE, BLUE, GREEN, BLUE, GREEN});
		lvlDictEasy.addRow(new int[]{BLUE, BLUE, BLUE, RED, RED});
		lvlDictEasy.addRow(new int[]{BLUE, BLUE, BLUE, GREEN, GREEN});
		lvlDictEasy.addRow(new int[]{BLUE, BLUE, BLUE, BLUE, BLUE});
		
	}

	/// <summary>
	/// Fills the medium pool with 243 rows, which is 3^5. They cover every arrangement of RED,
	/// GREEN and BLUE over five slots, listed like counting in base 3 with RED, GREEN, BLUE as
	/// digits 0, 1, 2. Adding or removing a row here also changes the hard and expert pools, which
	/// share this list.
	/// </summary>
	void initMediumDictionary()
	{
		lvlDictMedium = new LevelDictionary(LevelDictionary.DIFFICULTY_MEDIUM);
		lvlDictMedium.addRow(new int[]{RED, RED, RED, RED, RED});
		lvlDictMedium.addRow(new int[]{RED, RED, RED, RED, GREEN});
		lvlDictMedium.addRow(new int[]{RED, RED, RED, RED, BLUE});
		lvlDictMedium.addRow(new int[]{RED, RED, RED, GREEN, RED});
		lvlDictMedium.addRow(new int[]{RED, RED, RED, GREEN, GREEN});
		lvlDictMedium.addRow(new int[]{RED, RED, RED, GREEN, BLUE});
		lvlDictMedium.addRow(new int[]{RED, RED, RED, BLUE, RED});
		lvlDictMedium.addRow(new int[]{RED, RED, RED, BLUE, GREEN});
		lvlDictMedium.addRow(new int[]{RED, RED, RED, BLUE, BLUE});
		lvlDictMedium.addRow(new int[]{RED, RED, GREEN, RED, RED});
		lvlDictMedium.addRow(new int[]{RED, RED, GREEN, RED, GREEN});
		lvlDictMedium.addRow(new int[]{RED, RED, GREEN, RED, BLUE});
		lvlDictMedium.addRow(new int[]{RED, RED, GREEN, GREEN, RED});
		lvlDictMedium.addRow(new int[]{RED, RED, GREEN, GREEN, GREEN});
		lvlDictMedium.addRow(new int[]{RED, RED, GREEN, GREEN, BLUE});
		lvlDictMedium.addRow(new int[]{RED, RED, GREEN, BLUE, RED});
		lvlDictMedium.addRow(new int[]{RED, RED, GREEN, BLUE, GREEN});
		lvlDictMedium.addRow(new int[]{RED, RED, GREEN, BLUE, BLUE});
		lvlDictMedium.addRow(new int[]{RED, RED, BLUE, RED, RED});
		lvlDictMedium.addRow(new int[]{RED, RED, BLUE, RED, GREEN});
		lvlDictMedium.addRow(new int[]{RED, RED, BLUE, RED, BLUE});
		lvlDictMedium.addRow(new int[]{RED, RED, BLUE, GREEN, RED});
		lvlDictMedium.addRow(new int[]{RED, RED, BLUE, GREEN, GREEN});
		lvlDictMedium.addRow(new int[]{RED, RED, BLUE, GREEN, BLUE});
		lvlDictMedium.addRow(new int[]{RED, RED, BLUE, BLUE, RED});
		lvlDictMedium.addRow(new int[]{RED, RED, BLUE, BLUE, GREEN});
		lvlDictMedium.addRow(new int[]{RED, RED, BLUE, BLUE, BLUE});
		lvlDictMedium.addRow(new int[]{RED, GREEN, RED, RED, RED});
		lvlDictMedium.addRow(new int[]{RED, GREEN, RED, RED, GREEN});
		lvlDictMedium.addRow(new int[]{RED, GREEN, RED, RED, BLUE});
		lvlDictMedium.addRow(new int[]{RED, GREEN, RED, GREEN, RED});
		lvlDictMedium.addRow(new int[]{RED, GREEN, RED, GREEN, GREEN});
		lvlDictMedium.addRow(new int[]{RED, GREEN, RED, GREEN, BLUE});
		lvlDictMedium.addRow(new int[]{RED, GREEN, RED, BLUE, RED});
		lvlDictMedium.addRow(new int[]{RED, GREEN, RED, BLUE, GREEN});
		lvlDictMedium.addRow(new int[]{RED, GREEN, RED, BLUE, BLUE});
		lvlDictMedium.addRow(new int[]{RED, GREEN, GREEN, RED, RED});
		lvlDictMedium.addRow(new int[]{RED, GREEN, GREEN, RED, GREEN});
		lvlDictMedium.addRow(new int[]{RED, GREEN, GREEN, RED, BLUE});
		lvlDictMedium.addRow(new int[]{RED, GREEN, GREEN, GREEN, RED});
		lvlDictMedium.addRow(new int[]{RED, GREEN, GREEN, GREEN, GREEN});
		lvlDictMedium.addRow(new int[]{RED, GREEN, GREEN, GREEN, BLUE});
		lvlDictMedium.addRow(new int[]{RED, GREEN, GREEN, BLUE, RED});
		lvlDictMedium.addRow(new int[]{RED, GREEN, GREEN, BLUE, GREEN});
		lvlDictMedium.addRow(new int[]{RED, GREEN, GREEN, BLUE, BLUE});
		lvlDictMedium.addRow(new int[]{RED, GREEN, BLUE, RED, RED});
		lvlDictMedium.addRow(new int[]{RED, GREEN, BLUE, RED, GREEN});
		lvlDictMedium.addRow(new int[]{RED, GREEN, BLUE, RED, BLUE});
		lvlDictMedium.addRow(new int[]{RED, GREEN, BLUE, GREEN, RED});
		lvlDictMedium.addRow(new int[]{RED, GREEN, BLUE, GREEN, GREEN});
		lvlDictMedium.addRow(new int[]{RED, GREEN, BLUE, GREEN, BLUE});
		lvlDictMedium.addRow(new int[]{RED, GREEN, BLUE, BLUE, RED});
		lvlDictMedium.addRow(new int[]{RED, GREEN, BLUE, BLUE, GREEN});
		lvlDictMedium.addRow(new int[]{RED, GREEN, BLUE, BLUE, BLUE});
		lvlDictMedium.addRow(new int[]{RED, BLUE, RED, RED, RED});
		lvlDictMedium.addRow(new int[]{RED, BLUE, RED, RED, GREEN});
		lvlDictMedium.addRow(new int[]{RED, BLUE, RED, RED, BLUE});
		lvlDictMedium.addRow(new int[]{RED, BLUE, RED, GREEN, RED});
		lvlDictMedium.addRow(new int[]{RED, BLUE, RED, GREEN, GREEN});
		lvlDictMedium.addRow(new int[]{RED, BLUE, RED, GREEN, BLUE});
		lvlDictMedium.addRow(new int[]{RED, BLUE, RED, BLUE, RED});
		lvlDictMedium.addRow(new int[]{RED, BLUE, RED, BLUE, GREEN});
		lvlDictMedium.addRow(new int[]{RED, BLUE, RED, BLUE, BLUE});
		lvlDictMedium.addRow(new int[]{RED, BLUE, GREEN, RED, RED});
		lvlDictMedium.addRow(new int[]{RED, BLUE, GREEN, RED, GREEN});
		lvlDictMedium.addRow(new int[]{RED, BLUE, GREEN, RED, BLUE});
		lvlDictMedium.addRow(new int[]{RED, BLUE, GREEN, GREEN, RED});
		lvlDictMedium.addRow(new int[]{RED, BLUE, GREEN, GREEN, GREEN});
		lvlDictMedium.addRow(new int[]{RED, BLUE, GREEN, GREEN, BLUE});
		lvlDictMedium.addRow(new int[]{RED, BLUE, GREEN, BLUE, RED});
		lvlDictMedium.addRow(new int[]{RED, BLUE, GREEN, BLUE, GREEN});
		lvlDictMedium.addRow(new int[]{RED, BLUE, GREEN, BLUE, BLUE});
		lvlDictMedium.addRow(new int[]{RED, BLUE, BLUE, RED, RED});
		lvlDictMedium.addRow(new int[]{RED, BLUE, BLUE, RED, GREEN});
		lvlDictMedium.addRow(new int[]{RED, BLUE, BLUE, RED, BLUE});
		lvlDictMedium.addRow(new int[]{RED, BLUE, BLUE, GREEN, RED});
		lvlDictMedium.addRow(new int[]{RED, BLUE, BLUE, GREEN, GREEN});
		lvlDictMedium.addRow(new int[]{RED, BLUE, BLUE, GREEN, BLUE});
		lvlDictMedium.addRow(new int[]{RED, BLUE, BLUE, BLUE, RED});
		lvlDictMedium.addRow(new int[]{RED, BLUE, BLUE, BLUE, GREEN});
		lvlDictMedium.addRow(new int[]{RED, BLUE, BLUE, BLUE, BLUE});
		lvlDictMedium.addRow(new int[]{GREEN, RED, RED, RED, RED});
		lvlDictMedium.addRow(new int[]{GREEN, RED, RED, RED, GREEN});
		lvlDictMedium.addRow(new int[]{GREEN, RED, RED, RED, BLUE});
		lvlDictMedium.addRow(new int[]{GREEN, RED, RED, GREEN, RED});
		lvlDictMedium.addRow(new int[]{GREEN, RED, RED, GREEN, GREEN});
		lvlDictMedium.addRow(new int[]{GREEN, RED, RED, GREEN, BLUE});
		lvlDictMedium.addRow(new int[]{GREEN, RED, RED, BLUE, RED});
		lvlDictMedium.addRow(new int[]{GREEN, RED, RED, BLUE, GREEN});
		lvlDictMedium.addRow(new int[]{GREEN, RED, RED, BLUE, BLUE});
		lvlDictMedium.addRow(new int[]{GREEN, RED, GREEN, RED, RED});
		lvlDictMedium.addRow(new int[]{GREEN, RED, GREEN, RED, GREEN});
		lvlDictMedium.addRow(new int[]{GREEN, RED, GREEN, RED, BLUE});
		lvlDictMedium.addRow(new int[]{GREEN, RED, GREEN, GREEN, RED});
		lvlDictMedium.addRow(new int[]{GREEN, RED, GREEN, GREEN, GREEN});
		lvlDictMedium.addRow(new int[]{GREEN, RED, GREEN, GREEN, BLUE});
		lvlDictMedium.addRow(new int[]{GREEN, RED, GREEN, BLUE, RED});
		lvlDictMedium.addRow(new int[]{GREEN, RED, GREEN, BLUE, GREEN});
		lvlDictMedium.addRow(new int[]{GREEN, RED, GREEN, BLUE, BLUE});
		lvlDictMedium.addRow(new int[]{GREEN, RED, BLUE, RED, RED});
		lvlDictMedium.addRow(new int[]{GREEN, RED, BLUE, RED, GREEN});
		lvlDictMedium.addRow(new int[]{GREEN, RED, BLUE, RED, BLUE});
		lvlDictMedium.addRow(new int[]{GREEN, RED, BLUE, GREEN, RED});
		lvlDictMedium.addRow(new int[]{GREEN, RED, BLUE, GREEN, GREEN});
		lvlDictMedium.addRow(new int[]{GREEN, RED, BLUE, GREEN, BLUE});
		lvlDictMedium.addRow(new int[]{GREEN, RED, BLUE, BLUE, RED});
		lvlDictMedium.addRow(new int[]{GREEN, RED, BLUE, BLUE, GREEN});
		lvlDictMedium.addRow(new int[]{GREEN, RED, BLUE, BLUE, BLUE});
		lvlDictMedium.addRow(new int[]{GREEN, GREEN, RED, RED, RED});
		lvlDictMedium.addRow(new int[]{GREEN, GREEN, RED, RED, GREEN});
		lvlDictMedium.addRow(new int[]{GREEN, GREEN, RED, RED, BLUE});
		lvlDictMedium.addRow(new int[]{GREEN, GREEN, RED, GREEN, RED});
		lvlDictMedium.addRow(new int[]{GREEN, GREEN, RED, GREEN, GREEN});
		lvlDictMedium.addRow(new int[]{GREEN, GREEN, RED, GREEN, BLUE});
		lvlDictMedium.addRow(new int[]{GREEN, GREEN, RED, BLUE, RED});
		lvlDictMedium.addRow(new int[]{GREEN, GREEN, RED, BLUE, GREEN});
		lvlDictMedium.addRow(new int[]{GREEN, GREEN, RED, BLUE, BLUE});
		lvlDictMedium.addRow(new int[]{GREEN, GREEN, GREEN, RED, RED});
		lvlDictMedium.addRow(new int[]{GREEN, GREEN, GREEN, RED, GREEN});
		lvlDictMedium.addRow(new int[]{GREEN, GREEN, GREEN, RED, BLUE});
		lvlDictMedium.addRow(new int[]{GREEN, GREEN, GREEN, GREEN, RED});
		lvlDictMedium.addRow(new int[]{GREEN, GREEN, GREEN, GREEN, GREEN});
		lvlDictMedium.addRow(new int[]{GREEN, GREEN, GREEN, GREEN, BLUE});
		lvlDictMedium.addRow(new int[]{GREEN, GREEN, GREEN, BLUE, RED});
		lvlDictMedium.addRow(new int[]{GREEN, GREEN, GREEN, BLUE, GREEN});
		lvlDictMedium.addRow(new int[]{GREEN, GREEN, GREEN, BLUE, BLUE});
		lvlDictMedium.addRow(new int[]{GREEN, GREEN, BLUE, RED, RED});
		lvlDictMedium.addRow(new int[]{GREEN, GREEN, BLUE, RED, GREEN});
		lvlDictMedium.addRow(new int[]{GREEN, GREEN, BLUE, RED, BLUE});
		lvlDictMedium.addRow(new int[]{GREEN, GREEN, BLUE, GREEN, RED});
		lvlDictMedium.addRow(new int[]{GREEN, GREEN, BLUE, GREEN, GREEN});
		lvlDictMedium.addRow(new int[]{GREEN, GREEN, BLUE, GREEN, BLUE});
		lvlDictMedium.addRow(new int[]{GREEN, GREEN, BLUE, BLUE, RED});
		lvlDictMedium.addRow(new int[]{GREEN, GREEN, BLUE, BLUE, GREEN});
		lvlDictMedium.addRow(new int[]{GREEN, GREEN, BLUE, BLUE, BLUE});
		lvlDictMedium.addRow(new int[]{GREEN, BLUE, RED, RED, RED});
		lvlDictMedium.addRow(new int[]{GREEN, BLUE, RED, RED, GREEN});
		lvlDictMedium.addRow(new int[]{GREEN, BLUE, RED, RED, BLUE});
		lvlDictMedium.addRow(new int[]{GREEN, BLUE, RED, GREEN, RED});
		lvlDictMedium.addRow(new int[]{GREEN, BLUE, RED, GREEN, GREEN});
		lvlDictMedium.addRow(new int[]{GREEN, BLUE, RED, GREEN, BLUE});
		lvlDictMedium.addRow(new int[]{GREEN, BLUE, RED, BLUE, RED});
		lvlDictMedium.addRow(new int[]{GREEN, BLUE, RED, BLUE, GREEN});
		lvlDictMedium.addRow(new int[]{GREEN, BLUE, RED, BLUE, BLUE});
		lvlDictMedium.addRow(new int[]{GREEN, BLUE, GREEN, RED, RED});
		lvlDictMedium.addRow(new int[]{GREEN, BLUE, GREEN, RED, GREEN});
		lvlDictMedium.addRow(new int[]{GREEN, BLUE, GREEN, RED, BLUE});
		lvlDictMedium.addRow(new int[]{GREEN, BLUE, GREEN, GREEN, RED});
		lvlDictMedium.addRow(new int[]{GREEN, BLUE, GREEN, GREEN, GREEN});
		lvlDictMedium.addRow(new int[]{GREEN, BLUE, GREEN, GREEN, BLUE});
		lvlDictMedium.addRow(new int[]{GREEN, BLUE, GREEN, BLUE, RED});
		lvlDictMedium.addRow(new int[]{GREEN, BLUE, GREEN, BLUE, GREEN});
		lvlDictMedium.addRow(new int[]{GREEN, BLUE, GREEN, BLUE, BLUE});
		lvlDictMedium.addRow(new int[]{GREEN, BLUE, BLUE, RED, RED});
		lvlDictMedium.addRow(new int[]{GREEN, BLUE, BLUE, RED, GREEN});
		lvlDictMedium.addRow(new int[]{GREEN, BLUE, BLUE, RED, BLUE});
		lvlDictMedium.addRow(new int[]{GREEN, BLUE, BLUE, GREEN, RED});
		lvlDictMedium.addRow(new int[]{GREEN, BLUE, BLUE, GREEN, GREEN});
		lvlDictMedium.addRow(new int[]{GREEN, BLUE, BLUE, GREEN, BLUE});
		lvlDictMedium.addRow(new int[]{GREEN, BLUE, BLUE, BLUE, RED});
		lvlDictMedium.addRow(new int[]{GREEN, BLUE, BLUE, BLUE, GREEN});
		lvlDictMedium.addRow(new int[]{GREEN, BLUE, BLUE, BLUE, BLUE});
		lvlDictMedium.addRow(new int[]{BLUE, RED, RED, RED, RED});
		lvlDictMedium.addRow(new int[]{BLUE, RED, RED, RED, GREEN});
		lvlDictMedium.addRow(new int[]{BLUE, RED, RED, RED, BLUE});
		lvlDictMedium.addRow(new int[]{BLUE, RED, RED, GREEN, RED});
		lvlDictMedium.addRow(new int[]{BLUE, RED, RED, GREEN, GREEN});
		lvlDictMedium.addRow(new int[]{BLUE, RED, RED, GREEN, BLUE});
		lvlDictMedium.addRow(new int[]{BLUE, RED, RED, BLUE, RED});
		lvlDictMedium.addRow(new int[]{BLUE, RED, RED, BLUE, GREEN});
		lvlDictMedium.addRow(new int[]{BLUE, RED, RED, BLUE, BLUE});
		lvlDictMedium.addRow(new int[]{BLUE, RED, GREEN, RED, RED});
		lvlDictMedium.addRow(new int[]{BLUE, RED, GREEN, RED, GREEN});
		lvlDictMedium.addRow(new int[]{BLUE, RED, GREEN, RED, BLUE});
		lvlDictMedium.addRow(new int[]{BLUE, RED, GREEN, GREEN, RED});
		lvlDictMedium.addRow(new int[]{BLUE, RED, GREEN, GREEN, GREEN});
		lvlDictMedium.addRow(new int[]{BLUE, RED, GREEN, GREEN, BLUE});
		lvlDictMedium.addRow(new int[]{BLUE, RED, GREEN, BLUE, RED});
		lvlDictMedium.addRow(new int[]{BLUE, RED, GREEN, BLUE, GREEN});
		lvlDictMedium.addRow(new int[]{BLUE, RED, GREEN, BLUE, BLUE});
		lvlDictMedium.addRow(new int[]{BLUE, RED, BLUE, RED, RED});
		lvlDictMedium.addRow(new int[]{BLUE, RED, BLUE, RED, GREEN});
		lvlDictMedium.addRow(new int[]{BLUE, RED, BLUE, RED, BLUE});
		lvlDictMedium.addRow(new int[]{BLUE, RED, BLUE, GREEN, RED});
		lvlDictMedium.addRow(new int[]{BLUE, RED, BLUE, GREEN, GREEN});
		lvlDictMedium.addRow(new int[]{BLUE, RED, BLUE, GREEN, BLUE});
		lvlDictMedium.addRow(new int[]{BLUE, RED, BLUE, BLUE, RED});
		lvlDictMedium.addRow(new int[]{BLUE, RED, BLUE, BLUE, GREEN});
		lvlDictMedium.addRow(new int[]{BLUE, RED, BLUE, BLUE, BLUE});
		lvlDictMedium.addRow(new int[]{BLUE, GREEN, RED, RED, RED});
		lvlDictMedium.addRow(new int[]{BLUE, GREEN, RED, RED, GREEN});
		lvlDictMedium.addRow(new int[]{BLUE, GREEN, RED, RED, BLUE});
		lvlDictMedium.addRow(new int[]{BLUE, GREEN, RED, GREEN, RED});
		lvlDictMedium.addRow(new int[]{BLUE, GREEN, RED, GREEN, GREEN});
		lvlDictMedium.addRow(new int[]{BLUE, GREEN, RED, GREEN, BLUE});
		lvlDictMedium.addRow(new int[]{BLUE, GREEN, RED, BLUE, RED});
		lvlDictMedium.addRow(new int[]{BLUE, GREEN, RED, BLUE, GREEN});
		lvlDictMedium.addRow(new int[]{BLUE, GREEN, RED, BLUE, BLUE});
		lvlDictMedium.addRow(new int[]{BLUE, GREEN, GREEN, RED, RED});
		lvlDictMedium.addRow(new int[]{BLUE, GREEN, GREEN, RED, GREEN});
		lvlDictMedium.addRow(new int[]{BLUE, GREEN, GREEN, RED, BLUE});
		lvlDictMedium.addRow(new int[]{BLUE, GREEN, GREEN, GREEN, RED});
		lvlDictMedium.addRow(new int[]{BLUE, GREEN, GREEN, GREEN, GREEN});
		lvlDictMedium.addRow(new int[]{BLUE, GREEN, GREEN, GREEN, BLUE});
		lvlDictMedium.addRow(new int[]{BLUE, GREEN, GREEN, BLUE, RED});
		lvlDictMedium.addRow(new int[]{BLUE, GREEN, GREEN, BLUE, GREEN});
		lvlDictMedium.addRow(new int[]{BLUE, GREEN, GREEN, BLUE, BLUE});
		lvlDictMedium.addRow(new int[]{BLUE, GREEN, BLUE, RED, RED});
		lvlDictMedium.addRow(new int[]{BLUE, GREEN, BLUE, RED, GREEN});
		lvlDictMedium.addRow(new int[]{BLUE, GREEN, BLUE, RED, BLUE});
		lvlDictMedium.addRow(new int[]{BLUE, GREEN, BLUE, GREEN, RED});
		lvlDictMedium.addRow(new int[]{BLUE, GREEN, BLUE, GREEN, GREEN});
		lvlDictMedium.addRow(new int[]{BLUE, GREEN, BLUE, GREEN, BLUE});
		lvlDictMedium.addRow(new int[]{BLUE, GREEN, BLUE, BLUE, RED});
		lvlDictMedium.addRow(new int[]{BLUE, GREEN, BLUE, BLUE, GREEN});
		lvlDictMedium.addRow(new int[]{BLUE, GREEN, BLUE, BLUE, BLUE});
		lvlDictMedium.addRow(new int[]{BLUE, BLUE, RED, RED, RED});
		lvlDictMedium.addRow(new int[]{BLUE, BLUE, RED, RED, GREEN});
		lvlDictMedium.addRow(new int[]{BLUE, BLUE, RED, RED, BLUE});
		lvlDictMedium.addRow(new int[]{BLUE, BLUE, RED, GREEN, RED});
		lvlDictMedium.addRow(new int[]{BLUE, BLUE, RED, GREEN, GREEN});
		lvlDictMedium.addRow(new int[]{BLUE, BLUE, RED, GREEN, BLUE});
		lvlDictMedium.addRow(new int[]{BLUE, BLUE, RED, BLUE, RED});
		lvlDictMedium.addRow(new int[]{BLUE, BLUE, RED, BLUE, GREEN});
		lvlDictMedium.addRow(new int[]{BLUE, BLUE, RED, BLUE, BLUE});
		lvlDictMedium.addRow(new int[]{BLUE, BLUE, GREEN, RED, RED});
		lvlDictMedium.addRow(new int[]{BLUE, BLUE, GREEN, RED, GREEN});
		lvlDictMedium.addRow(new int[]{BLUE, BLUE, GREEN, RED, BLUE});
		lvlDictMedium.addRow(new int[]{BLUE, BLUE, GREEN, GREEN, RED});
		lvlDictMedium.addRow(new int[]{BLUE, BLUE, GREEN, GREEN, GREEN});
		lvlDictMedium.addRow(new int[]{BLUE, BLUE, GREEN, GREEN, BLUE});
		lvlDictMedium.addRow(new int[]{BLUE, BLUE, GREEN, BLUE, RED});
		lvlDictMedium.addRow(new int[]{BLUE, BLUE, GREEN, BLUE, GREEN});
		lvlDictMedium.addRow(new int[]{BLUE, BLUE, GREEN, BLUE, BLUE});
		lvlDictMedium.addRow(new int[]{BLUE, BLUE, BLUE, RED, RED});
		lvlDictMedium.addRow(new int[]{BLUE, BLUE, BLUE, RED, GREEN});
		lvlDictMedium.addRow(new int[]{BLUE, BLUE, BLUE, RED, BLUE});
		lvlDictMedium.addRow(new int[]{BLUE, BLUE, BLUE, GREEN, RED});
		lvlDictMedium.addRow(new int[]{BLUE, BLUE, BLUE, GREEN, GREEN});
		lvlDictMedium.addRow(new int[]{BLUE, BLUE, BLUE, GREEN, BLUE});
		lvlDictMedium.addRow(new int[]{BLUE, BLUE, BLUE, BLUE, RED});
		lvlDictMedium.addRow(new int[]{BLUE, BLUE, BLUE, BLUE, GREEN});
		lvlDictMedium.addRow(new int[]{BLUE, BLUE, BLUE, BLUE, BLUE});
	}
	
	/// <summary>
	/// Shares the medium list rather than copying it. What differs is the difficulty code, which
	/// makes getRandomRow blank or spoil slots in the rows it returns.
	/// </summary>
	void initHardDictionary()
	{
		lvlDictHard = new LevelDictionary(LevelDictionary.DIFFICULTY_HARD);
		lvlDictHard.rows = lvlDictMedium.rows;
	}
	
	/// <summary>
	/// Also shares the medium list. DIFFICULTY_EXPERT does not enter the hard-only branch of
	/// getRandomRow, so expert draws come back as plain copies, the same as medium draws.
	/// </summary>
	void initExpertDictionary()
	{
		lvlDictExpert = new LevelDictionary(LevelDictionary.DIFFICULTY_EXPERT);
		lvlDictExpert.rows = lvlDictMedium.rows;
	}

	public LevelDictionary getLevelDictionary(int difficulty)
	{
		// Any code outside 0 to 3, such as DIFFICULTY_OMG (4) or -1, falls through to the easy
		// pool instead of returning null.
		switch (difficulty) 
		{
		case LevelDictionary.DIFFICULTY_EASY:
			return lvlDictEasy;
		case LevelDictionary.DIFFICULTY_MEDIUM:
			return lvlDictMedium;
		case LevelDictionary.DIFFICULTY_HARD:
			return lvlDictHard;
		case LevelDictionary.DIFFICULTY_EXPERT:
			return lvlDictExpert;
		default:
			return lvlDictEasy;
		}
	}
	
	public Level getNextLevel(int currentLevelNr)
	{
		// Takes the number of the level just finished. For input 4 the next level is 5, a key in
		// levelModes, so currentDifficultyQueue becomes the queue holding medium (1). Each call
		// builds a fresh Level.
		int nextLevel = currentLevelNr+1;

		// Reset so the first random draw of the new level is not retried against the last row
		// picked for the previous level.
		previousRowIndex = -1;
		if(levelModes.ContainsKey(nextLevel))
		{
			currentDifficultyQueue = levelModes[nextLevel];
		}

		Level result = new Level();
		// The easy pool is used whatever the current difficulty queue holds.
		result.setLevelDictionary(getLevelDictionary(LevelDictionary.DIFFICULTY_EASY));
		
		// Thirty-nine preset rows follow, exactly NUMBER_OF_ROWS, so generateLevel asks for 39 -
		// 39 = 0 random rows and the level is these rows in this order. With more presets the
		// amount goes negative, getRandomRows loops zero times, and all presets are kept. Removing
		// rows lets the easy pool fill the gap at the end.
		result.addPresetRow(new int[]{  RED,   RED,   RED,   RED,   RED});
		result.addPresetRow(new int[]{GREEN, GREEN, GREEN, GREEN, GREEN});
		result.addPresetRow(new int[]{ BLUE,  BLUE,  BLUE,  BLUE,  BLUE});
		
		result.addPresetRow(new int[]{  RED,   RED,   RED,   RED,   RED});
		result.addPresetRow(new int[]{GREEN, GREEN, GREEN, GREEN, GREEN});
		result.addPresetRow(new int[]{ BLUE,  BLUE,  BLUE,  BLUE,  BLUE});

		result.addPresetRow(new int[]{  RED,   RED,   RED, GREEN, GREEN});
		result.addPresetRow(new int[]{ BLUE,  BLUE,  BLUE,  BLUE,  BLUE});
		result.addPresetRow(new int[]{GREEN, GREEN, GREEN,   RED,   RED});
		result.addPresetRow(new int[]{ BLUE,  BLUE,  BLUE,  BLUE,  BLUE});
		
		result.addPresetRow(new int[]{  RED,   RED, GREEN, GREEN, GREEN});
		result.addPresetRow(new int[]{ BLUE,  BLUE,  BLUE,  BLUE,  BLUE});
		result.addPresetRow(new int[]{GREEN, GREEN,   RED,   RED,   RED});
		result.addPresetRow(new int[]{ BLUE,  BLUE,  BLUE,  BLUE,  BLUE});
		
		result.addPresetRow(new int[]{  RED,   RED,   RED,   RED,   RED});
		result.addPresetRow(new int[]{ BLUE,  BLUE,  BLUE, GREEN, GREEN});
		result.addPresetRow(new int[]{  RED,   RED,   RED,   RED,   RED});
		result.addPresetRow(new int[]{ BLUE,  BLUE, GREEN, GREEN, GREEN});
		result.addPresetRow(new int[]{  RED,   RED,   RED,   RED,   RED});
		result.addPresetRow(new int[]{ BLUE,  BLUE,  BLUE, GREEN, GREEN});
		result.addPresetRow(new int[]{  RED,   RED,   RED,   RED,   RED});
		result.addPresetRow(new int[]{GREEN, GREEN, GREEN, GREEN, GREEN});
		result.addPresetRow(new int[]{  RED,   RED,  BLUE,  BLUE,  BLUE});
		result.addPresetRow(new int[]{GREEN, GREEN, GREEN, GREEN, GREEN});
		result.addPresetRow(new int[]{  RED,   RED,   RED,  BLUE,  BLUE});
		result.addPresetRow(new int[]{GREEN, GREEN, GREEN, GREEN, GREEN});
		result.addPresetRow(new int[]{  RED,   RED,  BLUE,  BLUE,  BLUE});
		result.addPresetRow(new int[]{GREEN, GREEN, GREEN, GREEN, GREEN});
		result.addPresetRow(new int[]{  RED,   RED,   RED,  BLUE,  BLUE});
		result.addPresetRow(new int[]{GREEN, GREEN, GREEN, GREEN, GREEN});
		result.addPresetRow(new int[]{ BLUE,  BLUE,  BLUE,  BLUE,  BLUE});
		result.addPresetRow(new int[]{GREEN, GREEN, GREEN, GREEN, GREEN});
		result.addPresetRow(new int[]{  RED,   RED,   RED,   RED,   RED});
		result.addPresetRow(new int[]{GREEN, GREEN, GREEN, GREEN, GREEN});
		result.addPresetRow(new int[]{ BLUE,  BLUE,  BLUE,  BLUE,  BLUE});
		result.addPresetRow(new int[]{  RED,   RED,   RED, GREEN, GREEN});
		result.addPresetRow(new int[]{GREEN, GREEN,  BLUE,  BLUE,  BLUE});
		result.addPresetRow(new int[]{  RED,   RED,   RED, GREEN, GREEN});
		result.addPresetRow(new int[]{GREEN, GREEN,  BLUE,  BLUE,  BLUE});

		
		// Must run after the presets are added and after setLevelDictionary. It appends random
		// rows after the presets and replaces the rows list with a new one.
		result.generateLevel();

		// Key 34 is below the 39 rows, so it falls inside the level. The value is null, so readers
		// of rowsWithMonsters must allow a key without a Monster. Add throws on a repeated key,
		// but that cannot happen here because the Level is new.
		result.rowsWithMonsters.Add(34, null);
		
		return result;
	}

	void checkSkipTutorialLevels()
	{
		// The -1 default covers a key that was never saved. The flag turns on only when the stored
		// value equals PlayerScript.SKIP_YES; any other value leaves it unchanged.
		int skipTut = PlayerPrefs.GetInt(PlayerScript.SKIP_TUTORIAL, -1);
		if(skipTut == PlayerScript.SKIP_YES)
			skipTutorialLevels = true;
	}

	///===============================**********************************============================///
	//				BOOST SECTION 
	///===============================**********************************============================///
	public class BoostSection : Level
	{
		/// <summary>
		/// Matches the number of rows the constructor adds: one SPECIAL row, nine EMPTY rows and
		/// one SPECIAL2 row, 1 + 9 + 1 = 11. Changing the rows without changing this value makes
		/// the two disagree.
		/// </summary>
		public const int NR_OF_BOOST_PLATFORMS = 11;

		/// <summary>
		/// Calls the parameterless Level constructor, so levelDictionary stays null and the level
		/// consists only of the rows added here. The outer class's constants are usable without
		/// qualification because this class is nested.
		/// </summary>
		public BoostSection() : base()
		{
			// Short local names keep the row literals aligned. They hold the same codes as the
			// outer constants.
			int sp = SPECIAL, empt = EMPTY, sp2 = SPECIAL2;
			this.addPresetRow(new int[] {sp, sp, sp, sp, sp});

			this.addPresetRow(new int[] {empt, empt, empt, empt, empt});
			this.addPresetRow(new int[] {empt, empt, empt, empt, empt});
			this.addPresetRow(new int[] {empt, empt, empt, empt, empt});
			this.addPresetRow(new int[] {empt, empt, empt, empt, empt});
			this.addPresetRow(new int[] {empt, empt, empt, empt, empt});
			this.addPresetRow(new int[] {empt, empt, empt, empt, empt});
			this.addPresetRow(new int[] {empt, empt, empt, empt, empt});
			this.addPresetRow(new int[] {empt, empt, empt, empt, empt});
			this.addPresetRow(new int[] {empt, empt, empt, empt, empt});
			
			
			this.addPresetRow(new int[] {sp2, sp2, sp2, sp2, sp2});

		}
	}

	///===============================**********************************============================///
	//				LEVEL
	///===============================**********************************============================///
	public class Level
	{
		/// <summary>
		/// Target length of a generated level; generateLevel fills from the current row count up to
		/// this value.
		/// </summary>
		public const int NUMBER_OF_ROWS = 39;
		/// <summary>
		/// Presets go here first, and addPresetRow stores array references rather than copies.
		/// generateLevel replaces this list object, so a reference taken earlier still sees only
		/// the presets.
		/// </summary>
		public List<int[]> rows = new List<int[]>();
		public LevelDictionary levelDictionary;

		public int monsterEvery = 0;

		/// <summary>
		/// getNextLevel adds key 34 with a null value, so values read from here can be null.
		/// </summary>
		public Dictionary<int, Monster> rowsWithMonsters = new Dictionary<int, Monster>();

		public Level(){}

		/// <summary>
		/// An alternative to calling setLevelDictionary later. Either way, generateLevel needs a
		/// non-null dictionary.
		/// </summary>
		public Level(LevelDictionary ld)
		{
			levelDictionary = ld;
		}

		public void addPresetRow(int[] row)
		{
			rows.Add(row);
		}

		public void generateLevel()
		{
			// With 10 presets this asks for 29 random rows; with 39 it asks for 0. If there are
			// more than 39 presets the value is negative, getRandomRows returns an empty list, and
			// no preset is dropped.
			int amountOfRandomRows = NUMBER_OF_ROWS - rows.Count;
			// This call resets the pool's BAD-slot counters, so each level starts that alternation
			// fresh. A null levelDictionary throws NullReferenceException here.
			List<int[]> randomRows = levelDictionary.getRandomRows(amountOfRandomRows);
			
			// A new list with presets first and random rows after, so the fixed opening of a level
			// always comes before anything drawn.
			List<int[]> newLevelRows = new List<int[]>();
			
			newLevelRows.AddRange(rows);
			newLevelRows.AddRange(randomRows);
			
			rows = newLevelRows;
			
		}

		public void setLevelDictionary(LevelDictionary ld)
		{
			levelDictionary = ld;
		}

	}

	///===============================**********************************============================///
	//				Level Dictionary
	///===============================**********************************============================///
	public class LevelDictionary
	{
		/// <summary>
		/// These codes match the easy, medium, hard and expert ints in setupMasterPlan. Only
		/// DIFFICULTY_HARD changes how rows are drawn, and DIFFICULTY_OMG has no pool of its own in
		/// getLevelDictionary.
		/// </summary>
		public const int DIFFICULTY_EASY = 0;
		public const int DIFFICULTY_MEDIUM = 1;
		public const int DIFFICULTY_HARD = 2;
		public const int DIFFICULTY_EXPERT = 3;
		public const int DIFFICULTY_OMG = 4;
		
		/// <summary>
		/// Flips on alternate rows in hard pools, so a BAD roll is attempted at most every other
		/// row.
		/// </summary>
		bool allowedToMakeBadBlock = false;
		
		/// <summary>
		/// Counts the rows returned since the last getRandomRows call; no BAD roll happens until it
		/// exceeds 2.
		/// </summary>
		int generatedRowsCount = 0;
		
		/// <summary>
		/// Public and assignable, which is how the hard and expert pools take the medium list. A
		/// change made through any of the three shows in all of them.
		/// </summary>
		public List<int[]> rows = new List<int[]>();
		public int difficulty = -1;
		
		public LevelDictionary(int difficulty)
		{
			this.difficulty = difficulty;
		}
		
		public void addRow(int[] r)
		{
			rows.Add(r);
		}
		
		public List<int[]> getRandomRows(int amount)
		{
			// Both counters reset per batch. Calling getRandomRow directly, without getRandomRows,
			// continues from the previous batch's state.
			generatedRowsCount = 0;
			allowedToMakeBadBlock = false;
			List<int[]> result = new List<int[]>();
			for (int i = 0; i < amount; i++) 
			{
				result.Add(getRandomRow());
			}
			
			
			return result;
		}
		
		public int[] getRandomRow()
		{
			int rowNums = this.rows.Count;
			
			// Unity's int Random.Range excludes the max, so this gives 0 to rowNums - 1. An empty
			// pool has no valid index, and the list lookup below throws.
			int rnd = Random.Range(0, rowNums);
			// Redraws while the pick equals the previous one, up to 20 extra times. With a
			// single-row pool every draw matches, so that row is returned after the 20 tries
			// anyway. Repeats are therefore unlikely but still possible.
			for (int i = 0; rnd == RowSpawnLevelManager.previousRowIndex && i < 20; i++) 
			{
				rnd = Random.Range(0, rowNums);
			}
			// Stored even when the retries gave up, so the next draw, from this pool or any other,
			// avoids this index.
			RowSpawnLevelManager.previousRowIndex = rnd;
			
			// Clone returns a new int array, so the EMPTY and BAD writes below do not change the
			// pool row, which other draws and other pools reuse.
			int[] row = (int[])this.rows[rnd].Clone();
			
			// Only hard pools modify rows. Trace of the BAD logic after getRandomRows: calls with
			// generatedRowsCount 0, 1 and 2 skip both branches. At 3 the flag is false, so the
			// else-if sets it true. At 4 a BAD roll is made and the flag is cleared; at 5 it is
			// set again; at 6 another roll is made. So BAD is tried on the 5th, 7th, 9th row, and
			// so on.
			if(difficulty == LevelDictionary.DIFFICULTY_HARD)
			{
				//EMPTY SLOTS
				int empty_rnd = Random.Range(0, 100);
				if(empty_rnd > EMPTY_PROBABILITY)
				{
					// Random.Range(0, 5) yields 0 to 4, one of the five slots. A row shorter than
					// five would be indexed out of range here.
					int empty_nr = Random.Range(0, 5);
					row[empty_nr] = EMPTY;
				}

				if(allowedToMakeBadBlock && generatedRowsCount > 2)
				{
					//BAD SLOTS
					int bad_rnd = Random.Range(0, 100);
					if(bad_rnd > BAD_PROBABILITY)
					{
						int nr = Random.Range(0, 5);
						// Runs after the EMPTY step, so when both pick the same slot, BAD
						// overwrites EMPTY. The flag below is cleared whether or not the roll
						// succeeded.
						row[nr] = BAD;
					}
					allowedToMakeBadBlock = false;
				}
				else if(generatedRowsCount > 2)
				{
					allowedToMakeBadBlock = true;
				}
			}

			// Counted for every pool, but only the hard branch reads it.
			generatedRowsCount++;
			return row;
		}
	}

	///===============================**********************************============================///
	//				Monster
	///===============================**********************************============================///
	public class Monster
	{
		/// <summary>
		/// Set together by setFromTo; nothing here checks their order or range.
		/// </summary>
		public int moveFrom;
		public int moveTo;

		public Monster(){}

		public void setFromTo(int moveFrom, int moveTo)
		{
			this.moveFrom = moveFrom;
			this.moveTo = moveTo;
		}
	}

}
