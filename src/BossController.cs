/*
 * Runs a boss enemy: it sets a bullet cap from the current level, fires bullets from a shared pool
 * through several timed coroutines, and tracks damage on a clipped health bar. Start and
 * StartShoot launch four coroutines by decoded name, StartShootIdle launches one more, and
 * updateHP stops the same four names once hp reaches zero. Each shooter reads the boss position on
 * every tick and stays silent while the boss is outside MainScene's left and right limits. Each
 * shooter also raises MainScene.Instance.numEnemyBulletShow, the shared count that the caps
 * compare with maxBulletBoss. On death the boss adds score, spawns an effect, may drop one item
 * and destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using TCore;

public class BossController : MonoBehaviour {
    public string enemy_name;
    private int numberChooseShoot;
    public List<GameObject> itemInEnemy;

    /// <summary>
    /// Whole seconds counted by AddTimeEnemyDie; subtracted from numScore when the boss dies, so a
    /// slower kill scores less.
    /// </summary>
    private int timeBossDie;
    public float hp;
    /// <summary>
    /// hp as it stood in Start; updateHP divides the current hp by it to get the bar fraction.
    /// </summary>
    private float totalHpStart;
    public int numScore;
    /// <summary>
    /// Cap on MainScene.Instance.numEnemyBulletShow, set in Start; EnemyShootOne and
    /// EnemyShootDouble only fire while the shared count is below it.
    /// </summary>
    public int maxBulletBoss;
    public int numBulletEnemyAddLevel;
    /// <summary>
    /// Sprites put onto pooled bullets in EnemyShootDouble: s3bulletBoss for the three-bullet fan,
    /// s5bulletBoss for the seven-bullet fan.
    /// </summary>
    public Sprite s3bulletBoss, s5bulletBoss;
    private Transform transGameObj_Cache;
    public tk2dClippedSprite tk2dClippedHpBoss;
    /// <summary>
    /// Clip rectangle reused for every bar update; only its x changes after Awake.
    /// </summary>
    private Rect rect;
    public GameObject parentHpFilledBoss_Cache;
    public List<GameObject> enemyChild;
    /// <summary>
    /// Caches the transform and the bar's parent object, and applies the starting clip rectangle
    /// before any damage arrives.
    /// </summary>
    void Awake()
    {
        rect = new Rect(1, 0, 1, 1);
        transGameObj_Cache = this.gameObject.transform;
        parentHpFilledBoss_Cache = tk2dClippedHpBoss.transform.parent.gameObject;
        tk2dClippedHpBoss.ClipRect = rect;

        
    }
	// Use this for initialization
	void Start () {

        // Every 20th level gets a higher base cap, then one more bullet per 20 levels: level 40
        // gives 15 + 40/20 = 17, level 25 gives 8 + 1 = 9.
        if (CacheGame.GetCurrentLevel() % 20 == 0)
        {
            maxBulletBoss = 15;

        }
        else
        {
            maxBulletBoss = 8;
        }
            numBulletEnemyAddLevel = CacheGame.GetCurrentLevel() / 20;
            maxBulletBoss += numBulletEnemyAddLevel;
        // Captured after the inspector value is in place, so the bar is measured against the
        // boss's starting hp.
        totalHpStart = hp;

        // Random.Range with ints excludes the upper bound, so this is 1, 2 or 3; the shooters
        // compare a fresh roll with it to decide whether to fire.
        numberChooseShoot = Random.Range(1, 4);
      

		// Launches four coroutines by decoded name; updateHP stops the same four names when the
		// boss dies.
		StartCoroutine(EncryptManager.getInstance().decode("KwEAARU/BAMDGiALCQ=="));
		StartCoroutine(EncryptManager.getInstance().decode("KwEAARU/BAMDGiALCSUIAAk="));
		StartCoroutine(EncryptManager.getInstance().decode("KwEAARU/BAMDGisKGQ4ACQ=="));
		StartCoroutine(EncryptManager.getInstance().decode("LwsBOAUBCSkCCwIcKAUJ"));
	
	}
    /// <summary>
    /// Starts the same four names again; StartCoroutine does not stop copies already running, so
    /// calling this while they run adds second copies.
    /// </summary>
    void StartShoot()
    {
		StartCoroutine(EncryptManager.getInstance().decode("KwEAARU/BAMDGiALCQ=="));
		StartCoroutine(EncryptManager.getInstance().decode("KwEAARU/BAMDGiALCSUIAAk="));
		StartCoroutine(EncryptManager.getInstance().decode("KwEAARU/BAMDGisKGQ4ACQ=="));
		StartCoroutine(EncryptManager.getInstance().decode("LwsBOAUBCSkCCwIcKAUJ"));

    }
    public void updateHP(float hpMinus)
    {
        // A hit after hp reached 0 in the same frame finds the boss already dying.
        if (hp <= 0)
        {
            return;
        }
        hp -= hpMinus;

        parentHpFilledBoss_Cache.SetActive(true);
        // Fraction of starting hp left, mapped to a negative clip offset: with 100 starting hp and
        // 75 left, percent is 0.75 and rect.x is -0.25.
        float percent = hp / totalHpStart;
        rect.x = -(1.0f - percent);

        // Clamps the offset to [-1, 0]: overkill that drives hp below zero pins it at -1, and hp
        // above the starting value pins it at 0.
        if (rect.x < -1.0f)
        {
            rect.x = -1.0f;
        }
        else if (rect.x > 0.0f)
        {
            rect.x = 0.0f;
        }
        tk2dClippedHpBoss.ClipRect = rect;


        // Each hit shows the bar again and restarts the hide timer.
        StopCoroutine(EncryptManager.getInstance().decode("JwETPxweBRgJJj8="));
        StartCoroutine(EncryptManager.getInstance().decode("JwETPxweBRgJJj8="));
        if (hp <= 0)
        {
        
                // A boss with numScore 500 killed after 30 counted seconds adds 470.
                MainScene.Instance.StartAddScore(numScore - timeBossDie);
            SoundManager.SoundBossDie();
            Transform clone;
			// Spawns the death effect from the same pool the bullets use, doubles its scale,
			// places it at the boss at z = 10 and lets EffectManager hide it.
			clone = PoolManager.Pools[EncryptManager.getInstance().decode("PgAKAB8=")].Spawn(EncryptManager.getInstance().decode("KwkDCQ8YMykCCwIcKAUJXg=="), Vector3.zero, Quaternion.identity);
            clone.localScale = new Vector3(clone.localScale.x*2, clone.localScale.y*2, 1);
			clone.localPosition = new Vector3(transGameObj_Cache.localPosition.x, transGameObj_Cache.localPosition.y, 10);
			clone.gameObject.GetComponent<EffectManager>().StartHide();

			// Random.Range with ints excludes the upper bound, so any entry can drop, index 0
			// included; a null or empty list drops nothing.
			if (itemInEnemy != null && itemInEnemy.Count > 0) {

                Instantiate(itemInEnemy[Random.Range(0, itemInEnemy.Count)],
				                                                    this.gameObject.transform.localPosition,
				                                                    Quaternion.identity);
			}
            // Hides the boss-level enemy group; the win popup is shown only if the level is not
            // already marked finished.
            MainScene.Instance.enemyParentLvBoss.gameObject.SetActive(false);
            if (!MainScene.Instance.isFinishLevel)
            {
                MainScene.Instance.StartShowPopupWin();
                
            }

            // Destroy takes effect at the end of the frame, so the StopCoroutine calls below still
            // run on this component.
            Destroy(this.gameObject);
			StopCoroutine(EncryptManager.getInstance().decode("KwEAARU/BAMDGiALCQ=="));
			StopCoroutine(EncryptManager.getInstance().decode("KwEAARU/BAMDGisKGQ4ACQ=="));
			StopCoroutine(EncryptManager.getInstance().decode("KwEAARU/BAMDGiALCSUIAAk="));
			StopCoroutine(EncryptManager.getInstance().decode("LwsBOAUBCSkCCwIcKAUJ"));
        }
    }
    /// <summary>
    /// Adds one per second and stops on the first tick that finds hp at or below zero; updateHP
    /// reads the count at the moment of death, so a kill at 3.5 seconds subtracts 3.
    /// </summary>
    IEnumerator AddTimeEnemyDie()
    {
        while (true)
        {
            yield return new WaitForSeconds(1.0f);
            timeBossDie++;
            if (hp <= 0)
            {
                break;
            }

        }
            
    }
    /// <summary>
    /// Waits half a second, then hides the bar's parent object that updateHP switched on.
    /// </summary>
    IEnumerator InvSpriteHP()
    {
        yield return new WaitForSeconds(0.5f);
        parentHpFilledBoss_Cache.SetActive(false);
    }

    /// <summary>
    /// Every 0.6 seconds, while the boss is inside the limits and the shared count is under
    /// maxBulletBoss, fires one aimed bullet with a one-in-three chance: a roll of 1 to 3 must
    /// equal numberChooseShoot.
    /// </summary>
    IEnumerator EnemyShootOne()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.6f);
            if (transGameObj_Cache.localPosition.x >= MainScene.Instance.posLeftX_Cache)
            {
                if (transGameObj_Cache.localPosition.x <= MainScene.Instance.posRightX_Cache && MainScene.Instance.numEnemyBulletShow < maxBulletBoss)
                {
                    int count = Random.Range(1, 4);
                    if (count == numberChooseShoot)
                    {
							Transform bossBulletIns = PoolManager.Pools[EncryptManager.getInstance().decode("PgAKAB8=")].Spawn(EncryptManager.getInstance().decode("DBoJAAkYLgMfHQ=="), Vector3.zero, Quaternion.identity);
                            bossBulletIns.localPosition = new Vector3(transGameObj_Cache.localPosition.x, transGameObj_Cache.localPosition.y, 10);

                            
                            // Counted in the shared total that every cap compares against.
                            MainScene.Instance.numEnemyBulletShow++;
                            Vector3 posGunOrigi = new Vector3(transGameObj_Cache.localPosition.x, transGameObj_Cache.localPosition.y, 0);

                            // Horizontal offset of the aim point five units below the boss; the
                            // bullet heads toward (x - gocban, y - 5).
                            float gocban;
                            // At x <= -1.5 gocban lies in [-2, 0], putting the aim point at or
                            // right of the boss; at x >= 1.5 it lies in [0, 2], aiming at or left
                            // of it; in between it spreads over [-2, 2].
                            if (transGameObj_Cache.localPosition.x <= -1.5)
                            {
                                gocban = Random.Range(-2.0f, 0);
                            
                            }
                            else if (transGameObj_Cache.localPosition.x >= 1.5 || transGameObj_Cache.localPosition.x <= -1.5)
                            {
                                gocban = Random.Range(0f, 2.0f);
                            }
                            else
                            {
                                gocban = Random.Range(-2.0f, 2.0f);
                            }
                            Vector3 posGun = new Vector3(transGameObj_Cache.localPosition.x - gocban, transGameObj_Cache.localPosition.y - 5.0f, 0);

                            // LookRotation points along the aim offset; only its z and w parts are
                            // copied, with x and y set to zero, to form the bullet's rotation.
                            Quaternion rotGun = Quaternion.LookRotation(posGun - posGunOrigi, transform.TransformDirection(Vector3.forward));
                            bossBulletIns.rotation = new Quaternion(0, 0, rotGun.z, rotGun.w);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Starts the same coroutine name as the second call in Start.
    /// </summary>
    public void StartShootIdle()
    {
        StartCoroutine(EncryptManager.getInstance().decode("KwEAARU/BAMDGiALCSUIAAk="));
    }
    /// <summary>
    /// A short burst: a tick every 0.28 seconds, at most four ticks, each firing one bullet with
    /// spread [-3, 3] while the boss is inside the limits. numBullet counts ticks, not shots, so
    /// ticks spent outside the limits still use up the burst; it also ends early once the shared
    /// count exceeds maxBulletBoss.
    /// </summary>
    IEnumerator EnemyShootOneIdle()
    {
        int numBullet = 0;
        while (true)
        {
            yield return new WaitForSeconds(0.28f);
            numBullet++;
            if (transGameObj_Cache.localPosition.x >= MainScene.Instance.posLeftX_Cache)
            {
                if (transGameObj_Cache.localPosition.x <= MainScene.Instance.posRightX_Cache)
                {
						Transform bossBulletIns = PoolManager.Pools[EncryptManager.getInstance().decode("PgAKAB8=")].Spawn(EncryptManager.getInstance().decode("DBoJAAkYLgMfHQ=="), Vector3.zero, Quaternion.identity);
                        bossBulletIns.localPosition = new Vector3(transGameObj_Cache.localPosition.x, transGameObj_Cache.localPosition.y, 10);

                        MainScene.Instance.numEnemyBulletShow++;
                        Vector3 posGunOrigi = new Vector3(transGameObj_Cache.localPosition.x, transGameObj_Cache.localPosition.y, 0);
                        
                        float gocban;
                        if (transGameObj_Cache.localPosition.x <= -1.5)
                        {
                            gocban = Random.Range(-3.0f, 0);

                        }
                        else if (transGameObj_Cache.localPosition.x >= 1.5 || transGameObj_Cache.localPosition.x <= -1.5)
                        {
                            gocban = Random.Range(0.0f, 3.0f);
                        }
                        else {
                            gocban = Random.Range(-3.0f, 3.0f);
                        }
                        Vector3 posGun = new Vector3(transGameObj_Cache.localPosition.x - gocban, transGameObj_Cache.localPosition.y - 5.0f, 0);

                        Quaternion rotGun = Quaternion.LookRotation(posGun - posGunOrigi, transform.TransformDirection(Vector3.forward));
                        bossBulletIns.rotation = new Quaternion(0, 0, rotGun.z, rotGun.w);
                }
            }
            if (numBullet >= 4 || MainScene.Instance.numEnemyBulletShow > maxBulletBoss)
            {
                break;
            }

        }
    }

    /// <summary>
    /// Every 1.18 seconds inside the limits it rolls 1 to 4: on 1 or 3 it tries a seven-bullet fan
    /// with a one-in-nine chance (roll 1 to 9 against numberChooseShoot), otherwise a three-bullet
    /// fan with a one-in-four chance (roll 1 to 4).
    /// </summary>
    IEnumerator EnemyShootDouble()
    {
        while (true)
        {
            yield return new WaitForSeconds(1.18f);
            if (transGameObj_Cache.localPosition.x >= MainScene.Instance.posLeftX_Cache)
            {
                if (transGameObj_Cache.localPosition.x <= MainScene.Instance.posRightX_Cache)
                {
                    int numberBullet = Random.Range(1, 5);
                    if (numberBullet == 1 || numberBullet == 3)
                    {
                        int count = Random.Range(1, 10);
                        if (count == numberChooseShoot)
                        {
                            Vector3 posGunOrigi = new Vector3(transGameObj_Cache.localPosition.x, transGameObj_Cache.localPosition.y, 0);
                            // The cap is checked once before the loop and the whole fan is
                            // spawned, so the shared count can end up to six above maxBulletBoss.
                            if (MainScene.Instance.numEnemyBulletShow < maxBulletBoss)
                            {

                                // For i from -3 to 3 the aim point is (x - i, y - gocbanY) with
                                // gocbanY = (4 - |i|) * 0.7, giving 0.7, 1.4, 2.1, 2.8, 2.1, 1.4,
                                // 0.7: the centre bullet goes straight down and the outer ones
                                // flatter to the sides.
                                for (int i = -3; i < 4; i++)
                                {

                                    float gocbanY;
                                    if (i <= 0)
                                    {
                                        gocbanY = (i + 4) * 0.7f;

                                    }
                                    else
                                    {
                                        gocbanY = (-i + 4) * 0.7f;
                                    }
									Transform bossBulletIns = PoolManager.Pools [EncryptManager.getInstance ().decode ("PgAKAB8=")].Spawn (EncryptManager.getInstance ().decode ("DBoJAAkYKQIJAxY="), Vector3.zero, Quaternion.identity);
                                    bossBulletIns.localScale = new Vector3(0.65f, 0.65f, 1);
                                    bossBulletIns.localPosition = new Vector3(transGameObj_Cache.localPosition.x, transGameObj_Cache.localPosition.y, 10);
                                    bossBulletIns.gameObject.GetComponent<SpriteRenderer>().sprite = s5bulletBoss;
                                    MainScene.Instance.numEnemyBulletShow++;

                                    Vector3 posGun = new Vector3(transGameObj_Cache.localPosition.x - i, transGameObj_Cache.localPosition.y - gocbanY, 0);
                                    Quaternion rotGun = Quaternion.LookRotation(posGun - posGunOrigi, transform.TransformDirection(Vector3.forward));
                                    bossBulletIns.transform.rotation = new Quaternion(0, 0, rotGun.z, rotGun.w);
                                }

                            }
                        }

                    }
                    else
                    {
                        int count = Random.Range(1, 5);
                        if (count == numberChooseShoot)
                        {

                            Vector3 posGunOrigi = new Vector3(transGameObj_Cache.localPosition.x, transGameObj_Cache.localPosition.y, 0);
                            // Same single cap check, so this fan can pass maxBulletBoss by up to
                            // two.
                            if (MainScene.Instance.numEnemyBulletShow < maxBulletBoss)
                            {

                                // i from -1 to 1 with gocbanY = (5 - |i|) * 0.7 gives drops of
                                // 2.8, 3.5, 2.8, a narrower fan than the seven-bullet one.
                                for (int i = -1; i < 2; i++)
                                {
                                    float gocbanY;
                                    if (i <= 0)
                                    {
                                        gocbanY = (i + 5) * 0.7f;
                                    }
                                    else
                                    {
                                        gocbanY = (-i + 5) * 0.7f;
                                    }

									Transform bossBulletIns = PoolManager.Pools [EncryptManager.getInstance ().decode("PgAKAB8=")].Spawn (EncryptManager.getInstance ().decode("DBoJAAkYKQIJAxY="), Vector3.zero, Quaternion.identity);
                                    
                                    bossBulletIns.localScale = new Vector3(0.69f, 0.69f, 1);
                                    bossBulletIns.localPosition = new Vector3(transGameObj_Cache.localPosition.x, transGameObj_Cache.localPosition.y, 10);
                                    bossBulletIns.gameObject.GetComponent<SpriteRenderer>().sprite = s3bulletBoss;
                                    MainScene.Instance.numEnemyBulletShow++;

                                    Vector3 posGun = new Vector3(transGameObj_Cache.localPosition.x - i, transGameObj_Cache.localPosition.y - gocbanY, 0);
                                    Quaternion rotGun = Quaternion.LookRotation(posGun - posGunOrigi, transform.TransformDirection(Vector3.forward));
                                    bossBulletIns.rotation = new Quaternion(0, 0, rotGun.z, rotGun.w);
                                }

                            }
                        }


                    }

                }
            }
        }
    }

}
