/*
 * Home-menu button handlers: each plays a click or popup sound, then opens a store page, shows a
 * HomeScene popup, or loads the scene named by a decoded string.
 */
using UnityEngine;
using TCore;

public class HomeButton : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}

	public void RateButton()
	{

		SoundManager.PlayClickButton ();
		Application.OpenURL ("market://details?id=com.example.arcadeshooter");
	}

	public void ButtonSetup()
	{
		SoundManager.PlayShowPopup ();
		HomeScene.Instance.popupSetup.SetActive(true);
	}

   
	public void ButtonExit()
	{
		SoundManager.PlayShowPopup ();
		HomeScene.Instance.popupExit.SetActive(true);
		ShowAdmob.Instance.ShowBigBanner();
	}
	public void ButtonPlay()
	{
		SoundManager.PlayClickButton ();
        Application.LoadLevel(EncryptManager.getInstance().decode("PQoJCQ8YIAkaCwM="));
	}
}
