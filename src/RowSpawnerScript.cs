/*
 * Moves a spawner object toward five tiers above the player and builds the course from
 * RowSpawnLevelManager row data, using pooled copies of scene template objects from the
 * "TilesManager" pool. Start spawns the first batch of rows and a boost section. Update then
 * schedules buildLevel once per second, and each call adds up to five rows until the level runs
 * out, which flags the next level for fetching. When the spawner reaches a new multiple of 50
 * tiers, old platforms are despawned and the prefetched level is built from there. Monsters are
 * cleared five tiers earlier, and an enforcer object is repositioned at player tiers divisible by
 * 50.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class RowSpawnerScript : MonoBehaviour
{

    /// <summary>
    /// Tiers are found by integer division of a y position by this value, so y 35 lies in tier 5,
    /// and tier 5 is placed at y 30.
    /// </summary>
    public const int TIER_HEIGHT = 6; // HeightOfRow (was: height of Block 1, which is smallest block)

    /// <summary>
    /// X position of a single-cell block in the first cell of a row; each later cell starts
    /// BLOCKWIDTH units further right.
    /// </summary>
    private const float OFFSET_X = -12.1875f;
    /// <summary>
    /// Added to a block's x when a run of equal cells is merged: a run of n cells spans 5n units,
    /// so its center moves by half the extra width, 2.5 × (n − 1). That gives 2.5 for n = 2, 5 for
    /// n = 3, and 10 for n = 5.
    /// </summary>
    private const float OFFSET_X_2 = 2.5f;
    private const float OFFSET_X_3 = 5f;
    private const float OFFSET_X_4 = 7.5f;
    private const float OFFSET_X_5 = 10f;

    /// <summary>
    /// Lifts a monster's body (1.1) and its sprite (1.304) above the row height they are spawned
    /// for.
    /// </summary>
    private const float MONSTER_OFFSET_Y = 1.1f;
    private const float MONSTER_SPRITE_OFFSET_Y = 1.304f;

    /// <summary>
    /// Shared static field, recomputed every frame in Update from spawnerTier plus
    /// skippedTutorialLevels.
    /// </summary>
    public static int currentLevelNr;

    /// <summary>
    /// Also the batch size: spawnNewLevelRows spawns up to this many rows per call, and
    /// updateRowSpawnerPosition steers the spawner to exactly this many tiers above the player.
    /// </summary>
    private const int DISTANCE_TO_PLAYER = 5; // Distance Row Spawner to Player
    private const int BLOCKWIDTH = 5; // Block is 5 units wide (same for every block)


    private RowSpawnLevelManager levelManager;
    private GameObject player;

    /// <summary>
    /// Recomputed every frame from the spawner's y by updateRowSpawnerPosition; all level-change
    /// checks in Update are keyed on it.
    /// </summary>
    public int spawnerTier; // Which Tier is the spawner currently in?

    /// <summary>
    /// Five monster x positions, 5 units apart from −12.1875 to 7.8125. spawnMonster indexes them
    /// with a monster's moveFrom and moveTo minus one, so those values must lie in 1..5.
    /// </summary>
    private float[] MONSTER_X_POSITIONS = { OFFSET_X,
                                            (OFFSET_X + OFFSET_X_3),
                                            (OFFSET_X + OFFSET_X_5),
                                            (OFFSET_X + OFFSET_X_5 + OFFSET_X_3),
                                            (OFFSET_X + OFFSET_X_5 + OFFSET_X_5)};

    // Levels
    private RowSpawnLevelManager.BoostSection boostSection;
    /// <summary>
    /// The level whose rows spawnNewLevelRows is reading; it is replaced by nextLevel when the
    /// spawner reaches the next multiple of 50 tiers.
    /// </summary>
    private RowSpawnLevelManager.Level currentLevel;
    /// <summary>
    /// Fetched in Update once every row of currentLevel has spawned, so it is ready before the
    /// level change; it is set back to null after being swapped in.
    /// </summary>
    private RowSpawnLevelManager.Level nextLevel;


    // Prefabs (Boxes)
    private GameObject sprite_special; // Differs on device!
    private GameObject sprite_special2; // Differs on device!

    /// <summary>
    /// Sprite templates cloned by the pool, paired with the collider blocks below by color and run
    /// length (plain, then -2 to -5).
    /// </summary>
    private GameObject sprite_block00_5; // Differs on device!
    private GameObject sprite_block00_4; // Differs on device!
    private GameObject sprite_block00_3; // Differs on device!
    private GameObject sprite_block00_2; // Differs on device!
    private GameObject sprite_block00; // Differs on device!

    private GameObject sprite_block01_5; // Differs on device!
    private GameObject sprite_block01_4; // Differs on device!
    private GameObject sprite_block01_3; // Differs on device!
    private GameObject sprite_block01_2; // Differs on device!
    private GameObject sprite_block01; // Differs on device!

    private GameObject sprite_block02_5; // Differs on device!
    private GameObject sprite_block02_4; // Differs on device!
    private GameObject sprite_block02_3; // Differs on device!
    private GameObject sprite_block02_2; // Differs on device!
    private GameObject sprite_block02; // Differs on device!

    private GameObject sprite_block03; // Differs on device!
    private GameObject sprite_block03_2; // Differs on device!
    private GameObject sprite_enemy1; // Differs on device!


    /// <summary>
    /// Collider templates for red (00), green (01) and blue (02) runs of 1 to 5 cells, spawned at z
    /// 0 with their sprite counterparts at z −1.2.
    /// </summary>
    private GameObject block00;
    private GameObject block00_2;
    private GameObject block00_3;
    private GameObject block00_4;
    private GameObject block00_5;

    private GameObject block01;
    private GameObject block01_2;
    private GameObject block01_3;
    private GameObject block01_4;
    private GameObject block01_5;

    private GameObject block02;
    private GameObject block02_2;
    private GameObject block02_3;
    private GameObject block02_4;
    private GameObject block02_5;

    /// <summary>
    /// spawnRow spawns block03 for a single bad cell.
    /// </summary>
    private GameObject block03;
    private GameObject block03_2;

    private GameObject block_special_pause; // Block is invisible and triggers the 1sec #boost
    private GameObject block_special_pause2; // Block is invisible and triggers the 2sec #boost

    /// <summary>
    /// Template for a monster's body; its sprite is spawned separately and parented to it.
    /// </summary>
    private GameObject monsterPrefab;
    private GameObject forcefieldPrefab;


    // Allow levels to spawn higher and higher
    private int lastGeneratedLevelNr;


    // Instance Variables
    private float secondsPassed;
    /// <summary>
    /// Set by spawnNewLevelRows when the level's last row is placed. The next Update consumes it:
    /// it fetches nextLevel and clears the flag.
    /// </summary>
    private bool generateNextLevel;
    /// <summary>
    /// Index in currentLevel.rows of the next row to spawn; it advances by up to five per call and
    /// returns to 0 when the level is complete.
    /// </summary>
    private int spawnArrayIndex;

    /// <summary>
    /// Rows placed so far in the current level. It is incremented before handleMonsterSpawning
    /// runs, so the first row counts as 1, and it is reset to 0 when the level is complete.
    /// </summary>
    private int nrOfRowsSpawned;

    private int device; // 0 = iphone | 1=ipad

    /// <summary>
    /// Update reads this to schedule buildLevel once, then clears it. spawnNewLevelRows also clears
    /// it when the level is complete, so a level of five rows or fewer, finished in one call, is
    /// never scheduled.
    /// </summary>
    private bool currentlyBuildingLevel = true; // when loading the app, or a new level this ist True
    /// <summary>
    /// Y of the next row; spawnNewLevelRows adds TIER_HEIGHT after each row, and Update resets it
    /// to the new level's first height.
    /// </summary>
    private int spawnAtHeight = TIER_HEIGHT; // where to spawn the next row. Init with first row
    /// <summary>
    /// Cleared by spawnRow when a row contains a BAD or EMPTY cell, which skips monster spawning
    /// for that row; set back to true after each row.
    /// </summary>
    private bool allowMonsterSpawnOnThisRow = true;

    /// <summary>
    /// Sprites of colored blocks plus both parts of bad blocks, despawned together at a level
    /// change.
    /// </summary>
    private List<Transform> platforms = new List<Transform>();
    /// <summary>
    /// Boost blocks and sprites in spawn order, enqueued in pairs with the block first, so
    /// killBoostSection can drop the oldest pair.
    /// </summary>
    private Queue<Transform> boosts = new Queue<Transform>();
    /// <summary>
    /// Spawned monster bodies; their sprites are children and are despawned with them.
    /// </summary>
    private List<Transform> monsters = new List<Transform>();

    /// <summary>
    /// Colored block colliders, one list per color, all despawned by killAllThePlatforms.
    /// </summary>
    public List<Transform> platformsRed = new List<Transform>();
    public List<Transform> platformsGreen = new List<Transform>();
    public List<Transform> platformsBlue = new List<Transform>();

    /// <summary>
    /// Runs before Start, so initGameObjects sees the device value; PlayerPrefs.GetInt returns 0
    /// for a missing key, which selects the iPhone names.
    /// </summary>
    void Awake()
    {       
        device = PlayerPrefs.GetInt("deviceID");
    }
	/// <summary>
	/// Templates must be found before any row is spawned, since spawnRow clones them.
	/// </summary>
	void Start () {
        // Start Row Spawner on Zero
        initGameObjects();
	    levelManager = new RowSpawnLevelManager();
        player = GameObject.Find("Player");
        // Puts the spawner at tier 5 (y 30).
        updateSpawnerPosition(DISTANCE_TO_PLAYER);

        currentLevelNr = 0;
        // Skipping the tutorial starts at level 2. Below, lastGeneratedLevelNr and
        // skippedTutorialLevels are raised to match, so the tier-derived level number in Update
        // agrees.
        if(levelManager.skipTutorialLevels)
            currentLevelNr = 2;

        // Level 0, or 2 when the tutorial is skipped, is requested from the manager;
        // currentLevelNr is then overwritten every frame from spawnerTier.
        var firstLevel = levelManager.getNextLevel(currentLevelNr);
        currentLevel = firstLevel;

        // One boost section is created here and respawned for every level, 234 units above that
        // level's first row.
        boostSection = new RowSpawnLevelManager.BoostSection();

        // First rows go at y 6 (tier 1), matching spawnAtHeight's initial value, and the boost
        // section at y 240.
        var firstZeroHeight = TIER_HEIGHT;
        var firstBoostHeight = TIER_HEIGHT + 234; // 234 = Length of Level (39 Rows); 39 * 6 = 234
        
        // Spawns the first batch of up to five rows right away; the remaining rows follow through
        // buildLevel.
        spawnNewLevelRows(firstZeroHeight);
        spawnNewBoost(firstBoostHeight);

        // For Levelgeneration after: Which Level was build previously
        lastGeneratedLevelNr = 1;
        if(levelManager.skipTutorialLevels)
            lastGeneratedLevelNr = 3;
        if(levelManager.skipTutorialLevels)
            skippedTutorialLevels=2;

        enforcerTransform = GameObject.Find("block_enforcer").transform; // slaps player down every time the player is 50 rows higher than first level
    }
	
	// Update is called once per frame
	void Update () {
        // Moves the spawner at most one tier toward its target and refreshes playerTier and
        // spawnerTier before they are used below.
        updateRowSpawnerPosition();
        // For example, spawnerTier 120 gives 120 / 50 + 1 = 3, or 5 with two skipped tutorial
        // levels.
        currentLevelNr = (spawnerTier /50) + 1;
        currentLevelNr += skippedTutorialLevels;
        
        if (currentlyBuildingLevel)
        {
            // buildLevel is called now and then every second until spawnNewLevelRows cancels it
            // after the level's last row; each call places up to five rows.
            InvokeRepeating("buildLevel", 0, 1f); // Row-spawning is slowed down (1sec per row)

            currentlyBuildingLevel = false; // after invoking buildLevel() continue with Level Watching
        }
        else
        {
            // True five tiers before the next multiple of 50: with the spawner in tiers 0 to 49
            // the target is 1 × 50 − 5 = 45. The check repeats on every frame the spawner stays on
            // that tier; after the first call the monster list is empty.
            if (spawnerTier == ((currentLevelNr - skippedTutorialLevels) * 50) - 5)
            {
                // 5 Rows before a new level starts, Monsters disappear 
                killAllTheMonsters();
            }
            // Did the Player reach the top level? Generate a new level now!
            if ((spawnerTier %50 == 0) && (currentLevelNr > lastGeneratedLevelNr))
            {
                lastGeneratedLevelNr = currentLevelNr;

                currentlyBuildingLevel = true; // Start building level, again
                // Despawns the previous level's platforms before the new rows appear; boosts and
                // monsters are handled separately.
                killAllThePlatforms();


                // For spawnerTier 50 the first row goes at 51 × 6 = 306 and the boost section at
                // 540.
                int firstZeroHeight = (spawnerTier + 1) * TIER_HEIGHT; // First block in Tier_1 is in height 54 (Level 9 * 6)
                int firstBoostHeight = firstZeroHeight + 234; // 234 = Length of Level; 

                // Rows are placed at spawnAtHeight, so it must hold the new base before
                // spawnNewLevelRows runs; spawnArrayIndex is already 0 from the previous level's
                // completion.
                spawnAtHeight = firstZeroHeight;
                // nextLevel was fetched once the previous level finished spawning; clearing it
                // lets the next fetch fill it again.
                currentLevel = nextLevel;
                nextLevel = null;

                spawnNewLevelRows(firstZeroHeight);
                spawnNewBoost(firstBoostHeight);

                // Runs after the new boost section is queued, so the oldest entries dequeued
                // belong to the earlier level.
                killBoostSection(); // Delete BoostSection of previous Level

            }
        }

        // Check if next Level is available, if not generate it before the next Level is over
        if (generateNextLevel)
        {
            // Fetched with the level number of the frame that follows the current level's last
            // row.
            nextLevel = levelManager.getNextLevel(currentLevelNr);
            generateNextLevel = false;
        }



        // At player tiers 50, 100 and so on, the enforcer moves to the tier's height; tier 100
        // puts it at y 600. Clearing allowEnforcer keeps it from being repositioned again until
        // the flag is set true again.
        if (playerTier > 1 && playerTier % 50 == 0)
        {
            if (allowEnforcer)
            {
                float new_y = playerTier * TIER_HEIGHT;
                Vector3 new_pos = new Vector3(-2.22f, new_y, -0.5f);
                enforcerTransform.position = new_pos;
                allowEnforcer = false;
            }
        }
	}

    /// <summary>
    /// Shared static, rewritten every frame by updateRowSpawnerPosition.
    /// </summary>
    public static int playerTier = 0;
    /// <summary>
    /// Changes only y, to tier × TIER_HEIGHT; x and z are kept.
    /// </summary>
    private void updateSpawnerPosition(int tier) 
    {
        Vector3 new_pos = transform.position;

            new_pos.y = tier * TIER_HEIGHT;

        transform.position = new_pos;
    }


    private void updateRowSpawnerPosition()
    {
        // The cast applies to y before the division, so this is integer division truncating toward
        // zero: y 35.9 gives 35 / 6 = 5.
        playerTier = (int)player.transform.position.y / TIER_HEIGHT; // Which tier is the player in
        spawnerTier = ((int)transform.position.y) / TIER_HEIGHT;      // Which tier is that spawner in

        int distanceToPlayer = spawnerTier - playerTier;

        // Steps one tier per frame until the spawner is exactly DISTANCE_TO_PLAYER tiers above the
        // player, so a large jump is followed over several frames.
        if (distanceToPlayer < DISTANCE_TO_PLAYER)
        {
            spawnerTier ++;
            updateSpawnerPosition(spawnerTier);
        }
        else if (distanceToPlayer > DISTANCE_TO_PLAYER)
        {
            spawnerTier --;
            updateSpawnerPosition(spawnerTier);
        }
        else
        {
        }
    }

    /// <summary>
    /// Called by name through InvokeRepeating and CancelInvoke, so renaming it breaks the
    /// scheduling.
    /// </summary>
    private void buildLevel()
    {
        spawnNewLevelRows(spawnAtHeight);
    }

    #region Level & Platform Generation

        // Level:   Contains Tiers from ground floor to a final 50th Platform
        // Tiers:   Lines of Blocks with the same Height (Height of Tier == #HEIGHT)
        // Blocks:  Have variable width (1-5) of the same height

    public void spawnNewLevelRows(int height)
    {
        // Each call covers up to five rows from spawnArrayIndex, clamped to the row count: a
        // 39-row level is spawned as rows 0–4, 5–9, and so on up to 35–38.
        var currentIndex = spawnArrayIndex + DISTANCE_TO_PLAYER;

        if (currentIndex > currentLevel.rows.Count)
        {
            currentIndex = currentLevel.rows.Count;  
        }

        for (var j = spawnArrayIndex; j < currentIndex; j++) // (on load) only spawn FIVE rows!
        {
            var row = currentLevel.rows[j];
            spawnRow(row, spawnAtHeight);
            nrOfRowsSpawned++;

            // Reads the flag spawnRow set for this row, so monster placement uses the row just
            // spawned and the updated row count.
            if (allowMonsterSpawnOnThisRow)
                this.handleMonsterSpawning();


            allowMonsterSpawnOnThisRow = true;
            spawnAtHeight += TIER_HEIGHT; // Inc. height-pos one Block;
        }

        spawnArrayIndex = currentIndex;

        // The final batch ends the level: the row index and count reset, the repeating buildLevel
        // call stops, and the next level is requested.
        if (currentIndex == currentLevel.rows.Count)
        {
            spawnArrayIndex = 0;
            currentlyBuildingLevel = false;
            CancelInvoke("buildLevel");
            nrOfRowsSpawned = 0;

            // Trigger building of next level now
            generateNextLevel = true;
        }
    }

    /// <summary>
    /// Stacks every boost-section row upward from height, one TIER_HEIGHT apart, all in a single
    /// call.
    /// </summary>
    public void spawnNewBoost(int height) {
        var startAt = height;

        foreach (var row in boostSection.rows)
        {
            spawnRow(row, startAt);
            startAt += TIER_HEIGHT;
        }
    }


    /// <summary>
    /// Groups equal neighbouring cells into one block. For a row RED, RED, GREEN, the first cell
    /// only extends the run, the second spawns a two-cell red block at OFFSET_X + 2.5, and the
    /// third spawns a one-cell green block at OFFSET_X + 10. Each cell advances the x position by
    /// BLOCKWIDTH.
    /// </summary>
    public void spawnRow(int[] row, int height)
    {
        var width_counter = 0f; // Left to right (width)
        var length_counter = 1; // Front to back (length)


        for (var i = 0; i < row.Length; i++)
        {

            // The last cell has no neighbour, so it always closes its run.
            if ((i + 1) < row.Length) // Current Row-Element has to exist
            {
                // Next Row_Element is from the same type (increase counter)
                if (row[i] == row[i + 1])
                {
                    length_counter++;
                    continue;
                }
            }

            // Row_Element is different from next OR is the last in the entire row (i == row.Length)
            var blockType = row[i];

            Transform block = null;
            Transform sprite = null;

            // Colored runs of 1 to 5 cells each have their own block and sprite templates; blocks
            // sit at z 0 turned 90° about x, and sprites sit at z −1.2.
            switch (blockType)
            {

                case RowSpawnLevelManager.RED: // RED BRICK Block
                    if (length_counter == 1)
                    {
                        block = PoolManager.Pools["TilesManager"].Spawn(block00.transform,
                            new Vector3(OFFSET_X + width_counter, height, 0), Quaternion.Euler(90,0,0));
                        sprite = PoolManager.Pools["TilesManager"].Spawn(sprite_block00.transform,
                            new Vector3(OFFSET_X + width_counter, height, -1.2f), Quaternion.Euler(0,0,0));
                    }
                    if (length_counter == 2)
                    {
                        block = PoolManager.Pools["TilesManager"].Spawn(block00_2.transform,
                            new Vector3(OFFSET_X + width_counter + OFFSET_X_2, height, 0), Quaternion.Euler(90,0,0));
                        sprite = PoolManager.Pools["TilesManager"].Spawn(sprite_block00_2.transform,
                            new Vector3(OFFSET_X + width_counter + OFFSET_X_2, height, -1.2f), Quaternion.Euler(0,0,0));
                    }
                    if (length_counter == 3)
                    {
                        block = PoolManager.Pools["TilesManager"].Spawn(block00_3.transform,
                            new Vector3(OFFSET_X + width_counter + OFFSET_X_3, height, 0), Quaternion.Euler(90,0,0));
                        sprite = PoolManager.Pools["TilesManager"].Spawn(sprite_block00_3.transform,
                            new Vector3(OFFSET_X + width_counter + OFFSET_X_3, height, -1.2f), Quaternion.Euler(0,0,0));
                    }
                    if (length_counter == 4)
                    {
                        block = PoolManager.Pools["TilesManager"].Spawn(block00_4.transform,
                            new Vector3(OFFSET_X + width_counter + OFFSET_X_4, height, 0), Quaternion.Euler(90,0,0));
                        sprite = PoolManager.Pools["TilesManager"].Spawn(sprite_block00_4.transform,
                            new Vector3(OFFSET_X + width_counter + OFFSET_X_4, height, -1.2f), Quaternion.Euler(0,0,0));

                    }
                    if (length_counter == 5)
                    {
                        block = PoolManager.Pools["TilesManager"].Spawn(block00_5.transform,
                            new Vector3(OFFSET_X + width_counter + OFFSET_X_5, height, 0), Quaternion.Euler(90,0,0));
                        sprite = PoolManager.Pools["TilesManager"].Spawn(sprite_block00_5.transform,
                            new Vector3(OFFSET_X + width_counter + OFFSET_X_5, height, -1.2f), Quaternion.Euler(0,0,0));
                    }
                    // Add to list: RowSpawner can delete previous platform after changing levels
                    platformsRed.Add(block);
                    platforms.Add(sprite);
                    break;

                case RowSpawnLevelManager.GREEN: // GREEN BRICK Block
                    if (length_counter == 1)
                    {
                        block = PoolManager.Pools["TilesManager"].Spawn(block01.transform,
                            new Vector3(OFFSET_X + width_counter, height, 0), Quaternion.Euler(90, 0, 0));
                        sprite = PoolManager.Pools["TilesManager"].Spawn(sprite_block01.transform,
                            new Vector3(OFFSET_X + width_counter, height, -1.2f), Quaternion.Euler(0,0,0));
                    }
                    if (length_counter == 2)
                    {
                        block = PoolManager.Pools["TilesManager"].Spawn(block01_2.transform,
                            new Vector3(OFFSET_X + width_counter + OFFSET_X_2, height, 0), Quaternion.Euler(90,0,0));
                        sprite = PoolManager.Pools["TilesManager"].Spawn(sprite_block01_2.transform,
                            new Vector3(OFFSET_X + width_counter + OFFSET_X_2, height, -1.2f), Quaternion.Euler(0,0,0));
                    }
                    if (length_counter == 3)
                    {
                        block = PoolManager.Pools["TilesManager"].Spawn(block01_3.transform,
                            new Vector3(OFFSET_X + width_counter + OFFSET_X_3, height, 0), Quaternion.Euler(90,0,0));
                        sprite = PoolManager.Pools["TilesManager"].Spawn(sprite_block01_3.transform,
                            new Vector3(OFFSET_X + width_counter + OFFSET_X_3, height, -1.2f), Quaternion.Euler(0,0,0));
                    }
                    if (length_counter == 4)
                    {
                        block = PoolManager.Pools["TilesManager"].Spawn(block01_4.transform,
                            new Vector3(OFFSET_X + width_counter + OFFSET_X_4, height, 0), Quaternion.Euler(90,0,0));
                        sprite = PoolManager.Pools["TilesManager"].Spawn(sprite_block01_4.transform,
                            new Vector3(OFFSET_X + width_counter + OFFSET_X_4, height, -1.2f), Quaternion.Euler(0,0,0));
                    }
                    if (length_counter == 5)
                    {
                        block = PoolManager.Pools["TilesManager"].Spawn(block01_5.transform,
                            new Vector3(OFFSET_X + width_counter + OFFSET_X_5, height, 0), Quaternion.Euler(90,0,0));
                        sprite = PoolManager.Pools["TilesManager"].Spawn(sprite_block01_5.transform,
                            new Vector3(OFFSET_X + width_counter + OFFSET_X_5, height, -1.2f), Quaternion.Euler(0,0,0));
                    }
                    // Add to list: RowSpawner can delete previous platform after changing levels
                    platformsGreen.Add(block);
                    platforms.Add(sprite);

                    break;

                case RowSpawnLevelManager.BLUE: // BLUE BRICK Block
                    if (length_counter == 1)
                    {
                        block = PoolManager.Pools["TilesManager"].Spawn(block02.transform,
                            new Vector3(OFFSET_X + width_counter, height, 0), Quaternion.Euler(90,0,0));
                        sprite = PoolManager.Pools["TilesManager"].Spawn(sprite_block02.transform,
                            new Vector3(OFFSET_X + width_counter, height, -1.2f), Quaternion.Euler(0,0,0));
                    }
                    if (length_counter == 2)
                    {
                        block = PoolManager.Pools["TilesManager"].Spawn(block02_2.transform,
                            new Vector3(OFFSET_X + width_counter + OFFSET_X_2, height, 0), Quaternion.Euler(90,0,0));
                        sprite = PoolManager.Pools["TilesManager"].Spawn(sprite_block02_2.transform,
                            new Vector3(OFFSET_X + width_counter + OFFSET_X_2, height, -1.2f), Quaternion.Euler(0,0,0));
                    }
                    if (length_counter == 3)
                    {
                        block = PoolManager.Pools["TilesManager"].Spawn(block02_3.transform,
                            new Vector3(OFFSET_X + width_counter + OFFSET_X_3, height, 0), Quaternion.Euler(90,0,0));
                        sprite = PoolManager.Pools["TilesManager"].Spawn(sprite_block02_3.transform,
                            new Vector3(OFFSET_X + width_counter + OFFSET_X_3, height, -1.2f), Quaternion.Euler(0,0,0));
                    }
                    if (length_counter == 4)
                    {
                        block = PoolManager.Pools["TilesManager"].Spawn(block02_4.transform,
                            new Vector3(OFFSET_X + width_counter + OFFSET_X_4, height, 0), Quaternion.Euler(90,0,0));
                        sprite = PoolManager.Pools["TilesManager"].Spawn(sprite_block02_4.transform,
                            new Vector3(OFFSET_X + width_counter + OFFSET_X_4, height, -1.2f), Quaternion.Euler(0,0,0));
                    }
                    if (length_counter == 5)
                    {
                        block = PoolManager.Pools["TilesManager"].Spawn(block02_5.transform,
                            new Vector3(OFFSET_X + width_counter + OFFSET_X_5, height, 0), Quaternion.Euler(90,0,0));
                        sprite = PoolManager.Pools["TilesManager"].Spawn(sprite_block02_5.transform,
                            new Vector3(OFFSET_X + width_counter + OFFSET_X_5, height, -1.2f), Quaternion.Euler(0,0,0));
                    }
                    // Add to list: RowSpawner can delete previous platform after changing levels
                    platformsBlue.Add(block);
                    platforms.Add(sprite);
                    break;

                // Boost cells are placed at OFFSET_X + width + 10 whatever the run length, turned
                // 180° about x, with the collider switched to a trigger.
                case RowSpawnLevelManager.SPECIAL: // Special PAUSE BLOCK CYAN

                    block = PoolManager.Pools["TilesManager"].Spawn((block_special_pause.transform), new Vector3(OFFSET_X + width_counter + OFFSET_X_5, height, 0), Quaternion.Euler(180,0,0));
                    //add trigger boolean to block so it disappears permanently on change to pause
                    block.gameObject.collider.isTrigger=true;
                    sprite = PoolManager.Pools["TilesManager"].Spawn(sprite_special.transform, new Vector3(OFFSET_X + width_counter + OFFSET_X_5, height, -1.2f), Quaternion.Euler(0,0,0));

                    // Enqueued block then sprite, keeping the pair together for killBoostSection.
                    boosts.Enqueue(block);
                    boosts.Enqueue(sprite);

                    break;
                
                case RowSpawnLevelManager.SPECIAL2: // Special PAUSE BLOCK YELLOW

                    block = PoolManager.Pools["TilesManager"].Spawn((block_special_pause2.transform), new Vector3(OFFSET_X + width_counter + OFFSET_X_5, height, 0), Quaternion.Euler(180,0,0));
                    //add trigger boolean to block so it disappears permanently on change to pause
                    block.gameObject.collider.isTrigger=true;
                    sprite = PoolManager.Pools["TilesManager"].Spawn(sprite_special2.transform, new Vector3(OFFSET_X + width_counter + OFFSET_X_5, height, -1.2f), Quaternion.Euler(0,0,0));

                    boosts.Enqueue(block);
                    boosts.Enqueue(sprite);
                    break;

                // Only a single bad cell has a template branch; the row is then excluded from
                // monster spawning.
                case RowSpawnLevelManager.BAD: // BAD BLOCK
                    if (length_counter == 1)
                    {
                        block = PoolManager.Pools["TilesManager"].Spawn(block03.transform,
                            new Vector3(OFFSET_X + width_counter, height, 0), Quaternion.Euler(90,0,0));
                        sprite = PoolManager.Pools["TilesManager"].Spawn(sprite_block03.transform,
                            new Vector3(OFFSET_X + width_counter, height, -1.2f), Quaternion.Euler(0,0,0));
                    }
                    // Add to list: RowSpawner can delete previous platform after changing levels
                    platforms.Add(block);
                    platforms.Add(sprite);
                    this.allowMonsterSpawnOnThisRow = false;
                    break;

                // Nothing is spawned, but the x position still advances and the row gets no
                // monster.
                case RowSpawnLevelManager.EMPTY:
                    this.allowMonsterSpawnOnThisRow = false;
                    break; 
            }

            // Runs for every cell type, so empty cells still leave a gap.
            width_counter += BLOCKWIDTH * length_counter;
            length_counter = 1; // Reset length Counter
        }
    }

    /// <summary>
    /// Two independent checks can each add a monster to the same row: every monsterEvery-th row
    /// (rows 3, 6, 9 for monsterEvery 3), and rows listed as keys in rowsWithMonsters. Both compare
    /// against nrOfRowsSpawned, which already counts the current row.
    /// </summary>
    private void handleMonsterSpawning() {
        // Regular, evenly spawning of monsters
        if (currentLevel.monsterEvery > 0 && (nrOfRowsSpawned % currentLevel.monsterEvery == 0))
        {
            RowSpawnLevelManager.Monster monster = new RowSpawnLevelManager.Monster();
            // Random.Range with integers excludes the maximum, so each end is 1 to 5.
            int mFrom = Random.Range(1, 6);
            int mTo = Random.Range(1, 6);

            // Important: "monster.moveFrom" has to be lower than "monster.moveTo"
            // Otherwise changing Player Direction can stunt the Monster
            int newMFrom = Mathf.Min(mFrom, mTo);
            int newMTo = Mathf.Max(mFrom, mTo);

            if (newMFrom == newMTo)
            { // same values: move one end away
                if (newMFrom == 1)
                    newMTo = 2;
                else if (newMFrom == 6)
                    newMFrom = 5;
                else
                    newMFrom -= 1;
            }

            monster.setFromTo(newMFrom, newMTo);
            // Placed at spawnAtHeight, which still holds the row just spawned because the height
            // advances only after this call.
            spawnMonster(monster, spawnAtHeight);
        }

        // Monsterdictionary found at row 
        if (currentLevel.rowsWithMonsters.ContainsKey(nrOfRowsSpawned))
        {
            // Same range construction as above, for rows listed in the level's monster dictionary.
            RowSpawnLevelManager.Monster monster = new RowSpawnLevelManager.Monster();
            int mFrom = Random.Range(1, 6);
            int mTo = Random.Range(1, 6);

            // Important: "monster.moveFrom" has to be lower than "monster.moveTo"
            // Otherwise changing Player Direction can stunt the Monster
            int newMFrom = Mathf.Min(mFrom, mTo);
            int newMTo = Mathf.Max(mFrom, mTo);

            if (newMFrom == newMTo)
            { // same values: move one end away
                if (newMFrom == 1)
                    newMTo = 2;
                else if (newMFrom == 6)
                    newMFrom = 5;
                else
                    newMFrom -= 1;
            }

            monster.setFromTo(newMFrom, newMTo);
            spawnMonster(monster, spawnAtHeight);
        }
    }


    /// <summary>
    /// Converts the monster's 1-based ends to x through MONSTER_X_POSITIONS; moveFrom 2 starts it
    /// at −7.1875. Body and sprite are spawned there.
    /// </summary>
    private void spawnMonster(RowSpawnLevelManager.Monster monster, int height)
    {
        float moveFrom = MONSTER_X_POSITIONS[monster.moveFrom - 1];
        float moveTo = MONSTER_X_POSITIONS[monster.moveTo - 1];
        Transform monsterObj = PoolManager.Pools["TilesManager"].Spawn(monsterPrefab.transform,
            new Vector3(moveFrom, height + MONSTER_OFFSET_Y, 0), Quaternion.Euler(0, 0, 180));

        monsters.Add(monsterObj);

        Transform monsterSprObj = PoolManager.Pools["TilesManager"].Spawn(sprite_enemy1.transform, new Vector3(moveFrom, height + MONSTER_SPRITE_OFFSET_Y, 0), Quaternion.Euler(0, 180, 0));
        // Parenting lets the sprite move with the body and lets killAllTheMonsters find it as a
        // child.
        monsterSprObj.transform.parent = monsterObj;

        // Pooled objects are reused, so the behaviour is added only when absent, and its fields,
        // including monsterdeath, are reset on every spawn.
        if (monsterObj.gameObject.GetComponent<MonsterBehaviourScript>() == null)
        {
            monsterObj.gameObject.AddComponent<MonsterBehaviourScript>();
        }

        monsterObj.GetComponent<MonsterBehaviourScript>().moveFrom = moveFrom;
        monsterObj.GetComponent<MonsterBehaviourScript>().moveTo = moveTo;
        monsterObj.GetComponent<MonsterBehaviourScript>().monsterdeath = false;
    }

    private void handleForceFieldSpawning() {
    }

    #endregion

    #region Remove Elements

    /// <summary>
    /// Despawns every tracked platform object and empties the lists; boost objects and monsters are
    /// kept in their own collections.
    /// </summary>
    private void killAllThePlatforms()
    {
        foreach (var platform in platforms)
        {
            PoolManager.Pools["TilesManager"].Despawn(platform.transform);
        }
        platforms.Clear();

        foreach (var platform in platformsRed)
        {
            PoolManager.Pools["TilesManager"].Despawn(platform.transform);
        }
        platformsRed.Clear();

        foreach (var platform in platformsGreen)
        {
            PoolManager.Pools["TilesManager"].Despawn(platform.transform);
        }
        platformsGreen.Clear();

        foreach (var platform in platformsBlue)
        {
            PoolManager.Pools["TilesManager"].Despawn(platform.transform);
        }
        platformsBlue.Clear();

    }

    /// <summary>
    /// Returns while fewer than six boost entries are queued; otherwise despawns the two oldest,
    /// one block and its sprite.
    /// </summary>
    private void killBoostSection() {
        if (boosts.Count == 0 || boosts.Count < 6)
            return; // No Boosts in previous level

        for (var i = 0; i < 2; i++) // Remove the oldest boost block and its sprite
        {
            var boost = boosts.Dequeue();
            PoolManager.Pools["TilesManager"].Despawn(boost.transform);
        }
    }

    /// <summary>
    /// Skips null entries, despawns each monster's child sprites and then the body, and empties the
    /// list.
    /// </summary>
    private void killAllTheMonsters() {
        foreach (var monster in monsters)
        {
            if (monster != null)
            {
                foreach (Transform child in monster)
                {
                    PoolManager.Pools["TilesManager"].Despawn(child.transform);
                }
                PoolManager.Pools["TilesManager"].Despawn(monster.transform);
            }
        }
        monsters.Clear();

    }

    #endregion

    /// <summary>
    /// Looks up scene objects by exact name as spawn templates; a name not found leaves its field
    /// null. Sprite templates depend on device: 0 uses the plain names, 1 the ipad2 clones.
    /// </summary>
    private void initGameObjects()
    {
        // Platforms (Transform)
        block00 = GameObject.Find("Block00");
        block00_2 = GameObject.Find("Block00-2");
        block00_3 = GameObject.Find("Block00-3");
        block00_4 = GameObject.Find("Block00-4");
        block00_5 = GameObject.Find("Block00-5");

        block01 = GameObject.Find("Block01");
        block01_2 = GameObject.Find("Block01-2");
        block01_3 = GameObject.Find("Block01-3");
        block01_4 = GameObject.Find("Block01-4");
        block01_5 = GameObject.Find("Block01-5");

        block02 = GameObject.Find("Block02");
        block02_2 = GameObject.Find("Block02-2");
        block02_3 = GameObject.Find("Block02-3");
        block02_4 = GameObject.Find("Block02-4");
        block02_5 = GameObject.Find("Block02-5");

        block_special_pause = GameObject.Find("Special_Bottom");
        block_special_pause2 = GameObject.Find("Special_Bottom2");

        block03 = GameObject.Find("badblock_1");
        block03_2 = GameObject.Find("badblock_2");

        // Monsters & Forcefield (Transform)
        monsterPrefab = GameObject.Find("Monster");
        forcefieldPrefab = GameObject.Find("ForceField");

        // Platforms (Sprites): Differs from Device 
        if (device == 0) // 0 = iPhone
        {
            sprite_special = GameObject.Find("special_bottom");
            sprite_special2 = GameObject.Find("special_bottom2");

            sprite_block00_5 = GameObject.Find("sprite_Block00-5");
            sprite_block00_4 = GameObject.Find("sprite_Block00-4");
            sprite_block00_3 = GameObject.Find("sprite_Block00-3");
            sprite_block00_2 = GameObject.Find("sprite_Block00-2");
            sprite_block00 = GameObject.Find("sprite_Block00");

            sprite_block01_5 = GameObject.Find("sprite_Block01-5");
            sprite_block01_4 = GameObject.Find("sprite_Block01-4");
            sprite_block01_3 = GameObject.Find("sprite_Block01-3");
            sprite_block01_2 = GameObject.Find("sprite_Block01-2");
            sprite_block01 = GameObject.Find("sprite_Block01");

            sprite_block02_5 = GameObject.Find("sprite_Block02-5");
            sprite_block02_4 = GameObject.Find("sprite_Block02-4");
            sprite_block02_3 = GameObject.Find("sprite_Block02-3");
            sprite_block02_2 = GameObject.Find("sprite_Block02-2");
            sprite_block02 = GameObject.Find("sprite_Block02");

            sprite_block03 = GameObject.Find("sprite_badblock_1");
            sprite_block03_2 = GameObject.Find("sprite_badblock_2");

            sprite_enemy1 = GameObject.Find("sprite_enemy1");
        }
        if (device == 1) // 1 = iPad
        {
            sprite_block00_5 = GameObject.Find("ipad2_sprite_Block00-5(Clone)");
            sprite_block00_4 = GameObject.Find("ipad2_sprite_Block00-4(Clone)");
            sprite_block00_3 = GameObject.Find("ipad2_sprite_Block00-3(Clone)");
            sprite_block00_2 = GameObject.Find("ipad2_sprite_Block00-2(Clone)");
            sprite_block00 = GameObject.Find("ipad2_sprite_Block00(Clone)");

            sprite_block01_5 = GameObject.Find("ipad2_sprite_Block01-5(Clone)");
            sprite_block01_4 = GameObject.Find("ipad2_sprite_Block01-4(Clone)");
            sprite_block01_3 = GameObject.Find("ipad2_sprite_Block01-3(Clone)");
            sprite_block01_2 = GameObject.Find("ipad2_sprite_Block01-2(Clone)");
            sprite_block01 = GameObject.Find("ipad2_sprite_Block01(Clone)");

            sprite_block02_5 = GameObject.Find("ipad2_sprite_Block02-5(Clone)");
            sprite_block02_4 = GameObject.Find("ipad2_sprite_Block02-4(Clone)");
            sprite_block02_3 = GameObject.Find("ipad2_sprite_Block02-3(Clone)");
            sprite_block02_2 = GameObject.Find("ipad2_sprite_Block02-2(Clone)");
            sprite_block02 = GameObject.Find("ipad2_sprite_Block02(Clone)");

            sprite_block03 = GameObject.Find("ipad2_sprite_badblock1(Clone)");
            sprite_block03_2 = GameObject.Find("ipad2_sprite_badblock2(Clone)");

            sprite_enemy1 = GameObject.Find("ipad2_sprite_enemy1(Clone)");

            sprite_special = GameObject.Find("ipad2_sprite_special_bottom(Clone)");
            sprite_special2 = GameObject.Find("ipad2_sprite_special_bottom2(Clone)");

        }
    }

    /// <summary>
    /// 0, or 2 when Start skips the tutorial; added to the tier-derived level number in Update so
    /// it lines up with lastGeneratedLevelNr.
    /// </summary>
    int skippedTutorialLevels = 0;
    /// <summary>
    /// Found once in Start and moved in Update at player tiers divisible by 50.
    /// </summary>
    Transform enforcerTransform;
    /// <summary> Slaps Player every 50 levels, if allowed. </summary>
    public static bool allowEnforcer = false;  
}
