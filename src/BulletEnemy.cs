using UnityEngine;

/// <summary>
/// Enemy and boss bullet. It flies along its own down and goes back to the pool off screen.
/// </summary>
public class BulletEnemy : MonoBehaviour
{
	public float power = 10f;
	public float hpBullet = 1f;
	public float hpStart = 1f;
	public float speed = 3f;
	public Transform trans_cache;

	void Awake ()
	{
		trans_cache = transform;
	}

	void Update ()
	{
		trans_cache.Translate (Vector3.down * speed * Time.deltaTime);
		Vector3 pos = trans_cache.position;
		if (pos.y < -5.2f || pos.y > 5.2f || pos.x < MainScene.Instance.posLeftX_Cache || pos.x > MainScene.Instance.posRightX_Cache)
		{
			MainScene.Instance.numEnemyBulletShow -= 1;
			gameObject.SetActive (false);
			hpBullet = hpStart;
		}
	}
}
