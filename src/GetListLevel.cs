/*
 * Builds the level-select grid and sets where its scroll bar starts. Start picks the scroll value
 * first, from either the highest level reached or the current level, depending on
 * CacheGame.GetToSelectScene. It then calls SetNumLevel, which fills every child slot of listLevel
 * with a level item and uses the boss prefab for each twentieth slot. Both scroll methods share
 * one table that maps a level number to a scroll value from 1 down to 0.
 */
using UnityEngine;

public class GetListLevel : MonoBehaviour {
	
	public GameObject listLevel;
	public GameObject levelItem;
	public GameObject levelBossItem;
	public UIScrollBar scrollBar;
	
	// Use this for initialization
	void Start () {
		// Check Scroll value
		if(CacheGame.GetToSelectScene() == 1){
			// A value of 1 takes the highest-level mapping; any other value takes the
			// current-level mapping.
			ScrollBarFromHome();
		} else {
			ScrollBarFromMain();
		}
		// Set Num Level
		SetNumLevel();
	}
  
	/// <summary>
	/// Slots are numbered by their order under listLevel, starting at 1. Each slot's own UISprite
	/// is hidden so only the added item shows. Slots 20, 40, 60 and so on get levelBossItem. Each
	/// added item is named with a decoded prefix plus its number and is given that number as its
	/// level.
	/// </summary>
	public void SetNumLevel(){
		int _index = 0;
		foreach (Transform t in listLevel.transform) {
			_index ++;
			t.gameObject.GetComponent<UISprite>().enabled = false;
			if (_index % 20 == 0) {
				GameObject _itemLevel = NGUITools.AddChild (t.gameObject, levelBossItem);
				_itemLevel.name = EncryptManager.getInstance().decode("IgoTCQAlAh9M") + _index;
				_itemLevel.gameObject.GetComponent<LevelItemObj>().SetLevel(_index);
			} else {
				GameObject _itemLevel = NGUITools.AddChild (t.gameObject, levelItem);
				_itemLevel.name = EncryptManager.getInstance().decode("IgoTCQAlAh9M") + _index;
				_itemLevel.gameObject.GetComponent<LevelItemObj>().SetLevel(_index);
			}
		}
	}
	/// <summary>
	/// The thresholds are checked in ascending order and the first one the level fits wins, so
	/// level 30 falls under the 34 bound and gives 0.76. A level of 10 or less gives 1, and
	/// anything above 99 gives 0.
	/// </summary>
	public void ScrollBarFromHome() {
		// Check Max Level
		if (CacheGame.GetMaxLevel() <= 10) {
			scrollBar.value = 1f;
		} else if (CacheGame.GetMaxLevel() <= 20) {
			scrollBar.value = 0.91f;
		} else if (CacheGame.GetMaxLevel() <= 26) {
			scrollBar.value = 0.83f;
		} else if (CacheGame.GetMaxLevel() <= 34) {
			scrollBar.value = 0.76f;
		} else if (CacheGame.GetMaxLevel() <= 41) {
			scrollBar.value = 0.676f;
		} else if (CacheGame.GetMaxLevel() <= 48) {
			scrollBar.value = 0.6f;
		} else if (CacheGame.GetMaxLevel() <= 55) {
			scrollBar.value = 0.535f;
		} else if (CacheGame.GetMaxLevel() <= 62) {
			scrollBar.value = 0.454f;
		} else if (CacheGame.GetMaxLevel() <= 68) {
			scrollBar.value = 0.386f;
		} else if (CacheGame.GetMaxLevel() <= 77) {
			scrollBar.value = 0.315f;
		} else if (CacheGame.GetMaxLevel() <= 85) {
			scrollBar.value = 0.232f;
		} else if (CacheGame.GetMaxLevel() <= 91) {
			scrollBar.value = 0.154f;
		} else if (CacheGame.GetMaxLevel() <= 99) {
			scrollBar.value = 0.086f;
		} else {
			scrollBar.value = 0f;
		}
	}
	
	/// <summary>
	/// Uses the same table as ScrollBarFromHome, keyed on the current level instead of the highest
	/// level reached.
	/// </summary>
	public void ScrollBarFromMain() {
		// Check Current Level
		if (CacheGame.GetCurrentLevel() <= 10) {
			scrollBar.value = 1f;
		} else if (CacheGame.GetCurrentLevel() <= 20) {
			scrollBar.value = 0.91f;
		} else if (CacheGame.GetCurrentLevel() <= 26) {
			scrollBar.value = 0.83f;
		} else if (CacheGame.GetCurrentLevel() <= 34) {
			scrollBar.value = 0.76f;
		} else if (CacheGame.GetCurrentLevel() <= 41) {
			scrollBar.value = 0.676f;
		} else if (CacheGame.GetCurrentLevel() <= 48) {
			scrollBar.value = 0.6f;
		} else if (CacheGame.GetCurrentLevel() <= 55) {
			scrollBar.value = 0.535f;
		} else if (CacheGame.GetCurrentLevel() <= 62) {
			scrollBar.value = 0.454f;
		} else if (CacheGame.GetCurrentLevel() <= 68) {
			scrollBar.value = 0.386f;
		} else if (CacheGame.GetCurrentLevel() <= 77) {
			scrollBar.value = 0.315f;
		} else if (CacheGame.GetCurrentLevel() <= 85) {
			scrollBar.value = 0.232f;
		} else if (CacheGame.GetCurrentLevel() <= 91) {
			scrollBar.value = 0.154f;
		} else if (CacheGame.GetCurrentLevel() <= 99) {
			scrollBar.value = 0.086f;
		} else {
			scrollBar.value = 0f;
		}
	}
}
