/*
 * Shows the lose popup. Start marks the level finished, plays the lose sound, stores a new
 * per-level high score when the run beats it, and starts coroutines by their decoded names.
 * GetScore counts the score label up from 0 to MainScene's numScore in large then small steps,
 * then refreshes the high-score label. The buttons either restore three lives and load a scene, or
 * load another scene.
 */
using UnityEngine;
using System.Collections;

public class PopupGameLose : MonoBehaviour
{
	public UILabel lScore;
	public UILabel lHighScore;



	// Use this for initialization
	void Start ()
	{
		MainScene.Instance.Btn_pause.GetComponent<BoxCollider>().center = new Vector3(0,0,0);
		// PlayerController checks this flag: enemy hits stop counting and a later death no longer
		// opens this popup.
		MainScene.Instance.isFinishLevel = true;

		TCore.SoundManager.SoundGameLose ();
		lScore.text = EncryptManager.getInstance().decode("PQwKHglWTFw=");

		SetHighScore ();
		
		StartCoroutine (EncryptManager.getInstance().decode("PRsEHhg/AxkCCg=="));
		StartCoroutine (EncryptManager.getInstance().decode("PQcKGy4FCy4NAAEAHg=="));
	}

	IEnumerator ShowBigBanner ()
	{
		yield return new WaitForSeconds (2.8f);
		ShowAdmob.Instance.ShowBigBanner ();
	}
	
	IEnumerator StartSound ()
	{
		yield return new WaitForSeconds (1.1f);
		TCore.SoundManager.SoundGameLose ();
	}

	void SetHighScore ()
	{
		// Shows the best score read before any update; GetScore rewrites the label with the stored
		// value afterwards.
		lHighScore.text = EncryptManager.getInstance().decode("JgYCBD8PAx4JVE8=") + CacheGame.GetHighScore(CacheGame.GetCurrentLevel ());
		int scoreCheck = CacheGame.GetHighScore(CacheGame.GetCurrentLevel ());
		// Only a strictly greater score is stored; a tie leaves the record alone.
		if(scoreCheck < MainScene.Instance.numScore)
		{
			CacheGame.SetHighScore(CacheGame.GetCurrentLevel (), MainScene.Instance.numScore);
		}
	}

	/// <summary>
	/// Example: a score of 300 climbs 80, 160, then +26 to 186, 212, 238, 264, then +1 per tick to
	/// 300. A score of 0 briefly shows 1, then is clamped back to 0.
	/// </summary>
	IEnumerator GetScore ()
	{
		int numScoreStart = 0;
		
		TCore.SoundManager.SoundScore ();
		while (true) {
			yield return new WaitForSeconds (0.01f);
			
			if (MainScene.Instance.numScore - numScoreStart > 150) {
				numScoreStart += 80;
			} else if (MainScene.Instance.numScore - numScoreStart > 50) {
				numScoreStart += 26;
			} else if (MainScene.Instance.numScore - numScoreStart > 20) {
				numScoreStart += 1;
			} else {
				numScoreStart += 1;
			}
			
			lScore.text = EncryptManager.getInstance().decode("PQwKHglWTA==") + numScoreStart;
			
			if (numScoreStart >= MainScene.Instance.numScore) {
				numScoreStart = MainScene.Instance.numScore;
				break;
			}
		}
		lScore.text = EncryptManager.getInstance().decode("PQwKHglWTA==") + numScoreStart;
		
		lHighScore.text = EncryptManager.getInstance().decode("JgYCBD8PAx4JVE8=") + CacheGame.GetHighScore(CacheGame.GetCurrentLevel ());
	}
	

	public void OnFinishPopup()
	{
		StartCoroutine (EncryptManager.getInstance().decode("KQoRPw8DHgk="));
	}

	public void ButtonRetry ()
	{
		// The bullet loadout was already reset when the player died, so only lives need restoring
		// here.
		CacheGame.SetNumberLifePlayer (3);
		Application.LoadLevel (EncryptManager.getInstance().decode("Iw4MAg=="));
	}
	
	public void BackListLevel ()
	{
		Application.LoadLevel (EncryptManager.getInstance().decode("PQoJCQ8YIAkaCwM="));
	}
}
