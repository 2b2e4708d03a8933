using UnityEngine;

public class BGMove : MonoBehaviour {
	private Transform tranform_Cache;
	// Use this for initialization
	void Awake () {
		 tranform_Cache = this.gameObject.transform;
	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Scrolls down 1.26 units per second. Falling 19.2 units before the reset takes about 15.2
		// seconds, and any overshoot below 0 is dropped at the jump.
		tranform_Cache.Translate( Vector3.down * 1.26f * Time.deltaTime);
		if (tranform_Cache.localPosition.y <= 0) {
			tranform_Cache.localPosition = new Vector3(0,19.2f,10);
		}
	}
}
