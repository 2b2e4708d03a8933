/*
 * Stretches the object's x scale and x position by the screen's aspect ratio relative to 320 wide
 * by 480 tall. For example, a 1080 by 1920 screen gives 518400 / 614400 = 0.84375.
 */
using UnityEngine;

public class Scale : MonoBehaviour {

	// Use this for initialization
	void Start () {
		float _widthRatio = (float)(480 * Screen.width) / 
				(float)(320 * Screen.height);
		float _oldScaleX = gameObject.transform.localScale.x;
		float _newScaleX = _oldScaleX * _widthRatio;
		float _oldPositionX = gameObject.transform.localPosition.x;
		float _newPositionX = _oldPositionX * _widthRatio;
		gameObject.transform.localScale = new Vector3 (_newScaleX, gameObject.transform.localScale.y, 0.1f);
		gameObject.transform.localPosition = new Vector3(_newPositionX, gameObject.transform.localPosition.y, 0f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
