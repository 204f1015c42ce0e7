using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// Short aliases so the expected rows read as colour patterns.
	/// </summary>
	const int R = RowSpawnLevelManager.RED, G = RowSpawnLevelManager.GREEN, B = RowSpawnLevelManager.BLUE;

	[Fact]
	public void NextLevelIsTheThirtyNinePresetRowsAndTheBoostSectionElevenRows()
	{
		RowSpawnLevelManager.Level level = new RowSpawnLevelManager().getNextLevel(0);

		// Index 0 gives the first level, all 39 rows preset.
		Assert.Equal(39, level.rows.Count);
		Assert.Equal(new[] { R, R, R, R, R }, level.rows[0]);
		Assert.Equal(new[] { G, G, G, G, G }, level.rows[1]);
		Assert.Equal(new[] { R, R, R, G, G }, level.rows[6]);
		Assert.Equal(new[] { G, G, B, B, B }, level.rows[38]);
		Assert.True(level.rowsWithMonsters.ContainsKey(34));

		// The boost section is one SPECIAL row, nine empty rows and one SPECIAL2 row: 11 rows, 6
		// units apart.
		var boost = new RowSpawnLevelManager.BoostSection().rows;
		Assert.Equal(11, boost.Count);
		Assert.All(boost[0], v => Assert.Equal(RowSpawnLevelManager.SPECIAL, v));
		Assert.All(boost.Skip(1).Take(9).SelectMany(r => r), v => Assert.Equal(RowSpawnLevelManager.EMPTY, v));
		Assert.All(boost[10], v => Assert.Equal(RowSpawnLevelManager.SPECIAL2, v));
	}

	[Fact]
	public void PoolsFillWhatPresetsLeaveAndOnlyHardRowsGetGapsAndBadBlocks()
	{
		RowSpawnLevelManager manager = new RowSpawnLevelManager();
		RowSpawnLevelManager.Level level = new RowSpawnLevelManager.Level(manager.getLevelDictionary(RowSpawnLevelManager.LevelDictionary.DIFFICULTY_EASY));
		level.addPresetRow(new[] { B, B, B, B, B });
		// One preset row plus 38 rows drawn from the easy pool fill the level to 39.
		level.generateLevel();
		Assert.Equal(39, level.rows.Count);
		Assert.Equal(new[] { B, B, B, B, B }, level.rows[0]);
		Assert.All(level.rows.Skip(1), r => Assert.Contains(r, manager.getLevelDictionary(RowSpawnLevelManager.LevelDictionary.DIFFICULTY_EASY).rows));

		// 2000 draws make sure gaps and bad blocks show up, while the first three hard rows never
		// hold a bad block.
		var hard = manager.getLevelDictionary(RowSpawnLevelManager.LevelDictionary.DIFFICULTY_HARD).getRandomRows(2000);
		var medium = manager.getLevelDictionary(RowSpawnLevelManager.LevelDictionary.DIFFICULTY_MEDIUM).getRandomRows(2000);
		Assert.Contains(hard, r => r.Contains(RowSpawnLevelManager.EMPTY));
		Assert.Contains(hard, r => r.Contains(RowSpawnLevelManager.BAD));
		Assert.DoesNotContain(hard.Take(3), r => r.Contains(RowSpawnLevelManager.BAD));
		Assert.DoesNotContain(medium, r => r.Contains(RowSpawnLevelManager.EMPTY) || r.Contains(RowSpawnLevelManager.BAD));
		// The whole medium pool is free of bad blocks, not just the sample drawn from it.
		Assert.All(manager.getLevelDictionary(RowSpawnLevelManager.LevelDictionary.DIFFICULTY_MEDIUM).rows, r => Assert.DoesNotContain(RowSpawnLevelManager.BAD, r));
	}

	[Fact]
	public void RowsAreSpawnedFiveAheadABatchASecondWithEqualNeighboursMergedAndAMonsterOnRowThirtyFour()
	{
		Play.Game();
		// Row index i sits at y = 6(i+1), so a top of 60 means ten rows are spawned at start.
		Assert.Equal(60f, Play.Clones("Block00-5").Concat(Play.Clones("Block01-5")).Concat(Play.Clones("Block02-5")).Max(b => b.transform.position.y));
		Assert.Equal(new[] { 6f, 24f }, Play.Clones("Block00-5").Select(b => b.transform.position.y).Where(y => y < 30).OrderBy(y => y));
		// Columns are 5 wide with centres at -12.1875 + 5c, so a full row of five centres on
		// column 2 at -2.1875.
		Assert.Equal(-2.1875f, Play.Clones("Block00-5")[0].transform.position.x);

		// Row 7 is red, red, red, green, green: two blocks, each in the middle of its span.
		GameObject red3 = Play.Clones("Block00-3").Single(b => b.transform.position.y == 42);
		GameObject green2 = Play.Clones("Block01-2").Single(b => b.transform.position.y == 42);
		Assert.Equal(-7.1875f, red3.transform.position.x);
		Assert.Equal(5.3125f, green2.transform.position.x);
		Assert.Contains(Play.Clones("sprite_Block00-3"), s => s.transform.position == new Vector3(-7.1875f, 42, -1.2f));

		Host.RunFrames(61);
		// About one second later five more rows are out, topping at index 14 (y 90).
		Assert.Equal(90f, Engine.objects.Where(o => o.name.StartsWith("Block0") && o.name.EndsWith("(Clone)")).Max(b => b.transform.position.y));
		Assert.Empty(Play.Clones("Monster"));
		Play.Seconds(6);
		// Index 38, the last of the 39 rows, sits at y 234.
		Assert.Equal(234f, Engine.objects.Where(o => o.name.StartsWith("Block0") && o.name.EndsWith("(Clone)")).Max(b => b.transform.position.y));
		GameObject monster = Assert.Single(Play.Clones("Monster"));
		// Row 34 sits at y 210, and the monster stands 4.9 below it.
		Assert.Equal(205.1f, monster.transform.position.y, 3);
	}

	[Fact]
	public void SpawnRowMergesRunsAndPlacesBoostRowsAsOneBlock()
	{
		Play.Game();
		RowSpawnerScript spawner = Play.Find("RowSpawner").GetComponent<RowSpawnerScript>();
		// A 0 leaves its column empty, so the lone blue in column 4 stays a single block at
		// 7.8125.
		spawner.spawnRow(new[] { R, R, G, 0, B }, 600);
		// The bad blocks at either end stay apart, and only the three greens merge.
		spawner.spawnRow(new[] { RowSpawnLevelManager.BAD, G, G, G, RowSpawnLevelManager.BAD }, 606);
		// Two SPECIAL cells still give one block, centred on the row, not on their columns.
		spawner.spawnRow(new[] { RowSpawnLevelManager.SPECIAL, RowSpawnLevelManager.SPECIAL, 0, 0, 0 }, 612);

		Assert.Equal(-9.6875f, Play.Clones("Block00-2").Single(b => b.transform.position.y == 600).transform.position.x);
		Assert.Equal(-2.1875f, Play.Clones("Block01").Single(b => b.transform.position.y == 600).transform.position.x);
		Assert.Equal(7.8125f, Play.Clones("Block02").Single(b => b.transform.position.y == 600).transform.position.x);
		Assert.Equal(new[] { -12.1875f, 7.8125f }, Play.Clones("badblock_1").Select(b => b.transform.position.x).OrderBy(x => x));
		Assert.Equal(-2.1875f, Play.Clones("Block01-3").Single(b => b.transform.position.y == 606).transform.position.x);
		GameObject special = Play.Clones("Special_Bottom").Single(b => b.transform.position.y == 612);
		Assert.Equal(-2.1875f, special.transform.position.x);
		Assert.True(special.collider.isTrigger);
	}

	[Theory]
	[InlineData(0, 2)]
	[InlineData(1, 4)]
	public void TheBoostCarriesThePlayerIntoTheNextLevelAndTheOldOneGoes(int skipTutorial, int nextLevel)
	{
		// The theory cases tie skip_tutorial 0 to level 2 and 1 to level 4.
		Play.Game(("soundStatus", 0), ("skip_tutorial", skipTutorial));
		Play.Seconds(8);
		Assert.Single(Play.Clones("Monster"));
		GameObject firstBoost = Play.Clones("Special_Bottom").Single();

		// The first boost row follows the level's last row at y 240.
		Play.Put(-2.19f, 237.5f, 16);
		Play.Seconds(0.2f);
		Assert.True(PlayerScript.boostNow);
		Assert.Equal(new[] { "Wusch" }, AudioController.played);

		Play.Seconds(4);
		Assert.False(PlayerScript.boostNow);
		// The ride ends on the SPECIAL2 row at y 300 (240 + 10 × 6), which is solid, unlike the
		// trigger at the start.
		Assert.Equal(300.5f, Play.Player.transform.position.y - 0.75f, 1);
		Assert.False(Play.Clones("Special_Bottom2").Single(b => b.transform.position.y == 300).collider.isTrigger);
		Assert.InRange(Play.Find("deathbar").transform.position.y, 290f, 295f);
		Assert.Equal(300f, Play.Find("block_enforcer").transform.position.y);

		// The new level starts a tier above the boost, the old platforms, monsters and first boost are gone.
		Assert.Equal(nextLevel, RowSpawnerScript.currentLevelNr);
		Assert.All(Engine.objects.Where(o => o.name.StartsWith("Block0") && o.name.EndsWith("(Clone)") && o.activeSelf), b => Assert.True(b.transform.position.y >= 306));
		// The new level's first row sits one row spacing above the boost end, at 306.
		Assert.Contains(Play.Clones("Block00-5"), b => b.transform.position.y == 306);
		Assert.Empty(Play.Clones("Monster"));
		Assert.False(firstBoost.activeSelf);
	}
}
