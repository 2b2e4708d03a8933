using UnityEngine;

/// <summary>
/// The ship's bullet. It flies up, hits enemies, the boss and enemy bullets, and goes back to the
/// pool after a hit or off screen.
/// </summary>
public class Bullet : MonoBehaviour
{
	public float power = 1f;
	public float speed = 8f;
	private float powerStart;
	private Transform trans_Cache;

	void Awake ()
	{
		trans_Cache = transform;
		powerStart = power;
	}

	// Each spawn starts from the prefab's power, so PlayerController's 80% is never compounded.
	void OnEnable ()
	{
		power = powerStart;
	}

	void Update ()
	{
		trans_Cache.Translate (Vector3.up * speed * Time.deltaTime);
		if (trans_Cache.position.y > 5.2f)
			gameObject.SetActive (false);
	}

	void OnTriggerEnter2D (Collider2D collider)
	{
		if (collider.tag.Equals (EncryptManager.getInstance().decode("CwEAARU=")))
			collider.GetComponent<EnemyController> ().updateHP (power);
		else if (collider.tag.Equals (EncryptManager.getInstance().decode("DAAWHw==")))
			collider.GetComponent<BossController> ().updateHP (power);
		else if (collider.tag.Equals (EncryptManager.getInstance().decode("DBoJAAkYKQIJAxY=")))
		{
			BulletEnemy script_BulletEnemy = collider.GetComponent<BulletEnemy> ();
			script_BulletEnemy.hpBullet -= power;
			if (script_BulletEnemy.hpBullet <= 0)
			{
				MainScene.Instance.numEnemyBulletShow -= 1;
				script_BulletEnemy.gameObject.SetActive (false);
				script_BulletEnemy.hpBullet = script_BulletEnemy.hpStart;
			}
		}
		else
			return;
		gameObject.SetActive (false);
	}
}
