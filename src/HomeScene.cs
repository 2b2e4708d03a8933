/*
 * Sets up the home menu: a lazily found singleton, menu music, CacheGame defaults, a language
 * picked from the device, and an empty notification handler. Escape swaps the setup popup for the
 * exit popup.
 */
using UnityEngine;
using TCore;
using System.Collections.Generic;
public class HomeScene : MonoBehaviour {
    public GameObject popupSetup, popupExit;
    public GameObject btn_sound, btn_music;
    private static HomeScene _instance;

    /// <summary>
    /// Finds the scene's HomeScene on first use and caches it; returns null if none is present.
    /// </summary>
    public static HomeScene Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<HomeScene>();
            }
           
            return _instance;
        }
    }

	// Use this for initialization
	void Start () {


        SoundManager.PlayHomeBG();
        CacheGame.SetToSelectScene(1);

        // Uses the same key string as CacheGame's maximum level, so 1 is written only on first
        // run.
        if (!PlayerPrefs.HasKey(EncryptManager.getInstance().decode("Iw4dIAkaCQA=")))
        {
            CacheGame.SetMaxLevel(1);
        }
        LanguageCheck();

        OneSignal.Init("YOUR_ONESIGNAL_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER", HandleNotification);
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SoundManager.PlayShowPopup();
            popupSetup.SetActive(false);
            popupExit.SetActive(true);
        }
     
	}
    private static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive)
    {

    }
    void LanguageCheck()
    {
        // Language 1 when the prefixed device language matches either decoded string, otherwise 2;
        // this runs on every start and overwrites any stored choice.
        string langDivice = EncryptManager.getInstance().decode("Cg==") + Application.systemLanguage;
        if (langDivice == EncryptManager.getInstance().decode("OAYAGAINAQkfCw==") || langDivice == EncryptManager.getInstance().decode("KwECAAUfBA=="))
        {
            CacheGame.SetLanguage(1);
        }
        else
        {
            CacheGame.SetLanguage(2);
        }
    }
}
