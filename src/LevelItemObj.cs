/*
 * Drives one button in a level grid: SetLevel labels it and, for levels above CacheGame's maximum,
 * disables it and shows a locked sprite. Clicking an open level saves it as current, resets lives
 * to 3 and loads the scene named by a decoded string.
 */
using UnityEngine;
using TCore;

public class LevelItemObj : MonoBehaviour {
	public int numLevel;
	public UILabel lNumLevel;

	// Use this for initialization
	void Start () {

	}

	public void SetLevel(int num)
	{
		numLevel = num;

        lNumLevel.text = EncryptManager.getInstance().decode("") + num;
		if( num > CacheGame.GetMaxLevel())
		{

			// Without its collider the button gets no clicks, so OnClick cannot fire for a locked
			// level.
			this.gameObject.GetComponent<BoxCollider> ().enabled=false;
			lNumLevel.gameObject.SetActive(false);
			// Every 20th level gets its own locked sprite; other locked levels pick one of two
			// sprites by the parent's sprite name. With max level 5, level 20 takes the first
			// branch and level 7 the second.
			if(num%20 !=0)
			{
                if (this.gameObject.transform.parent.gameObject.GetComponent<UISprite>().spriteName == EncryptManager.getInstance().decode("DAg6ABozHxwNDQo="))
                {

                    this.gameObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("DAg6ABozHxwNDQo6CAUfDQ4ACw==");
                }
                else
                {
                    this.gameObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("DAg6ABozHxwNDQo6AAMPBw==");
                }
			}else{
                this.gameObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("DAg6ABozDgMfHTABBR8NDgAJ");
			}

		}else 
		{
            if (this.gameObject.transform.parent.gameObject.GetComponent<UISprite>().spriteName == EncryptManager.getInstance().decode("DAg6ABozHxwNDQo="))
			{

                this.gameObject.transform.GetChild(0).gameObject.GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("DAg6ABozHxwNDQo=");
			}
		}
		

	}

	void OnClick()
	{
		SoundManager.PlayClickButton ();
		CacheGame.SetCurrentLevel (numLevel);
		CacheGame.SetNumberLifePlayer(3);
        Application.LoadLevel(EncryptManager.getInstance().decode("Iw4MAg=="));
	}
}
