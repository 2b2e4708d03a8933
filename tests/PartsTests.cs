// LevelLoader's JSON, the background scroll, the item spin and the screen stretch.
using PathologicalGames;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks four small game parts in a freshly reset engine. LevelLoader turns level data from a text
/// asset or a JSON string into objects and writes them back. The scrolling background jumps back
/// when it reaches zero, and pooled coin items rotate while shield items do not. Scale stretches a
/// new object to the screen size.
/// </summary>
public class PartsTests : SceneTest
{
	[Fact]
	public void LevelLoaderReadsAFileAndAStringAndWritesWhatItReads()
	{
		LevelData data = LevelLoader.ParserDataFromTxtFile<LevelData>("LevelData");
		Assert.NotEmpty(data.enemies);
		string json = LevelLoader.ExportDataString(data);
		LevelData again = LevelLoader.ParserDataFromJsonString<LevelData>(json);
		// Exporting the parsed data again must give the same string, so parsing and exporting keep
		// every field.
		Assert.Equal(json, LevelLoader.ExportDataString(again));
		Assert.Equal(data.enemies[0].number, again.enemies[0].number);
		EnemyItemData items = LevelLoader.ParserDataFromJsonString<EnemyItemData>("{\"listEnemyItem\":[{\"item_name\":\"a\",\"numEnemy\":4}]}");
		Assert.Equal(4, items.listEnemyItem[0].numEnemy);
	}

	[Fact]
	public void BackgroundJumpsBackOnceItReachesZero()
	{
		Load("Iw4MAg==");
		Transform bg = Find<BGMove>().transform;
		// y starts just above zero, so one frame's scroll crosses zero and y is set back to 19.2.
		bg.localPosition = new Vector3(0, 0.03f, 10);
		Engine.Step(Commands.Frame);
		Assert.Equal(19.2f, bg.localPosition.y);
	}

	[Fact]
	public void CoinItemsSpinAndShieldItemsDoNot()
	{
		Load("Iw4MAg==");
		SpawnPool pool = PoolManager.Pools[Name("PgAKAB8=")];
		Transform coin = pool.Spawn("itemCoin", Vector3.zero, Quaternion.identity);
		Transform shield = pool.Spawn("itemShield", Vector3.zero, Quaternion.identity);
		Do("wait 0.5");
		Assert.NotEqual(Quaternion.identity, coin.rotation);
		Assert.Equal(Quaternion.identity, shield.rotation);
	}

	[Fact]
	public void ScaleStretchesFromTheXScale()
	{
		// A square 480x480 screen. The x scale goes from 2 to 3 and x position from 1 to 1.5, so
		// both are multiplied by the same factor, 1.5.
		Screen.width = 480;
		Screen.height = 480;
		GameObject go = new GameObject("Stretched");
		go.transform.localScale = new Vector3(2, 1, 1);
		go.transform.localPosition = new Vector3(1, 0, 0);
		go.AddComponent<Scale>();
		Engine.Step(Commands.Frame);
		Assert.Equal(3f, go.transform.localScale.x, 3);
		Assert.Equal(1.5f, go.transform.localPosition.x, 3);
	}
}
