/*
 * Runs the settings popup: on opening it sets the sound and music icons on HomeScene's buttons
 * from two PlayerPrefs values, and its buttons toggle those values, close the popup or open a
 * store page. A value of 1 shows one icon; any other value, including 0 for a key never written,
 * shows the other.
 */
using UnityEngine;
using TCore;

public class PopupSetting : MonoBehaviour {

	// Use this for initialization
	void Start () {
		SoundManager.PlayShowPopup ();

		         if(PlayerPrefs.GetInt(EncryptManager.getInstance().decode("PQAQAgg6DQAZCw=="))==1){

			// Both icons sit on the first child of HomeScene's buttons, so a HomeScene must be
			// present in the scene.
			HomeScene.Instance.btn_sound.transform.GetChild (0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("DBs6HwMZAggzAQkD");
		}else 
		{
			HomeScene.Instance.btn_sound.transform.GetChild (0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("DBs6HwMZAggzAQE=");
		}
				          
		if(PlayerPrefs.GetInt(EncryptManager.getInstance().decode("IxoWBQ86DQAZCw=="))==1){
			HomeScene.Instance.btn_music.transform.GetChild (0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("DBs6ARkfBQ8zAQkD");
		}else 
		{

			HomeScene.Instance.btn_music.transform.GetChild (0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("DBs6ARkfBQ8=");

		}




	}

	/// <summary>
	/// Toggles between 1 and 2: 1 becomes 2, while 2 or an unset 0 becomes 1, so the first press on
	/// a fresh install stores 1.
	/// </summary>
	public void MusicButton()
	{
           int oldMusic = PlayerPrefs.GetInt( EncryptManager.getInstance().decode("IxoWBQ86DQAZCw=="));
		if(oldMusic==1)
		{
			PlayerPrefs.SetInt( EncryptManager.getInstance().decode("IxoWBQ86DQAZCw=="),2);

		
		}else 
		{
			PlayerPrefs.SetInt( EncryptManager.getInstance().decode("IxoWBQ86DQAZCw=="),1);
		}

		SoundManager.PlayClickButton ();

          // The icon is refreshed from the stored value rather than from oldMusic, so it always
          // matches what was saved.
          if(PlayerPrefs.GetInt(EncryptManager.getInstance().decode("IxoWBQ86DQAZCw=="))==1){
			HomeScene.Instance.btn_music.transform.GetChild (0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("DBs6ARkfBQ8zAQkD");
		}else 
		{

			HomeScene.Instance.btn_music.transform.GetChild (0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("DBs6ARkfBQ8=");

		}
        // Runs after the new value is stored, so anything it reads from PlayerPrefs sees the
        // toggled setting.
        SoundManager.PlayHomeBG();
	}
	/// <summary>
	/// Same toggle and icon refresh as MusicButton, applied to the sound key.
	/// </summary>
	public void SoundButton()
	{
		int oldSound = PlayerPrefs.GetInt(EncryptManager.getInstance().decode("PQAQAgg6DQAZCw=="));
		if(oldSound==1)
		{
			PlayerPrefs.SetInt( EncryptManager.getInstance().decode("PQAQAgg6DQAZCw=="),2);
		
		}else 
		{
			PlayerPrefs.SetInt( EncryptManager.getInstance().decode("PQAQAgg6DQAZCw=="),1);
		}
		SoundManager.PlayClickButton ();

		if(PlayerPrefs.GetInt(EncryptManager.getInstance().decode("PQAQAgg6DQAZCw=="))==1){

			HomeScene.Instance.btn_sound.transform.GetChild (0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("DBs6HwMZAggzAQkD");
		}else 
		{
			HomeScene.Instance.btn_sound.transform.GetChild (0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("DBs6HwMZAggzAQE=");
		}
        SoundManager.PlayHomeBG();
		// Logs oldSound, which is the value from before the toggle, not the new one.
		Debug.Log( EncryptManager.getInstance().decode("BwERPwMZAghM")+oldSound);
	}

	public void BackButton()
	{
		SoundManager.PlayClickButton ();
		// Hides the popup object itself; HomeScene's Escape handling also hides the setup popup.
		this.gameObject.SetActive (false);
	}

	public void MoreGameButton()
	{
		SoundManager.PlayClickButton ();
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
	}

    public void ButtonInvFB()
    {
        SoundManager.PlayClickButton();
    }
}
