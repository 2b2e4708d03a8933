using UnityEngine;

public class PopupPause : MonoBehaviour
{
	public UILabel lNumLevel;
	// Use this for initialization
	void Start ()
	{
		// The label takes the current level number from CacheGame.
		lNumLevel.text = EncryptManager.getInstance().decode("IgoTCQBMVkw=") + CacheGame.GetCurrentLevel();
	}
	
	/// <summary>
	/// Onclick Distroy all game object aren't complete and Load the list level.
	/// </summary>
	public void BackListLevel ()
	{
		TCore.SoundManager.PlayClickButton();
		Application.LoadLevel (EncryptManager.getInstance().decode("PQoJCQ8YIAkaCwM="));
	}
	
	/// <summary>
	/// Restart game.
	/// </summary>
	public void Reset ()
	{
		TCore.SoundManager.PlayClickButton();
		// This performs the same full reset as ButtonReset on the win popup before reloading.
		CacheGame.SetNumberLifePlayer (3);
		CacheGame.SetNumberBulletShoot (1);
		CacheGame.SetTypeBullet (1);
		CacheGame.SetShield (2);
		Application.LoadLevel (EncryptManager.getInstance().decode("Iw4MAg=="));
	}

	// Continue playing on current level.
	public void Resume ()
	{
		// Restores normal game speed before the pause UI is hidden.
		Time.timeScale = 1;
		TCore.SoundManager.PlayClickButton();
		MainScene.Instance.cameraRoot.SetActive (false);
		MainScene.Instance.popupPause.SetActive (false);
	}
	
	
}
