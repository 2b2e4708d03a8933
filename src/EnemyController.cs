/*
 * Moves a pooled enemy down the screen, fires from it on a timer, and scores it when its hp runs
 * out. OnEnable restores hp and restarts the shooting loop on each spawn. updateHP is called from
 * Bullet on a hit. On a kill it reports score and drop position to MainScene, spawns an effect
 * that hides itself, and deactivates the enemy.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

/// <summary>
/// A pooled enemy: it flies down from its spawn point, shoots straight down on a timer, and goes
/// back to the pool when killed or below the screen.
/// </summary>
public class EnemyController : MonoBehaviour
{
	public float hp = 3f;
	public float power = 20f;
	public int numScore = 10;
	public float speed = 2f;
	public float timeShoot = 1.5f;
	public int maxBulletEnemy = 8;
	private float hpStart;
	private Transform trans_Cache;

	void Awake ()
	{
		trans_Cache = transform;
		hpStart = hp;
	}

	void OnEnable ()
	{
		hp = hpStart;
		StartCoroutine (EnemyShoot ());
	}

	void Update ()
	{
		trans_Cache.Translate (Vector3.down * speed * Time.deltaTime);
		if (trans_Cache.position.y < -5.2f)
			gameObject.SetActive (false);
	}

	IEnumerator EnemyShoot ()
	{
		while (true)
		{
			yield return new WaitForSeconds (timeShoot);
			Vector3 pos = trans_Cache.position;
			// The enemy fires only inside the screen bounds and while the shared
			// numEnemyBulletShow is below maxBulletEnemy. BulletEnemy lowers that count off
			// screen, and Bullet lowers it when it shoots one down.
			if (pos.y < 5.2f && pos.x >= MainScene.Instance.posLeftX_Cache && pos.x <= MainScene.Instance.posRightX_Cache && MainScene.Instance.numEnemyBulletShow < maxBulletEnemy)
			{
				Transform bulletIns = PoolManager.Pools [EncryptManager.getInstance().decode("PgAKAB8=")].Spawn (EncryptManager.getInstance().decode("DBoJAAkYKQIJAxY="), Vector3.zero, Quaternion.identity);
				bulletIns.localPosition = new Vector3 (pos.x, pos.y, 10);
				MainScene.Instance.numEnemyBulletShow++;
			}
		}
	}

	public void updateHP (float hpMinus)
	{
		hp -= hpMinus;
		// The activeSelf check scores a kill once. With hp 3 and power 2, the second hit leaves -1
		// and kills; a third overlapping hit reaches -3 but scores nothing.
		if (hp <= 0 && gameObject.activeSelf)
		{
			MainScene.Instance.StartAddScore (numScore);
			Transform clone = PoolManager.Pools [EncryptManager.getInstance().decode("PgAKAB8=")].Spawn (EncryptManager.getInstance().decode("KwkDCQ8YMykCCwIcKAUJXg=="), Vector3.zero, Quaternion.identity);
			clone.localPosition = new Vector3 (trans_Cache.position.x, trans_Cache.position.y, 10);
			clone.gameObject.GetComponent<EffectManager> ().StartHide ();
			MainScene.Instance.EnemyDie (trans_Cache.position);
			gameObject.SetActive (false);
		}
	}
}
