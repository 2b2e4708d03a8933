/*
 * Drives the player ship's health, shield and shooting. Awake caches the local offsets of the five
 * spawn-point transforms and the player's own transform. AddBullet then runs every 0.22 seconds:
 * ChangeTypeBullet picks pool item names from the stored bullet type, and ChangeNumberBullet
 * spawns bullets from the shared pool at those offsets. OnTriggerEnter2D routes collisions by tag.
 * Damage goes through UpdateHpPlayer unless isShowShield is set, and item pickups lead to
 * ChangeShield. UpdateHpPlayer redraws the clipped health bar and label; when hp reaches zero it
 * resets the stored loadout, spends a life and destroys the player.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerController : MonoBehaviour
{
	public int indexPlayer = 1;
	/// <summary>
	/// Current health. Start copies its starting value into totalHp, so the inspector value is the
	/// 100% reference for the health bar and the percentage label.
	/// </summary>
	public float hp = 100f;
	private float totalHp;

	/// <summary>
	/// Shield visual, shown and hidden together with setting and clearing isShowShield.
	/// </summary>
	public GameObject shieldStart;

	/// <summary>
	/// Spawn points: 1 is the single-shot point, 21 and 22 are the two-shot pair, and 31 and 33 are
	/// the side points used by DelayBullet3. Only their localPosition at Awake is read.
	/// </summary>
	public Transform posAddBullet1;
	public Transform posAddBullet21;
	public Transform posAddBullet22;
	public Transform posAddBullet31;
	public Transform posAddBullet33;

	/// <summary>
	/// Pool item names under BulletPlayer/, used when the stored bullet type matches none of the
	/// numbered cases in ChangeTypeBullet.
	/// </summary>
	public string nameBulletDefault1;
	/// <summary>
	/// Rewritten by ChangeTypeBullet before each volley. nameThreeBullet is read only by
	/// DelayBullet3.
	/// </summary>
	private string nameOneBullet;
	public string nameBulletDefault3;
	private string nameThreeBullet;

	/// <summary>
	/// Health-bar clip rectangle. Width and height stay 1, and x runs from 0 when full to -1 when
	/// empty, so the bar slides out of its clip region as hp falls.
	/// </summary>
	Rect rect;

	Transform playerTrans_Cache;

	/// <summary>
	/// Offsets are added to the player's current local position at spawn time, so bullets follow
	/// the ship even though the spawn points are read only once.
	/// </summary>
	private float posAdd1X_Cache;
	private float posAdd21X_Cache;
	private float posAdd22X_Cache;
	private float posAdd31X_Cache;
	private float posAdd33X_Cache;
	
	private float posAdd1Y_Cache;
	private float posAdd21Y_Cache;
	private float posAdd22Y_Cache;
	private float posAdd31Y_Cache;
	private float posAdd33Y_Cache;

	/// <summary>
	/// Starts true, so the player cannot be hurt from spawn until a timer clears it. While true,
	/// all three damage cases in OnTriggerEnter2D are skipped, and a touching enemy bullet stays
	/// active.
	/// </summary>
	private bool isShowShield = true;

	/// <summary>
	/// Runs before Start, so the offsets are ready before the first volley. Every spawn-point field
	/// must be assigned in the inspector, or this throws.
	/// </summary>
	void Awake ()
	{
		posAdd1X_Cache = posAddBullet1.transform.localPosition.x;
		posAdd21X_Cache = posAddBullet21.transform.localPosition.x;
		posAdd22X_Cache = posAddBullet22.transform.localPosition.x;
		posAdd31X_Cache = posAddBullet31.transform.localPosition.x;
		posAdd33X_Cache = posAddBullet33.transform.localPosition.x;
		
		posAdd1Y_Cache = posAddBullet1.transform.localPosition.y;
		posAdd21Y_Cache = posAddBullet21.transform.localPosition.y;
		posAdd22Y_Cache = posAddBullet22.transform.localPosition.y;
		posAdd31Y_Cache = posAddBullet31.transform.localPosition.y;
		posAdd33Y_Cache = posAddBullet33.transform.localPosition.y;

		playerTrans_Cache = gameObject.transform;
	}

	// Use this for initialization
	void Start ()
	{
		rect = new Rect (1, 0, 1, 1);
		TCore.SoundManager.SoundPlayerShow ();
		// Must be set before any damage arrives, because UpdateHpPlayer divides by totalHp.
		totalHp = hp;

		StartCoroutine (EncryptManager.getInstance().decode("LwsBLhkAAAkY"));

		StartCoroutine(EncryptManager.getInstance().decode("PAoIAxoJPwQFCwMBOwQJAj8YDx0R"));
	}
	
	/// <summary>
	/// Endless fire loop. Each tick re-reads the bullet type before spawning, so a pickup changes
	/// the next volley without restarting anything. It ends only when the coroutine is stopped or
	/// the object is destroyed.
	/// </summary>
	IEnumerator AddBullet ()
	{
		while(true)
		{
			yield return new WaitForSeconds(0.22f);
			
			ChangeTypeBullet();
			ChangeNumberBullet();
		}
	}

	void OnTriggerEnter2D (Collider2D collider)
	{
		// Hits from a collider carrying BulletEnemy are ignored once the level has finished.
		if(collider.tag.Equals(EncryptManager.getInstance().decode("DBoJAAkYKQIJAxY=")) && !MainScene.Instance.isFinishLevel)
		{
			BulletEnemy script_BulletEnemy = collider.GetComponent<BulletEnemy>();
			if(!isShowShield)
			{
				TCore.SoundManager.SoundPlayer_Enemy();
				UpdateHpPlayer(script_BulletEnemy.power);

				// The hit effect is skipped when this hit killed the player, because
				// UpdateHpPlayer has already spawned the death explosion.
				if(hp > 0)
				{	
					// Generate Explosion effect
					Transform explosionGo = PathologicalGames.PoolManager.Pools [EncryptManager.getInstance().decode("PgAKAB8=")].Spawn (EncryptManager.getInstance().decode("KwkDCQ8YMzgeBwgAHjwADRUJHEInGQAACRg="), Vector3.zero, Quaternion.identity);
					// Every spawned effect and bullet here uses z = 10, keeping them on one depth
					// plane.
					explosionGo.localPosition = new Vector3 (script_BulletEnemy.trans_cache.localPosition.x, script_BulletEnemy.trans_cache.localPosition.y, 10);
					explosionGo.gameObject.GetComponent<EffectManager> ().StartHide ();
				}

				// The enemy bullet is deactivated rather than destroyed, with hpBullet restored to
				// hpStart so the pooled object starts fresh when reused. The scene's live-bullet
				// count is also decremented.
				MainScene.Instance.numEnemyBulletShow -= 1;
				script_BulletEnemy.gameObject.SetActive(false);
				script_BulletEnemy.hpBullet = script_BulletEnemy.hpStart;
			}
		}

		if(collider.tag.Equals(EncryptManager.getInstance().decode("CwEAARU=")) && !MainScene.Instance.isFinishLevel)
		{
			EnemyController script_EnemyController = collider.GetComponent<EnemyController>();
			if(!isShowShield)
			{
				TCore.SoundManager.SoundPlayer_Enemy();
				UpdateHpPlayer(script_EnemyController.power);
				// Body contact costs the player the enemy's power and then passes the enemy's hp
				// plus 3 to updateHP; the effect on the enemy is decided in EnemyController.
				script_EnemyController.updateHP((int)script_EnemyController.hp + 3);
			}
		}

		// This tag costs a flat 100 hp whatever totalHp is, and unlike the cases above it is not
		// gated by isFinishLevel.
		if(collider.tag.Equals(EncryptManager.getInstance().decode("DAAWHw==")) && !isShowShield)
		{
			TCore.SoundManager.SoundPlayer_Enemy();
			UpdateHpPlayer(100);
		}

		// Pickups are handled even while shielded or after the level ends. ChangeShield runs after
		// SetItemToPlayer, so it reads CacheGame.GetShield() after the item has been applied.
		if(collider.tag.Equals(EncryptManager.getInstance().decode("BxsAASkCCQEV")))
		{
			TCore.SoundManager.SoundPlayer_Item();

			ItemInEnemyManager itemManager = collider.GetComponent<ItemInEnemyManager>();
			itemManager.SetItemToPlayer();

			// Generate Explosion Item effect
			Transform explosionGo = PathologicalGames.PoolManager.Pools [EncryptManager.getInstance().decode("PgAKAB8=")].Spawn (EncryptManager.getInstance().decode("KwkDCQ8YMzgeBwgAHiUYCQE="), Vector3.zero, Quaternion.identity);
			explosionGo.localPosition = new Vector3 (playerTrans_Cache.localPosition.x, playerTrans_Cache.localPosition.y, 10);
			explosionGo.gameObject.GetComponent<EffectManager> ().StartHide ();

			ChangeShield();
		}
	}
	
	/// <summary>
	/// Example: totalHp 100, hp 100, a hit of 30 gives hp 70, yValue 0.7 and rect.x -0.3. Only the
	/// bar is clamped to [-1, 0]; hp itself may go negative or rise above totalHp.
	/// </summary>
	public void UpdateHpPlayer(float minusHp)
	{
		hp -= minusHp;
		
		float yValue = hp / totalHp;
		rect.x = -(1 - yValue);
		if(rect.x < -1)
			rect.x = -1;
		else if(rect.x > 0)
			rect.x = 0;
		MainScene.Instance.tk2dClippedHpPlayer.ClipRect = rect;
		// The cast applies to hp before the multiply, so 72.9 hp of 150 shows 72*100/150 = 48.
		MainScene.Instance.lHpPlayer.text = ((int)hp)*100/totalHp + EncryptManager.getInstance().decode("Sw=="); 
		
		if(hp <= 0)
		{
			// Generate Player Explosion
			Transform explosionGo = PathologicalGames.PoolManager.Pools [EncryptManager.getInstance().decode("PgAKAB8=")].Spawn (EncryptManager.getInstance().decode("KwkDCQ8YMzwADxYAHigFCQ=="), Vector3.zero, Quaternion.identity);
			explosionGo.localPosition = new Vector3 (playerTrans_Cache.localPosition.x, playerTrans_Cache.localPosition.y, 10);
			explosionGo.gameObject.GetComponent<EffectManager> ().StartHide ();

			MainScene.Instance.lHpPlayer.text = EncryptManager.getInstance().decode("Xko=");
			// Resets the stored loadout to a single shot, type 1 and shield value 2, the same
			// value ReMoveShieldItem stores, so the respawned player starts plain.
			CacheGame.SetNumberBulletShoot(1);
			CacheGame.SetTypeBullet(1);
			CacheGame.SetShield(2);
			CacheGame.SetNumberLifePlayer(CacheGame.GetNumberLifePlayer() - 1);
			MainScene.Instance.lnumLifePlayer.text = "" + CacheGame.GetNumberLifePlayer();

			TCore.SoundManager.SoundPlayerDie();

			// STart hide player
			MainScene.Instance.reloadPlayer.playerDied = true;

			// Destroy takes effect at the end of the frame, so the branch below still runs. With
			// no lives left and the level still running, the lose popup opens; otherwise,
			// including after the level has finished, the player is reloaded.
			Destroy(gameObject);
			if(CacheGame.GetNumberLifePlayer() <= 0 && !MainScene.Instance.isFinishLevel)
				MainScene.Instance.StartShowPopupLose();
			else
				MainScene.Instance.reloadPlayer.StartRealoadPlayer();
		}
	}


	/// <summary>
	/// Maps stored types 2 to 10 to pairs of decoded pool names. Any other value, including 1,
	/// falls back to the inspector defaults. GetTypeBullet is re-read in each branch, so the
	/// fallback path calls it nine times.
	/// </summary>
	public void ChangeTypeBullet()
	{
		if(CacheGame.GetTypeBullet() == 2)
		{
			nameOneBullet = EncryptManager.getInstance().decode("DBoJAAkYXjMaBwAJCRhd");
			nameThreeBullet = EncryptManager.getInstance().decode("DBoJAAkYXjMaBwAJCRhf");
		}
		else if(CacheGame.GetTypeBullet() == 3)
		{
			nameOneBullet = EncryptManager.getInstance().decode("DBoJAAkYXzMLAQMBXQ==");
			nameThreeBullet = EncryptManager.getInstance().decode("DBoJAAkYXzMLAQMBXw==");
		}
		else if(CacheGame.GetTypeBullet() == 4)
		{
			nameOneBullet = EncryptManager.getInstance().decode("DBoJAAkYWDMPDwJU");
			nameThreeBullet = EncryptManager.getInstance().decode("DBoJAAkYWDMPDwJW");
		}
		else if(CacheGame.GetTypeBullet() == 5)
		{
			nameOneBullet = EncryptManager.getInstance().decode("DBoJAAkYWTMLHAoAAl0=");
			nameThreeBullet = EncryptManager.getInstance().decode("DBoJAAkYWTMLHAoAAl8=");
		}
		else if(CacheGame.GetTypeBullet() == 6)
		{
			nameOneBullet = EncryptManager.getInstance().decode("DBoJAAkYWjMVCwMJAxtd");
			nameThreeBullet = EncryptManager.getInstance().decode("DBoJAAkYWjMVCwMJAxtf");
		}
		
		else if(CacheGame.GetTypeBullet() == 7)
		{
			nameOneBullet = EncryptManager.getInstance().decode("DBoJAAkYWzMcBwEOXQ==");
			nameThreeBullet = EncryptManager.getInstance().decode("DBoJAAkYWzMcBwEOXw==");
		}
		
		else if(CacheGame.GetTypeBullet() == 8)
		{
			nameOneBullet = EncryptManager.getInstance().decode("DBoJAAkYVDMABwgNGF0=");
			nameThreeBullet = EncryptManager.getInstance().decode("DBoJAAkYVDMABwgNGF8=");
		}
		
		else if(CacheGame.GetTypeBullet() == 9)
		{
			nameOneBullet = EncryptManager.getInstance().decode("DBoJAAkYVTMcBgAAAgUUXQ==");
			nameThreeBullet = EncryptManager.getInstance().decode("DBoJAAkYVTMcBgAAAgUUXw==");
		}
		
		else if(CacheGame.GetTypeBullet() == 10)
		{
			nameOneBullet = EncryptManager.getInstance().decode("DBoJAAkYXVwzAwAKAl0=");
			nameThreeBullet = EncryptManager.getInstance().decode("DBoJAAkYXVwzAwAKAl8=");
		}
		else
		{
			nameOneBullet = "BulletPlayer" + "/" + nameBulletDefault1;
			nameThreeBullet = "BulletPlayer" + "/" + nameBulletDefault3;
		}
	}
	
	/// <summary>
	/// Each branch adds to numBulletPlayerUse, which PopupGameWin.SetScoreBonus charges at 5 points
	/// per bullet.
	/// </summary>
	public void ChangeNumberBullet()
	{
		if(CacheGame.GetNumberBulletShoot() == 2)
		{
			MainScene.Instance.numBulletPlayerUse += 2;

			// Generate Bullet 
			Transform bullet_1 = PathologicalGames.PoolManager.Pools [EncryptManager.getInstance().decode("PgAKAB8=")].Spawn (nameOneBullet, Vector3.zero, Quaternion.identity);
			bullet_1.localPosition = new Vector3 (playerTrans_Cache.localPosition.x + posAdd21X_Cache, playerTrans_Cache.localPosition.y + posAdd21Y_Cache, 10);
			// Scales the spawned bullet's power by 0.8.
			bullet_1.GetComponent<Bullet>().power *= 0.8f;

			Transform bullet_2 = PathologicalGames.PoolManager.Pools [EncryptManager.getInstance().decode("PgAKAB8=")].Spawn (nameOneBullet, Vector3.zero, Quaternion.identity);
			bullet_2.localPosition = new Vector3 (playerTrans_Cache.localPosition.x + posAdd22X_Cache, playerTrans_Cache.localPosition.y + posAdd22Y_Cache, 10);
			bullet_2.GetComponent<Bullet>().power *= 0.8f;
		}
		else if(CacheGame.GetNumberBulletShoot() == 3)
		{
			// Counts three shots although only one spawns here.
			MainScene.Instance.numBulletPlayerUse += 3;

			// Generate Bullet 
			Transform bullet_1 = PathologicalGames.PoolManager.Pools [EncryptManager.getInstance().decode("PgAKAB8=")].Spawn (nameOneBullet, Vector3.zero, Quaternion.identity);
			bullet_1.localPosition = new Vector3 (playerTrans_Cache.localPosition.x +  posAdd1X_Cache, playerTrans_Cache.localPosition.y + posAdd1Y_Cache, 10);

			StartCoroutine(EncryptManager.getInstance().decode("KgoJDRUuGQAACxtW"));
		}
		else
		{
			// Any count other than 2 or 3, including 1 or 0, fires one bullet from the single-shot
			// point.
			MainScene.Instance.numBulletPlayerUse += 1;
			// Generate Bullet 
			Transform bullet_1 = PathologicalGames.PoolManager.Pools [EncryptManager.getInstance().decode("PgAKAB8=")].Spawn (nameOneBullet, Vector3.zero, Quaternion.identity);
			bullet_1.localPosition = new Vector3 (playerTrans_Cache.localPosition.x + posAdd1X_Cache, playerTrans_Cache.localPosition.y + posAdd1Y_Cache, 10);
		}
	}

	
	/// <summary>
	/// Spawns the two side bullets 0.28 s after starting, using the player's position at that later
	/// moment, so they follow the ship's movement.
	/// </summary>
	IEnumerator DelayBullet3()
	{
		yield return new WaitForSeconds(0.28f);

		Transform go31 = PathologicalGames.PoolManager.Pools [EncryptManager.getInstance().decode("PgAKAB8=")].Spawn (nameThreeBullet, Vector3.zero, Quaternion.identity);
		go31.localPosition = new Vector3 (playerTrans_Cache.localPosition.x + posAdd31X_Cache, playerTrans_Cache.localPosition.y + posAdd31Y_Cache, 10);
		
		Transform go33 = PathologicalGames.PoolManager.Pools [EncryptManager.getInstance().decode("PgAKAB8=")].Spawn (nameThreeBullet, Vector3.zero, Quaternion.identity);
		go33.localPosition = new Vector3 (playerTrans_Cache.localPosition.x + posAdd33X_Cache, playerTrans_Cache.localPosition.y + posAdd33Y_Cache, 10);
	}
	
	/// <summary>
	/// Acts only on stored shield value 1. Stopping the coroutine by name before restarting it
	/// makes a repeat pickup restart the timer instead of running two timers.
	/// </summary>
	public void ChangeShield()
	{
		if(CacheGame.GetShield() == 1)
		{
			StopCoroutine(EncryptManager.getInstance().decode("PAooAxoJPwQFCwMBJRgJAQ=="));
			StartCoroutine(EncryptManager.getInstance().decode("PAooAxoJPwQFCwMBJRgJAQ=="));
			isShowShield = true;
			shieldStart.SetActive(true);
		}
	}
	
	/// <summary>
	/// Stores 2 after 6.8 s, so later ChangeShield calls do nothing until value 1 is stored again.
	/// </summary>
	IEnumerator ReMoveShieldItem()
	{
		yield return new WaitForSeconds(6.8f);
		isShowShield = false;
		shieldStart.SetActive(false);
		CacheGame.SetShield(2);
	}
	
	/// <summary>
	/// Clears the spawn shield after 3 s without touching the stored shield value.
	/// </summary>
	IEnumerator RemoveShieldWhenStart()
	{
		yield return new WaitForSeconds(3f);
		isShowShield = false;
		shieldStart.SetActive(false);
	}
}
