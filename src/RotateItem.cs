/*
 * Spins the object about z at a rate set by typeItem: 86 degrees per second for coins, 8888 for
 * bullets, and none for other types.
 */
using UnityEngine;

public class RotateItem : MonoBehaviour {

	public TypeItemRotate typeItem = TypeItemRotate.coin;
	private float speedRotare;
	
	private Transform trans_Cache;
	
	
	void Awake () {
		if (typeItem == TypeItemRotate.coin) {
			speedRotare = 86f;
		} else if (typeItem == TypeItemRotate.bullet) {
			speedRotare = 8888f;
		}
		trans_Cache = transform;
	}
	
	void Start () {
		
	}
	
	void Update () {
		trans_Cache.Rotate (new Vector3(0f, 0f, -speedRotare*Time.deltaTime));
	}
}
