using System.Linq;
using Xunit;

public class LevelTests
{
	const int R = RowSpawnLevelManager.RED, G = RowSpawnLevelManager.GREEN, B = RowSpawnLevelManager.BLUE;

	[Fact]
	public void NextLevelIsTheThirtyNinePresetRowsAndTheBoostSectionElevenRows()
	{
		RowSpawnLevelManager.Level level = new RowSpawnLevelManager().getNextLevel(0);

		Assert.Equal(39, level.rows.Count);
		Assert.Equal(new[] { R, R, R, R, R }, level.rows[0]);
		Assert.Equal(new[] { G, G, G, G, G }, level.rows[1]);
		Assert.Equal(new[] { R, R, R, G, G }, level.rows[6]);
		Assert.Equal(new[] { G, G, B, B, B }, level.rows[38]);
		Assert.True(level.rowsWithMonsters.ContainsKey(34));

		var boost = new RowSpawnLevelManager.BoostSection().rows;
		Assert.Equal(11, boost.Count);
		Assert.All(boost[0], v => Assert.Equal(RowSpawnLevelManager.SPECIAL, v));
		Assert.All(boost.Skip(1).Take(9).SelectMany(r => r), v => Assert.Equal(RowSpawnLevelManager.EMPTY, v));
		Assert.All(boost[10], v => Assert.Equal(RowSpawnLevelManager.SPECIAL2, v));
	}
}
