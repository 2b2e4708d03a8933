using UnityEngine;

public class SelectLevelScene : MonoBehaviour {

	public UIPanel panelBG;
	
	private static SelectLevelScene _instance;
    public static SelectLevelScene Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<SelectLevelScene>();
            }
            return _instance;
        }
    }
	
	// Use this for initialization
	void Start () {

		// Check Sound
		TCore.SoundManager.StopMainBG();
		TCore.SoundManager.StopMain2BG();
		TCore.SoundManager.PlayHomeBG ();
		
		// Reset Time Game
		Time.timeScale = 1f;
		
		// Reset Cache Game
		CacheGame.SetNumberLifePlayer (3);
		CacheGame.SetNumberBulletShoot (1);
		CacheGame.SetTypeBullet (1);
		CacheGame.SetShield (2);
#if UNITY_ANDROID || UNITY_IPHONE || UNITY_IOS
		// Check Admob
		if (GameContex.showAdmodSelectLevel) {
			ShowAdmob.Instance.ShowBigBanner ();
			GameContex.showAdmodSelectLevel = false;
		}
#endif
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			TCore.SoundManager.PlayClickButton();
			Application.LoadLevel(EncryptManager.getInstance().decode("JgAICQ=="));
		}
	}
}
