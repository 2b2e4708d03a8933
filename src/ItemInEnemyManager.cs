using UnityEngine;

/// <summary>
/// A dropped item: it falls, is gone below the screen, and applies itself when the ship takes it.
/// </summary>
public class ItemInEnemyManager : MonoBehaviour
{
	public TypeItemRotate typeItem;
	public int value;
	public float speed = 1.5f;
	private Transform trans_Cache;

	void Awake ()
	{
		trans_Cache = transform;
	}

	void Update ()
	{
		// World-space fall, so a RotateItem spin does not turn the path.
		trans_Cache.position = trans_Cache.position + Vector3.down * speed * Time.deltaTime;
		if (trans_Cache.position.y < -5.2f)
			gameObject.SetActive (false);
	}

	public void SetItemToPlayer ()
	{
		if (typeItem == TypeItemRotate.coin)
			CacheGame.SetCoin (CacheGame.GetCoin () + value);
		else if (typeItem == TypeItemRotate.bullet)
		{
			// Taking the type already in use adds one bullet to the shot, up to 3.
			if (CacheGame.GetTypeBullet () != value)
				CacheGame.SetTypeBullet (value);
			else if (CacheGame.GetNumberBulletShoot () < 3)
				CacheGame.SetNumberBulletShoot (CacheGame.GetNumberBulletShoot () + 1);
		}
		else
			CacheGame.SetShield (1);
		gameObject.SetActive (false);
	}
}
