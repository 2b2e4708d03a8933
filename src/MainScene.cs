using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

/// <summary>
/// Play-scene controller: screen bounds, music, lives and score labels, play time, the enemy waves
/// from LevelData, the drops from EnemyItemData, the boss, and the pause, win and lose popups.
/// </summary>
public class MainScene : MonoBehaviour
{
	public bool isFinishLevel;
	public int numScore, timePlay, numEnemyBulletShow, numBulletPlayerUse;
	public float posLeftX_Cache, posRightX_Cache;
	public tk2dCamera tk2dCameraMain;
	public tk2dClippedSprite tk2dClippedHpPlayer;
	public UILabel lHpPlayer, lnumLifePlayer, lScore;
	public ReloadPlayer reloadPlayer;
	public GameObject Btn_pause, cameraRoot, popupPause, popupWin, popupLose, enemyParentLvBoss;
	public GameObject player1Prefab, player2Prefab, player3Prefab, player4Prefab, player5Prefab, player6Prefab;

	private EnemyItemData enemyItemData;
	private List<GameObject> listEnemy = new List<GameObject> ();
	private int numWaveDone, numEnemyKill;
	private Transform trans_Cache;

	private static MainScene _instance;
	public static MainScene Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<MainScene> ();
			}
			return _instance;
		}
	}

	void Awake ()
	{
		trans_Cache = transform;
		Camera cmr = tk2dCameraMain.GetComponent<Camera> ();
		posLeftX_Cache = cmr.ScreenToWorldPoint (new Vector3 (0, 0, 0)).x;
		posRightX_Cache = cmr.ScreenToWorldPoint (new Vector3 (Screen.width, 0, 0)).x;
	}

	void Start ()
	{
		// Every 20th level is a boss level with its own music. The play music stops the home music.
		if (CacheGame.GetCurrentLevel () % 20 == 0)
			TCore.SoundManager.PlayMain2BG ();
		else
			TCore.SoundManager.PlayMainBG ();
		// Reset Time Game: a restart from the pause popup comes here with the game stopped.
		Time.timeScale = 1f;
		// Any value but 1 makes the level map scroll to the current level on the way back.
		CacheGame.SetToSelectScene (2);
		lnumLifePlayer.text = "" + CacheGame.GetNumberLifePlayer ();

		LevelData levelData = LevelLoader.ParserDataFromTxtFile<LevelData> ("LevelData");
		enemyItemData = LevelLoader.ParserDataFromTxtFile<EnemyItemData> ("EnemyItemData");
		foreach (LevelData.Enemy enemy in levelData.enemies)
			StartCoroutine (SpawnWave (enemy));
		StartCoroutine (ShowBoss (levelData.enemies.Length));
		StartCoroutine (AddTimePlay ());
	}

	IEnumerator AddTimePlay ()
	{
		while (true)
		{
			yield return new WaitForSeconds (1f);
			if (isFinishLevel)
				break;
			timePlay++;
		}
	}

	/// <summary>
	/// At the entry's time, spawns its enemies 0.5 s apart at the child named by pathStart.
	/// </summary>
	IEnumerator SpawnWave (LevelData.Enemy enemy)
	{
		yield return new WaitForSeconds (enemy.time);
		Transform pathStart = trans_Cache.Find (enemy.pathStart);
		int number = int.Parse (enemy.number);
		for (int i = 0; i < number; i++)
		{
			if (i > 0)
				yield return new WaitForSeconds (0.5f);
			listEnemy.Add (PoolManager.Pools [EncryptManager.getInstance().decode("PgAKAB8=")].Spawn (enemy.enemy_name, pathStart.position, Quaternion.identity).gameObject);
		}
		numWaveDone++;
	}

	/// <summary>
	/// The boss comes once every wave has spawned and every spawned enemy is back in the pool.
	/// </summary>
	IEnumerator ShowBoss (int numWave)
	{
		while (numWaveDone < numWave || listEnemy.Exists (e => e.activeSelf))
			yield return null;
		enemyParentLvBoss.SetActive (true);
	}

	/// <summary>
	/// Called by EnemyController on a kill: the kill that reaches an entry's numEnemy drops its item.
	/// </summary>
	public void EnemyDie (Vector3 pos)
	{
		numEnemyKill++;
		foreach (EnemyItemData.EnemyItem item in enemyItemData.listEnemyItem)
		{
			if (item.numEnemy == numEnemyKill)
			{
				PoolManager.Pools [EncryptManager.getInstance().decode("PgAKAB8=")].Spawn (item.item_name, pos, Quaternion.identity);
			}
		}
	}

	public void StartAddScore (int score)
	{
		numScore += score;
		lScore.text = "" + numScore;
	}

	public void StartShowPopupWin ()
	{
		isFinishLevel = true;
		StartCoroutine (ShowPopup (popupWin));
	}

	public void StartShowPopupLose ()
	{
		isFinishLevel = true;
		StartCoroutine (ShowPopup (popupLose));
	}

	IEnumerator ShowPopup (GameObject popup)
	{
		yield return new WaitForSeconds (1f);
		cameraRoot.SetActive (true);
		popup.SetActive (true);
	}

	public void ButtonPause ()
	{
		TCore.SoundManager.PlayClickButton ();
		Time.timeScale = 0;
		cameraRoot.SetActive (true);
		popupPause.SetActive (true);
	}
}
