/*
 * Back button handler: plays the click sound, then loads a scene by its decoded name.
 */
using UnityEngine;

public class SelectLevelButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	
	public void ButtonBack () {
		TCore.SoundManager.PlayClickButton();
		Application.LoadLevel(EncryptManager.getInstance().decode("JgAICQ=="));
	}
}
