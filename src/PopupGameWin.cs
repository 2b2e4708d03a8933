/*
 * Shows the win popup. Start marks the level finished and raises the stored max level when this is
 * the furthest level reached and below 110. It then computes the bonus and total, stores a new
 * high score, and queues timed sound and animation coroutines. Coroutines count the bonus and
 * total labels up, and GetScoreBonus starts the next step by name. The button handlers move to the
 * next level, reset the loadout or leave; FinishScaleBtnReset enables the three button colliders.
 */
using UnityEngine;
using System.Collections;

public class PopupGameWin : MonoBehaviour
{
	private int currentLevel;
	private int maxLevelUnlock;
	public UILabel lScoreBonus;
	public UILabel lTotalScore;
	public UILabel lHighScore;
	
	public GameObject panelBtnNext;
	public GameObject panelBtnReset;
	public GameObject panelBtnLevel;
	
	/// <summary>
	/// Both are set by SetScoreBonus in Start and then read by SetHighScore and the counting
	/// coroutines, so SetScoreBonus must run first.
	/// </summary>
	public int scoreBonus;
	public int totalScore;
	public GameObject sNewHigh;
	public GameObject fade;
	
	// Use this for initialization
	void Start ()
	{
		MainScene.Instance.Btn_pause.GetComponent<BoxCollider>().center = new Vector3 (0, 0, 0);
		MainScene.Instance.isFinishLevel = true;
		
		StartCoroutine (EncryptManager.getInstance().decode("PQcKGyoNCAk="));
		StartCoroutine (EncryptManager.getInstance().decode("PRsEHhg/AxkCCjgMAg=="));
		
		// Five separate timed sounds, from 0.2 s to 1.9 s.
		StartCoroutine (StartSoundBooom (0.2f));
		StartCoroutine (StartSoundBooom (0.5f));
		StartCoroutine (StartSoundBooom (0.8f));
		StartCoroutine (StartSoundBooom (1f));
		StartCoroutine (StartSoundBooom (1.9f));
		
		// Example: current level 5 with max 5 raises max to 6. Replaying an earlier level, or
		// finishing level 110, leaves max unchanged.
		if (CacheGame.GetCurrentLevel () >= CacheGame.GetMaxLevel () && CacheGame.GetCurrentLevel () < 110) {
			int numMaxLevel = CacheGame.GetMaxLevel ();
			CacheGame.SetMaxLevel (numMaxLevel + 1);
		}
		
		lScoreBonus.text = EncryptManager.getInstance().decode("LAALGR9WTFw=");
		lTotalScore.text = EncryptManager.getInstance().decode("OgARDQA/DwMeC1VF") + MainScene.Instance.numScore;
		
		SetScoreBonus ();
		
		SetHighScore ();
	}
	
	IEnumerator ShowBigBanner ()
	{
		yield return new WaitForSeconds (0.6f);
		ShowAdmob.Instance.ShowBigBanner ();
	}
	
	IEnumerator StartSoundBooom (float time)
	{
		yield return new WaitForSeconds (time);
		TCore.SoundManager.SoundGameLose ();
	}
	
	IEnumerator StartSoundWin ()
	{
		yield return new WaitForSeconds (2.6f);
		TCore.SoundManager.PlayGameWin ();
		
		panelBtnNext.GetComponent<TweenScale> ().enabled = true;
		panelBtnReset.GetComponent<TweenScale> ().enabled = true;
		panelBtnLevel.GetComponent<TweenScale> ().enabled = true;
	}
	
	IEnumerator ShowFade ()
	{
		yield	return new WaitForSeconds (1f);
		fade.GetComponent<UISprite> ().enabled = true;
	}
	
	/// <summary>
	/// Every time, we will generate specific level in game
	/// </summary>
	public void NextLevel ()
	{
		TCore.SoundManager.PlayClickButton ();
		// Wraps after 110: level 110 becomes 1, and level 7 becomes 8.
		int currentValue = (CacheGame.GetCurrentLevel () % 110) + 1;
		CacheGame.SetCurrentLevel (currentValue);
		Application.LoadLevel (EncryptManager.getInstance().decode("Iw4MAg=="));
	}
	
	public void ButtonReset ()
	{
		TCore.SoundManager.PlayClickButton ();
		// Matches the loadout reset applied when the player dies, so the replay starts with three
		// lives and a plain ship.
		CacheGame.SetNumberLifePlayer (3);
		CacheGame.SetNumberBulletShoot (1);
		CacheGame.SetTypeBullet (1);
		CacheGame.SetShield (2);
		Application.LoadLevel (EncryptManager.getInstance().decode("Iw4MAg=="));
	}
	
	public void BackListLevel ()
	{
		Application.LoadLevel (EncryptManager.getInstance().decode("PQoJCQ8YIAkaCwM="));
	}
	
	public void FinishPopupWin ()
	{
		
		lScoreBonus.gameObject.SetActive (true);
		StartCoroutine (EncryptManager.getInstance().decode("KQoRPw8DHgkuAQEQHw=="));
	}
	
	public void FinishHighScore ()
	{
		lHighScore.gameObject.transform.localScale = new Vector3(1, 1, 1);
	}
	
	public void FinishScaleBtnReset ()
	{
		panelBtnNext.transform.GetChild (0).gameObject.GetComponent<BoxCollider> ().enabled = true;
		panelBtnLevel.transform.GetChild (0).gameObject.GetComponent<BoxCollider> ().enabled = true;
		panelBtnReset.transform.GetChild (0).gameObject.GetComponent<BoxCollider> ().enabled = true;
	}
	
	void SetHighScore ()
	{
		lHighScore.text = EncryptManager.getInstance().decode("JgYCBD8PAx4JVE8=") + CacheGame.GetHighScore(CacheGame.GetCurrentLevel ());
		int scoreCheck = CacheGame.GetHighScore(CacheGame.GetCurrentLevel ());
		if (scoreCheck < totalScore) {
			CacheGame.SetHighScore(CacheGame.GetCurrentLevel (), totalScore);
		}
	}
	
	void SetScoreBonus ()
	{
		// Example: timePlay 50, 100 bullets used, level 3. scoreHave = 1268-600 = 668, scoreBullet
		// = 2168-500 = 1668, scoreLevel = 30, so the bonus is 2366.
		int scoreHave = 1268 - MainScene.Instance.timePlay * 12;
		int scoreBullet = 2168 - MainScene.Instance.numBulletPlayerUse * 5;
		int scoreLevel = CacheGame.GetCurrentLevel () * 10;
		
		// Low results are replaced by random floors. Integer Random.Range excludes its upper
		// bound, so these give 30–49 and 25–49.
		if (scoreHave < 26) {
			scoreHave = Random.Range (30, 50);
		}
		if (scoreBullet < 28) {
			scoreBullet = Random.Range (25, 50);
		}
		
		scoreBonus = scoreHave + scoreBullet + scoreLevel;
		totalScore = scoreBonus + MainScene.Instance.numScore;
	}
	
	/// <summary>
	/// Counts up by 96 while more than 150 remain, by 25 above 50, by 2 above 10, and otherwise by
	/// 1, with any overshoot clamped to scoreBonus.
	/// </summary>
	IEnumerator GetScoreBonus ()
	{
		int scoreBonusStart = 0;
		
		TCore.SoundManager.SoundScore ();
		while (true) {
			yield return new WaitForSeconds (0.01f);
			
			if (scoreBonus - scoreBonusStart > 150) {
				scoreBonusStart += 96;
			} else if (scoreBonus - scoreBonusStart > 50) {
				scoreBonusStart += 25;
			} else if (scoreBonus - scoreBonusStart > 10) {
				scoreBonusStart += 2;
			} else {
				scoreBonusStart += 1;
			}
			
			lScoreBonus.text = EncryptManager.getInstance().decode("LAALGR9WTA==") + scoreBonusStart;
			
			if (scoreBonusStart >= scoreBonus) {
				scoreBonusStart = scoreBonus;
				break;
			}
		}
		lScoreBonus.text = EncryptManager.getInstance().decode("LAALGR9WTA==") + scoreBonusStart;
		
		StartCoroutine (EncryptManager.getInstance().decode("KQoROAMYDQA/DQAXCQ=="));
	}
	
	IEnumerator GetTotalScore ()
	{
		// Starts from numScore, the total minus the bonus, and climbs by 120, 40, 2 and 1 by the
		// same rule.
		int numScoreStart = totalScore - scoreBonus;
		
		TCore.SoundManager.SoundScore ();
		while (true) {
			yield return new WaitForSeconds (0.01f);
			
			if (totalScore - numScoreStart > 150) {
				numScoreStart += 120;
			} else if (totalScore - numScoreStart > 50) {
				numScoreStart += 40;
			} else if (totalScore - numScoreStart > 15) {
				numScoreStart += 2;
			} else {
				numScoreStart += 1;
			}
			
			lTotalScore.text = EncryptManager.getInstance().decode("OgARDQA/DwMeC1VF") + numScoreStart;
			
			if (numScoreStart >= totalScore) {
				numScoreStart = totalScore;
				break;
			}
		}
		
		lTotalScore.text = EncryptManager.getInstance().decode("OgARDQA/DwMeC1VF") + totalScore;
		
		// SetHighScore has already stored totalScore when it beat the old record, so this test
		// also passes for a new record and for an exact tie with the stored best.
		if (CacheGame.GetHighScore(CacheGame.GetCurrentLevel ()) <= totalScore) {
			sNewHigh.SetActive (true);
			lHighScore.text = EncryptManager.getInstance().decode("JgYCBD8PAx4JVE8=") + CacheGame.GetHighScore(CacheGame.GetCurrentLevel ());
			lHighScore.gameObject.GetComponent<TweenScale> ().enabled = true;
			TCore.SoundManager.SoundHightScore ();
		}
		StartCoroutine (EncryptManager.getInstance().decode("PQcKGy4FCy4NAAEAHg=="));
	}
		
}
