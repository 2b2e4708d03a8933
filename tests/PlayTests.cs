// The play scene, its pause, win and lose popups, the ship, enemies, bullets and items.
using System.Linq;
using PathologicalGames;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the play scene through a whole level: enemy waves and the boss, pause, win and lose
/// popups, the ship's damage, death and respawn, item pickups, shooting and dragging. Start writes
/// lives, bullets and shield into CacheGame and then loads the scene. Ship and Unshield send
/// commands to spawn the ship and remove its spawn shield. Hit calls OnTriggerEnter2D directly with
/// a collider. Active counts live objects by name. Each test moves time forward with "wait" and
/// then checks MainScene fields, labels, popups and CacheGame values.
/// </summary>
public class PlayTests : SceneTest
{
	/// <summary>
	/// Literals that Name turns into the scene and prefab names used below.
	/// </summary>
	const string Play = "Iw4MAg==", Map = "PQoJCQ8YIAkaCwM=", EnemyBullet = "DBoJAAkYKQIJAxY=";

	/// <summary>
	/// CacheGame is written before Load because the scene reads these values when it starts; the
	/// lives label shows "3" right after loading.
	/// </summary>
	static MainScene Start(int level = 1, int max = 1)
	{
		CacheGame.SetCurrentLevel(level);
		CacheGame.SetMaxLevel(max);
		CacheGame.SetNumberLifePlayer(3);
		CacheGame.SetNumberBulletShoot(1);
		CacheGame.SetTypeBullet(1);
		CacheGame.SetShield(2);
		Load(Play);
		return Find<MainScene>();
	}

	// The ship, optionally after its 3 s spawn shield (sent by its declared name, as the host does; the script's own name is hidden).
	static PlayerController Ship(bool unshield)
	{
		// PlayerStart is sent to the ReloadPlayer object, which spawns the ship so that Find can
		// return it.
		Do("press ReloadPlayer PlayerStart");
		PlayerController pc = Find<PlayerController>();
		if (unshield) Unshield(pc);
		return pc;
	}

	static void Unshield(PlayerController pc)
	{
		// The 3.1 s wait lets the timed shield removal finish before the test goes on.
		Do("press " + pc.name + " RemoveShieldWhenStart");
		Do("wait 3.1");
	}

	static Transform Spawn(string name, float x = 0, float y = 0)
	{
		// All spawns go through the same pool, at z 0 with no rotation.
		return PoolManager.Pools[Name("PgAKAB8=")].Spawn(name, new Vector3(x, y, 0), Quaternion.identity);
	}

	/// <summary>
	/// Reads the default bullet name from the player1 prefab, so the tests follow whatever bullet
	/// MainScene's ship fires.
	/// </summary>
	static string ShipBullet { get { return "BulletPlayer/" + Find<MainScene>().player1Prefab.GetComponent<PlayerController>().nameBulletDefault1; } }

	/// <summary>
	/// Calls the trigger handler directly with the Collider2D of by, so the collision happens at
	/// once without physics. target needs an OnTriggerEnter2D handler and by needs a Collider2D.
	/// </summary>
	static void Hit(Component target, Component by) { target.gameObject.SendMessage("OnTriggerEnter2D", by.GetComponent<Collider2D>()); }

	/// <summary>
	/// Counts only active objects, so despawned pool members are not counted.
	/// </summary>
	static int Active(string name) { return Engine.Objects.Count(g => g.name == name && g.activeInHierarchy); }

	[Fact]
	public void StartSetsBoundsAndLivesCountsTimeSpawnsTheWavesThenTheBoss()
	{
		MainScene ms = Start();
		// 320x480 screen, half height 4.8: the edges are at x -3.2 and 3.2.
		Assert.Equal(-3.2f, ms.posLeftX_Cache, 3);
		Assert.Equal(3.2f, ms.posRightX_Cache, 3);
		Assert.Equal("3", ms.lnumLifePlayer.text);
		Assert.NotEqual(1, CacheGame.GetToSelectScene());
		// LevelData.json: 3 enemy1 from 1 s, 2 enemy2 from 2 s, 0.5 s apart.
		foreach (var (wait, e1, e2) in new[] { ("0.9", 0, 0), ("0.3", 1, 0), ("0.6", 2, 0), ("0.9", 3, 2) })
		{
			// Waits add up to 0.9, 1.2, 1.8 and 2.7 s. enemy1 appears at 1.0, 1.5 and 2.0 s and
			// enemy2 at 2.0 and 2.5 s, which gives the counts 0, 1, 2 and 3 with 2.
			Do("wait " + wait);
			Assert.Equal((e1, e2), (Active("enemy1"), Active("enemy2")));
		}
		Assert.Equal(-1.6f, Engine.Objects.First(g => g.name == "enemy1" && g.activeInHierarchy).transform.position.x, 3);
		// timePlay counts whole seconds: after 2.7 s it is 2.
		Assert.Equal(2, ms.timePlay);
		// At 7.2 s some enemy2 are still alive and the boss is inactive. At 8.2 s all waves are
		// gone, the boss is active and timePlay is 8.
		Do("wait 4.5");
		Assert.True(Active("enemy2") > 0);
		Assert.False(ms.enemyParentLvBoss.activeSelf);
		Do("wait 1");
		Assert.Equal(0, Active("enemy1") + Active("enemy2"));
		Assert.True(ms.enemyParentLvBoss.activeSelf);
		Assert.Equal(8, ms.timePlay);
	}

	[Fact]
	public void PauseStopsTheGameResumeRestartAndLevelsLeaveIt()
	{
		MainScene ms = Start();
		// Lives are lowered to 1 so that Restart's reset to 3 can be seen.
		CacheGame.SetNumberLifePlayer(1);
		Do("press Pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(ms.cameraRoot.activeSelf && ms.popupPause.activeSelf);
		// While paused, timeScale is 0, so 1.5 s of waiting adds nothing to timePlay.
		Do("wait 1.5");
		Assert.Equal(0, ms.timePlay);
		Do("press Resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(ms.cameraRoot.activeSelf || ms.popupPause.activeSelf);

		Do("press Pause");
		// Restart reloads the scene, which gives a new MainScene and restores timeScale to 1.
		Do("press Restart");
		MainScene again = Find<MainScene>();
		Assert.NotSame(ms, again);
		Assert.Equal(3, CacheGame.GetNumberLifePlayer());
		Assert.Equal(1f, Time.timeScale);
		Do("wait 1.1");
		Assert.Equal(1, again.timePlay);

		Do("press Pause");
		Do("press Levels");
		Assert.Equal(Name(Map), Application.loadedLevelName);
	}

	[Theory]
	[InlineData(5, 5, 50, 200, 6, 1886, 1886, 6)]
	[InlineData(5, 7, 50, 200, 7, 1886, 1886, 6)]
	// Level 110 unlocks nothing and wraps to 1; time and bullet parts below their floors become 30..49 and 25..49.
	[InlineData(110, 110, 200, 500, 110, 1155, 1198, 1)]
	public void WinUnlocksTheNextLevelAddsTheBonusAndGoesOn(int level, int max, int time, int bullets, int newMax, int bonusLo, int bonusHi, int next)
	{
		// Level 5 with max 5 raises max to 6, while max 7 is kept. Both give a bonus of 1886 for
		// 50 s and 200 bullets, and both go on to level 6.
		MainScene ms = Start(level, max);
		// The win only marks the level finished at first, and the popup appears after about a
		// second. The time, bullet count and score set next are what the popup reads, and timePlay
		// no longer advances.
		ms.StartShowPopupWin();
		Assert.True(ms.isFinishLevel);
		Assert.False(ms.popupWin.activeSelf);
		ms.timePlay = time;
		ms.numBulletPlayerUse = bullets;
		ms.numScore = 100;
		Do("wait 1.1");
		Assert.True(ms.cameraRoot.activeSelf && ms.popupWin.activeSelf);
		Assert.Equal(time, ms.timePlay);
		PopupGameWin win = ms.popupWin.GetComponent<PopupGameWin>();
		Assert.Equal(newMax, CacheGame.GetMaxLevel());
		Assert.InRange(win.scoreBonus, bonusLo, bonusHi);
		Assert.Equal(win.scoreBonus + 100, win.totalScore);
		Assert.Equal(win.totalScore, CacheGame.GetHighScore(level));

		// The popup stores the next level and reloads the play scene after one frame.
		ms.popupWin.SendMessage("NextLevel");
		Engine.Step(Commands.Frame);
		Assert.Equal(next, CacheGame.GetCurrentLevel());
		Assert.Equal(Name(Play), Application.loadedLevelName);
	}

	[Theory]
	[InlineData(100, 50, 100)]
	[InlineData(100, 150, 150)]
	public void LoseKeepsTheHighScoreOnlyWhenBeatenAndRetryGivesThreeLives(int high, int score, int expected)
	{
		MainScene ms = Start();
		CacheGame.SetHighScore(1, high);
		CacheGame.SetNumberLifePlayer(0);
		ms.numScore = score;
		// The high score is replaced only when beaten: 50 keeps 100, and 150 replaces it.
		ms.StartShowPopupLose();
		Assert.True(ms.isFinishLevel);
		Assert.False(ms.popupLose.activeSelf);
		Do("wait 1.1");
		Assert.True(ms.cameraRoot.activeSelf && ms.popupLose.activeSelf);
		Assert.Equal(expected, CacheGame.GetHighScore(1));
		// Retry resets lives to 3 and reloads the scene.
		Do("press Retry");
		Assert.Equal(3, CacheGame.GetNumberLifePlayer());
		Assert.NotSame(ms, Find<MainScene>());
	}

	[Fact]
	public void EnemyBulletCostsItsPowerUnlessTheShipIsShielded()
	{
		MainScene ms = Start();
		// The spawn shield is still up, so the first hit leaves hp at 100 and the bullet stays
		// active.
		PlayerController pc = Ship(false);
		Transform b = Spawn(Name(EnemyBullet));
		Hit(pc, b);
		Assert.Equal(100f, pc.hp);
		Assert.True(b.gameObject.activeSelf);

		Unshield(pc);
		b = Spawn(Name(EnemyBullet));
		int shown = ms.numEnemyBulletShow;
		Hit(pc, b);
		Assert.Equal(100f - b.GetComponent<BulletEnemy>().power, pc.hp);
		Assert.Equal((int)pc.hp + Name("Sw=="), ms.lHpPlayer.text);
		// The clip rect x runs from 0 at hp 100 to -1 at hp 0.
		Assert.Equal(pc.hp / 100f - 1, ms.tk2dClippedHpPlayer.ClipRect.x, 3);
		Assert.False(b.gameObject.activeSelf);
		Assert.Equal(shown - 1, ms.numEnemyBulletShow);
	}

	[Fact]
	public void DeathTakesALifeResetsTheShotTheShipComesBackAndTheLastDeathLoses()
	{
		MainScene ms = Start();
		PlayerController pc = Ship(true);
		// These upgrades are set before the death to show that it resets bullet count and type to
		// 1 and shield to 2.
		CacheGame.SetNumberBulletShoot(3);
		CacheGame.SetTypeBullet(4);
		CacheGame.SetShield(1);
		Kill(pc);
		Assert.Equal(2, CacheGame.GetNumberLifePlayer());
		Assert.Equal("2", ms.lnumLifePlayer.text);
		Assert.Equal((1, 1, 2), (CacheGame.GetNumberBulletShoot(), CacheGame.GetTypeBullet(), CacheGame.GetShield()));
		Assert.Equal(Name("Xko="), ms.lHpPlayer.text);
		Assert.True(ms.reloadPlayer.playerDied);
		// The respawn was asked for, under its hidden name.
		Assert.Contains(log, l => l.Contains(Name("PgMEFQkePgkAAQ4B")));
		Do("wait 0.1");
		// The ship object is destroyed within 0.1 s; Unity's equality compares a destroyed object
		// as null.
		Assert.True(pc == null);

		// PlayerReload brings the ship back within 1.1 s with its hp label reset.
		Do("press ReloadPlayer PlayerReload");
		Do("wait 1.1");
		PlayerController back = Find<PlayerController>();
		Assert.NotNull(back);
		Assert.False(ms.reloadPlayer.playerDied);
		Assert.Equal(Name("X19VSQ=="), ms.lHpPlayer.text);
		Assert.False(ms.popupLose.activeSelf);

		Unshield(back);
		// With one life left, this death takes lives to 0 and finishes the level, and the lose
		// popup follows.
		CacheGame.SetNumberLifePlayer(1);
		Kill(back);
		Assert.Equal(0, CacheGame.GetNumberLifePlayer());
		Assert.True(ms.isFinishLevel);
		Do("wait 1.1");
		Assert.True(ms.popupLose.activeSelf);
	}

	static void Kill(PlayerController pc)
	{
		Transform b = Spawn(Name(EnemyBullet));
		// Setting the bullet's power to the ship's hp makes one hit bring hp to zero.
		b.GetComponent<BulletEnemy>().power = pc.hp;
		Hit(pc, b);
	}

	[Fact]
	public void ItemsGiveCoinsBulletTypeAndCountAndTheShield()
	{
		Start();
		PlayerController pc = Ship(false);
		CacheGame.SetCoin(5);
		Transform coin = Spawn("itemCoin");
		Hit(pc, coin);
		// A coin adds its own value to the stored coins and is despawned.
		Assert.Equal(5 + coin.GetComponent<ItemInEnemyManager>().value, CacheGame.GetCoin());
		Assert.False(coin.gameObject.activeSelf);

		// The host's bullet item carries type 2: a new type first, then one more bullet a time, up to 3.
		Hit(pc, Spawn("itemBullet"));
		Assert.Equal((2, 1), (CacheGame.GetTypeBullet(), CacheGame.GetNumberBulletShoot()));
		// Later pickups only add bullets, and the count stops at 3: four pickups give counts 1, 2,
		// 3, 3.
		Hit(pc, Spawn("itemBullet"));
		Assert.Equal(2, CacheGame.GetNumberBulletShoot());
		Hit(pc, Spawn("itemBullet"));
		Hit(pc, Spawn("itemBullet"));
		Assert.Equal((2, 3), (CacheGame.GetTypeBullet(), CacheGame.GetNumberBulletShoot()));

		// The shield is hidden first so that the pickup is what turns it back on.
		pc.shieldStart.SetActive(false);
		Hit(pc, Spawn("itemShield"));
		Assert.Equal(1, CacheGame.GetShield());
		Assert.True(pc.shieldStart.activeSelf);
	}

	[Fact]
	public void BulletKillsScoreAndDropTheConfiguredItemAtTheConfiguredKill()
	{
		MainScene ms = Start();
		string effect = Name("KwkDCQ8YMykCCwIcKAUJXg==");
		// EnemyItemData.json: kill 1 drops itemCoin, kill 2 itemBullet, kill 4 itemShield.
		string[] drops = { "itemCoin", "itemBullet", null, "itemShield" };
		for (int kill = 0; kill < 4; kill++)
		{
			EnemyController en = Spawn("enemy1", 1, 2).GetComponent<EnemyController>();
			int hits = 0;
			// The cap of 9 hits ends the loop even if the enemy never dies.
			for (; en.gameObject.activeSelf && hits < 9; hits++)
				Hit(Spawn(ShipBullet), en);
			// hp 3 again at each spawn, power 1 a bullet.
			Assert.Equal(3, hits);
			// Earlier drops stay active, so the totals add up: 1, 2, 2, 3.
			Assert.Equal(new[] { 1, 2, 2, 3 }[kill], Active("itemCoin") + Active("itemBullet") + Active("itemShield"));
			if (drops[kill] != null)
			{
				Assert.Equal(1, Active(drops[kill]));
				// Each drop appears where the enemy died, at (1, 2, 0).
				Assert.Equal(new Vector3(1, 2, 0).ToString(), Engine.Objects.First(g => g.name == drops[kill] && g.activeInHierarchy).transform.position.ToString());
			}
		}
		// Four kills give 40, so 10 points each.
		Assert.Equal(40, ms.numScore);
		Assert.Equal("40", ms.lScore.text);
		Assert.Equal(0, Active(ShipBullet));
		Assert.True(Active(effect) > 0);
		// The hit effect is gone within 0.6 s.
		Do("wait 0.6");
		Assert.Equal(0, Active(effect));
	}

	[Fact]
	public void BulletBringingTheBossToZeroOpensTheWinPopup()
	{
		MainScene ms = Start();
		ms.enemyParentLvBoss.SetActive(true);
		// The boss parent is turned on by hand, and 0.1 s lets the boss start.
		Do("wait 0.1");
		BossController boss = Find<BossController>();
		Bullet shot = Spawn(ShipBullet).GetComponent<Bullet>(), second = Spawn(ShipBullet).GetComponent<Bullet>();
		shot.power = boss.hp;
		Hit(shot, boss);
		// A second hit on a boss already at zero must not add its score again; numScore equals one
		// boss score.
		Hit(second, boss);
		Assert.True(ms.isFinishLevel);
		Assert.Equal(boss.numScore, ms.numScore);
		Do("wait 1.1");
		Assert.True(ms.popupWin.activeSelf);
		Assert.False(ms.enemyParentLvBoss.activeSelf);
	}

	[Fact]
	public void DoubleShotIsEightyPercentOfThePrefabPowerOnReuse()
	{
		MainScene ms = Start();
		PlayerController pc = Ship(false);
		CacheGame.SetNumberBulletShoot(2);
		float prefab = Engine.Objects.First(g => g.name == ShipBullet).GetComponent<Bullet>().power;
		for (int round = 0; round < 3; round++)
		{
			// Type is picked before number. Each round fires two bullets at 0.8 of the prefab's
			// power. Reused pool bullets still get 0.8 of the prefab power, not 0.8 of their
			// already lowered power.
			pc.ChangeTypeBullet();
			pc.ChangeNumberBullet();
			Bullet[] shots = Engine.Objects.Where(g => g.name == ShipBullet && g.activeInHierarchy).Select(g => g.GetComponent<Bullet>()).ToArray();
			Assert.Equal(2, shots.Length);
			foreach (Bullet s in shots)
			{
				Assert.Equal(prefab * 0.8f, s.power, 4);
				s.gameObject.SetActive(false);
			}
		}
		// The prefab and the two pooled bullets, reused each round.
		Assert.Equal(3, Engine.Objects.Count(g => g.name == ShipBullet));
		// 3 rounds of 2 bullets.
		Assert.Equal(6, ms.numBulletPlayerUse);
	}

	[Fact]
	public void ChangeTypeAndNumberBulletSpawnThePickedNames()
	{
		MainScene ms = Start();
		PlayerController pc = Ship(false);
		pc.ChangeTypeBullet();
		pc.ChangeNumberBullet();
		// Type 1 with one bullet fires the default bullet once.
		Assert.Equal(1, Active(ShipBullet));

		CacheGame.SetTypeBullet(2);
		CacheGame.SetNumberBulletShoot(3);
		pc.ChangeTypeBullet();
		pc.ChangeNumberBullet();
		Assert.Equal(1, Active(Name("DBoJAAkYXjMaBwAJCRhd")));
		// 1 bullet from the first shot plus 3 from this one gives 4.
		Assert.Equal(4, ms.numBulletPlayerUse);
		// The side bullets' coroutine, by its declared name.
		pc.StartCoroutine("DelayBullet3");
		Do("wait 0.3");
		Assert.Equal(2, Active(Name("DBoJAAkYXjMaBwAJCRhf")));
	}

	[Fact]
	public void DragMovesTheShipByTheTouchAndKeepsItInsideItsBounds()
	{
		MainScene ms = Start();
		PlayerController pc = Ship(false);
		// The touch starts at the centre of the 320x480 screen, where OnMouseDown records it.
		Do("mouse 160 240");
		Do("press ReloadPlayer OnMouseDown");
		foreach (var (mx, my, x, y) in new[] { (200f, 240f, 0.8f, -3.9f), (1000f, 1000f, ms.posRightX_Cache - 0.26f, 2f), (-1000f, -1000f, ms.posLeftX_Cache + 0.26f, -4.2f) })
		{
			Do("mouse " + mx + " " + my);
			Do("press ReloadPlayer OnMouseDrag");
			// 40 px right on a 480 px, 9.6-unit-high screen moves the ship 0.8 units. Far drags
			// stop 0.26 inside the left and right edges, at y 2 at the top and at -4.2 at the
			// bottom.
			Assert.Equal(x, pc.transform.position.x, 3);
			Assert.Equal(y, pc.transform.position.y, 3);
		}
	}
}
