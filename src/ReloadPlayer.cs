/*
 * Spawns the player ship as a child of this object and lets the player drag it within fixed
 * bounds. Start picks a prefab by the current level and schedules the first spawn after 0.6
 * seconds, using Invoke with a decoded method name. StartRealoadPlayer later respawns the ship
 * through a coroutine after one second. Both spawn paths reset playerDied, the cached transform
 * and the HP display. The mouse handlers only act while playerDied is false.
 */
using UnityEngine;
using System.Collections;

public class ReloadPlayer : MonoBehaviour {
	
	public float playerSpeed = 8f;
	private GameObject playerUse;
	/// <summary>
	/// Starts true so the drag handlers ignore input until the first ship exists.
	/// </summary>
	public bool playerDied = true;
	private bool isClick;
	private GameObject playerInsComplete;
	private Transform playerInsComplete_Transform;
	/// <summary>
	/// Horizontal drag limits, set in Start 0.26 units inside the cached scene edges.
	/// </summary>
	private float posMaxMoveLeft;
	private float posMaxMoveRight;
	public tk2dCamera tk2dCameraMain;
	Camera cmr;
	
	// Use this for initialization
	void Start () {
		// Levels come in bands of 20, so level 45 uses player3Prefab and any level above 100 uses
		// player6Prefab.
		if (CacheGame.GetCurrentLevel() <= 20) {
			playerUse = MainScene.Instance.player1Prefab;
		} else if (CacheGame.GetCurrentLevel() <= 40) {
			playerUse = MainScene.Instance.player2Prefab;
		} else if (CacheGame.GetCurrentLevel() <= 60) {
			playerUse = MainScene.Instance.player3Prefab;
		} else if (CacheGame.GetCurrentLevel() <= 80) {
			playerUse = MainScene.Instance.player4Prefab;
		} else if (CacheGame.GetCurrentLevel() <= 100) {
			playerUse = MainScene.Instance.player5Prefab;
		} else {
			playerUse = MainScene.Instance.player6Prefab;
		}
		cmr = tk2dCameraMain.GetComponent<Camera>();	
		posMaxMoveLeft = MainScene.Instance.posLeftX_Cache + 0.26f;
		posMaxMoveRight = MainScene.Instance.posRightX_Cache - 0.26f;
		
		Invoke (EncryptManager.getInstance().decode("PgMEFQkePxgNHBs="), 0.6f);
	}
	
	/// <summary>
	/// Places the new ship at local (0, -3.9, 0) and sets the HP clip rect back to its full size.
	/// </summary>
	void PlayerStart () {
		GameObject player = (GameObject)Instantiate (playerUse ,Vector3.zero, Quaternion.identity);
		player.transform.parent = gameObject.transform;
		player.transform.localPosition = new Vector3(0f, -3.9f, 0f);
		playerInsComplete = player;
		playerInsComplete_Transform = player.transform;
		playerDied = false;
		MainScene.Instance.tk2dClippedHpPlayer.ClipRect = new Rect (0f, 0f, 1f, 1f);
		MainScene.Instance.lHpPlayer.text = EncryptManager.getInstance().decode("X19VSQ==");
	}
	
	/* For If Player Died */
	public void StartRealoadPlayer(){
		StartCoroutine(EncryptManager.getInstance().decode("PgMEFQkePgkAAQ4B"));
	}
	
	/// <summary>
	/// Also re-enables this object's BoxCollider, which Unity needs for the mouse events below to
	/// fire.
	/// </summary>
	IEnumerator PlayerReload () {
		yield return new WaitForSeconds (1f);
		GameObject player = (GameObject)Instantiate (playerUse, Vector3.zero, Quaternion.identity);
		player.transform.parent = gameObject.transform;
		player.transform.localPosition = new Vector3(0f, -3.9f, 0f);
		gameObject.GetComponent<BoxCollider>().enabled = true;
		MainScene.Instance.lHpPlayer.text = EncryptManager.getInstance().decode("X19VSQ==");
		playerInsComplete = player;
		playerInsComplete_Transform = player.transform;
		playerDied = false;
		MainScene.Instance.tk2dClippedHpPlayer.ClipRect = new Rect (0f, 0f, 1f, 1f);
		MainScene.Instance.lHpPlayer.text = EncryptManager.getInstance().decode("X19VSQ==");
	}
	
	private Vector3 screenPoint;
	private Vector3 offset;
	
	/// <summary>
	/// Stores the offset between the ship and the pointer's world position. Dragging keeps that gap
	/// instead of snapping the ship onto the pointer.
	/// </summary>
	void OnMouseDown() {
		if (!playerDied) {
			screenPoint = cmr.WorldToScreenPoint(gameObject.transform.position);
			offset = playerInsComplete_Transform.position - cmr.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
		}
    }
	
	void OnMouseUp() {
		if (!playerDied) {
		}
	}
	
	/// <summary>
	/// Moves the ship to the pointer plus the stored offset. It then clamps y to between -4.2 and 2
	/// and x to the limits set in Start, setting z to 0 whenever a clamp applies.
	/// </summary>
	void OnMouseDrag () {
		if (!playerDied) {
			Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
			Vector3 curPosition = cmr.ScreenToWorldPoint(curScreenPoint) + offset;
			playerInsComplete_Transform.position = curPosition;
			if (playerInsComplete_Transform.position.y > 2f) {
				playerInsComplete_Transform.position = new Vector3(playerInsComplete_Transform.position.x, 2f, 0f);
			} else if (playerInsComplete_Transform.position.y < -4.2f){
				playerInsComplete_Transform.position = new Vector3(playerInsComplete_Transform.position.x, -4.2f, 0f);
			} 
			if (playerInsComplete_Transform.position.x > posMaxMoveRight)  {
				playerInsComplete_Transform.position = new Vector3(posMaxMoveRight, playerInsComplete_Transform.position.y, 0f);
			} else if (playerInsComplete_Transform.position.x < posMaxMoveLeft) {
				playerInsComplete_Transform.position = new Vector3(posMaxMoveLeft, playerInsComplete_Transform.position.y, 0f);
			}
		}
	}
}
