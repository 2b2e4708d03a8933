/*
 * Persists game progress and settings through PlayerPrefs, with a static getter and setter pair
 * per value, each pair using its own key string decoded through EncryptManager. The class keeps no
 * state of its own; BossController, HomeScene, LevelItemObj and others read and write through it.
 * Every getter except GetLanguage returns PlayerPrefs' default of 0 for a key never written.
 */
using UnityEngine;

public class CacheGame : MonoBehaviour {

	public static void SetCoin(int coin)
	{
        PlayerPrefs.SetInt(EncryptManager.getInstance().decode("OgARDQAvAwUC"), coin);
	}
	
	public static int GetCoin()
	{
        return PlayerPrefs.GetInt(EncryptManager.getInstance().decode("OgARDQAvAwUC"));
	}

    #region HighScore
    /// <summary>
    /// The level number is appended to the decoded key, so each level keeps its own entry; level 5
    /// uses a key ending in 5.
    /// </summary>
    public static void SetHighScore(int level, int score)
    {
        PlayerPrefs.SetInt(EncryptManager.getInstance().decode("JgYCBD8PAx4J") + level, score);
    }

    public static int GetHighScore(int level)
    {
        return PlayerPrefs.GetInt(EncryptManager.getInstance().decode("JgYCBD8PAx4J") + level);
    }
    #endregion

	public static void SetCurrentLevel(int curLevel)
	{
        PlayerPrefs.SetInt(EncryptManager.getInstance().decode("LRoXCQIYIAkaCwM1AA0V"), curLevel);
	}
	
	/// <summary>
	/// Returns 0 before any level has been chosen, which BossController treats as a multiple of 20.
	/// </summary>
	public static int GetCurrentLevel()
	{
        return PlayerPrefs.GetInt(EncryptManager.getInstance().decode("LRoXCQIYIAkaCwM1AA0V"));
	}

	/// <summary>
	/// HomeScene writes 1 here on first run, so LevelItemObj sees at least level 1 unlocked.
	/// </summary>
	public static void SetMaxLevel(int max)
	{
        PlayerPrefs.SetInt(EncryptManager.getInstance().decode("Iw4dIAkaCQA="), max);
	}
	
	public static int GetMaxLevel()
	{
        return PlayerPrefs.GetInt(EncryptManager.getInstance().decode("Iw4dIAkaCQA="));
	}

    #region ShipSelect
    /// <summary>
    /// HomeScene sets this to 1 on every start.
    /// </summary>
    public static void SetToSelectScene(int scene)
    {
        PlayerPrefs.SetInt(EncryptManager.getInstance().decode("OgA2CQAJDxg/DQoLCTMqHgMB"), scene);
    }

    public static int GetToSelectScene()
    {
        return PlayerPrefs.GetInt(EncryptManager.getInstance().decode("OgA2CQAJDxg/DQoLCTMqHgMB"));
    }
    #endregion

    public static void SetUsedInapp(int inapp)
    {
        PlayerPrefs.SetInt(EncryptManager.getInstance().decode("OxwACCUCDRwc"), inapp);
    }
    public static int GetUsedInapp()
    {
        return PlayerPrefs.GetInt(EncryptManager.getInstance().decode("OxwACCUCDRwc"));
    }

    #region ThisUse

    public static void SetNumberBulletShoot(int number)
    {
        PlayerPrefs.SetInt(EncryptManager.getInstance().decode("IBoIDgkeLhkAAgoRPwQDAxg="), number);
    }
    public static int GetNumberBulletShoot()
    {
        return PlayerPrefs.GetInt(EncryptManager.getInstance().decode("IBoIDgkeLhkAAgoRPwQDAxg="));
    }

    /// <summary>
    /// LevelItemObj resets this to 3 each time a level is picked.
    /// </summary>
    public static void SetNumberLifePlayer(int number)
    {
        PlayerPrefs.SetInt(EncryptManager.getInstance().decode("PQAoDQILLxkNIAgQAwUvBAMF"), number);
    }
    public static int GetNumberLifePlayer()
    {
        return PlayerPrefs.GetInt(EncryptManager.getInstance().decode("PQAoDQILLxkNIAgQAwUvBAMF"));
    }

    public static void SetTypeBullet(int type)
    {
        PlayerPrefs.SetInt(EncryptManager.getInstance().decode("OhYVCS4ZAAAJGjwNAwMY"), type);
    }

    public static void SetNumChange(int numChange)
    {
        PlayerPrefs.SetInt(EncryptManager.getInstance().decode("IBoIDgkeMw8EDwECCQ=="), numChange);
    }
    public static int GetNumChange()
    {
        return PlayerPrefs.GetInt(EncryptManager.getInstance().decode("IBoIDgkeMw8EDwECCQ=="));
    }

    public static int GetTypeBullet()
    {
        return PlayerPrefs.GetInt(EncryptManager.getInstance().decode("OhYVCS4ZAAAJGjwNAwMY"));
    }

    public static void SetShield(int type)
    {
        PlayerPrefs.SetInt(EncryptManager.getInstance().decode("PQcMCQAIMzwADxYAHg=="), type);
    }
    public static int GetShield()
    {
        return PlayerPrefs.GetInt(EncryptManager.getInstance().decode("PQcMCQAIMzwADxYAHg=="));
    }

    public static void SetLanguage(int lg)
    {
        PlayerPrefs.SetInt(EncryptManager.getInstance().decode("OhYVCSANAgsZDwgA"), lg);
    }
    /// <summary>
    /// Writes 1 when the key is missing, so the first read returns 1 rather than 0 and the key
    /// exists afterwards.
    /// </summary>
    public static int GetLanguage()
    {
        if (!PlayerPrefs.HasKey(EncryptManager.getInstance().decode("OhYVCSANAgsZDwgA")))
        {
            SetLanguage(1);
        }
        return PlayerPrefs.GetInt(EncryptManager.getInstance().decode("OhYVCSANAgsZDwgA"));
    }

    #endregion

}
