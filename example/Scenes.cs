// Host scene builders: make each scene's objects and wire their inspector fields, as Unity's scene files would.
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using TCore;

public static class Scenes
{
	/// <summary>
	/// Persistent runs before every scene, so the cross-scene objects exist whatever scene loads
	/// first. Each name is compared with decode of a literal, which returns its text unchanged. The
	/// first literal is also the scene Program loads at start. An unknown name is logged, and only
	/// the persistent objects are built.
	/// </summary>
	public static void Build (string sceneName)
	{
		Persistent ();
		if (sceneName == EncryptManager.getInstance().decode("JgAICQ==")) Menu ();
		else if (sceneName == EncryptManager.getInstance().decode("PQoJCQ8YIAkaCwM=")) LevelMap ();
		else if (sceneName == EncryptManager.getInstance().decode("Iw4MAg==")) Play ();
		else Debug.Log ("No scene " + sceneName);
	}

	/// <summary>
	/// The local position is set after parenting, so x and y are relative to the parent.
	/// Deactivation comes last, once the object is in place.
	/// </summary>
	static GameObject Go (string name, GameObject parent = null, bool active = true, float x = 0, float y = 0)
	{
		GameObject go = new GameObject (name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3 (x, y, 0);
		if (!active) go.SetActive (false);
		return go;
	}

	/// <summary>
	/// Returns the component, not its object. Callers reach the object through gameObject when they
	/// need it.
	/// </summary>
	static T Add<T> (GameObject parent, string name, bool active = true) where T : Component, new ()
	{
		return Go (name, parent, active).AddComponent<T> ();
	}

	static UISprite Sprite (GameObject parent, string name, string spriteName)
	{
		UISprite s = Add<UISprite> (parent, name);
		s.spriteName = spriteName;
		return s;
	}

	/// <summary>
	/// The BoxCollider lets the press command find and target the object. ButtonMessage turns its
	/// OnClick into a call of functionName on the target. A null target makes the button call
	/// itself.
	/// </summary>
	static GameObject Button (string name, GameObject parent, GameObject target, string functionName)
	{
		GameObject go = Go (name, parent);
		go.AddComponent<BoxCollider> ();
		ButtonMessage b = go.AddComponent<ButtonMessage> ();
		b.target = target ?? go;
		b.functionName = functionName;
		return go;
	}

	/// <summary>
	/// The receiver and callback are set only when callWhenFinished is given. A tween created
	/// disabled stays idle until something enables it.
	/// </summary>
	static void Tween (GameObject go, GameObject receiver, string callWhenFinished, bool enabled)
	{
		TweenScale t = go.AddComponent<TweenScale> ();
		if (callWhenFinished != null) {
			t.eventReceiver = receiver;
			t.callWhenFinished = callWhenFinished;
		}
		t.enabled = enabled;
	}

	/// <summary>
	/// Each check finds the existing copy, so a later scene load adds no second ShowAdmob or
	/// SoundManager.
	/// </summary>
	static void Persistent ()
	{
		if (UnityEngine.Object.FindObjectOfType<ShowAdmob> () == null) {
			ShowAdmob ad = Go ("ShowAdmob").AddComponent<ShowAdmob> ();
			ad.interUnitId = "interstitial-unit";
			ad.banerUnitId = "banner-unit";
		}
		if (UnityEngine.Object.FindObjectOfType<SoundManager> () == null) {
			SoundManager sm = Go ("SoundManager").AddComponent<SoundManager> ();
			// Every public AudioSource field gets its own child named after the field. Only names
			// ending in BG loop, which are homeBG, mainBG and main2BG, so music repeats and
			// effects play once.
			foreach (var f in typeof(SoundManager).GetFields ())
				if (f.FieldType == typeof(AudioSource)) {
					AudioSource source = Add<AudioSource> (sm.gameObject, f.Name);
					source.loop = f.Name.EndsWith ("BG");
					f.SetValue (sm, source);
				}
		}
	}

	static void Menu ()
	{
		HomeScene home = Go ("HomeScene").AddComponent<HomeScene> ();
		// The four menu buttons have no target, so each sends its function to itself, where
		// HomeButton sits.
		foreach (var (name, fn) in new[] { ("Play", "ButtonPlay"), ("Setting", "ButtonSetup"), ("Exit", "ButtonExit"), ("Rate", "RateButton") })
			Button (name, null, null, fn).AddComponent<HomeButton> ();
		// The chained assignment stores one inactive object both in home.popupSetup and in set.
		// The settings buttons then send to that popup.
		GameObject set = home.popupSetup = Go ("PopupSetting", null, false);
		set.AddComponent<PopupSetting> ();
		home.btn_music = Button ("Music", set, set, "MusicButton");
		Sprite (home.btn_music, "Icon", "music");
		home.btn_sound = Button ("Sound", set, set, "SoundButton");
		Sprite (home.btn_sound, "Icon", "sound");
		Button ("MoreGames", set, set, "MoreGameButton");
		Button ("Invite", set, set, "ButtonInvFB");
		Button ("Back", set, set, "BackButton");
		home.popupExit = Go ("PopupExit", null, false);
	}

	static void LevelMap ()
	{
		Go ("SelectLevelScene").AddComponent<SelectLevelScene> ().panelBG = Add<UIPanel> (null, "PanelBG");
		GameObject prefabs = Go ("Prefabs", null, false);
		GetListLevel list = Go ("GetListLevel").AddComponent<GetListLevel> ();
		list.listLevel = Go ("ListLevel");
		// Builds 110 slots named Level1 to Level110. Even numbers get the decoded literal as
		// sprite name and odd ones get "slot", so Level2 uses the literal and Level3 uses "slot".
		for (int i = 1; i <= 110; i++)
			Sprite (list.listLevel, "Level" + i, i % 2 == 0 ? EncryptManager.getInstance().decode("DAg6ABozHxwNDQo=") : "slot");
		// Both item templates live under the inactive Prefabs root, so they never show on their
		// own.
		list.levelItem = LevelItem (prefabs, "LevelItem");
		list.levelBossItem = LevelItem (prefabs, "LevelBossItem");
		list.scrollBar = Add<UIScrollBar> (null, "ScrollBar");
		Button ("Back", null, null, "ButtonBack").AddComponent<SelectLevelButton> ();
	}

	/// <summary>
	/// Each item gets a collider for presses, a sprite named after the item, and its Number label
	/// wired into LevelItemObj.
	/// </summary>
	static GameObject LevelItem (GameObject parent, string name)
	{
		GameObject go = Go (name, parent);
		go.AddComponent<BoxCollider> ();
		Sprite (go, "Sprite", name);
		go.AddComponent<LevelItemObj> ().lNumLevel = Add<UILabel> (go, "Number");
		return go;
	}

	static void Play ()
	{
		GameObject prefabs = Go ("Prefabs", null, false);
		MainScene ms = Go ("MainScene").AddComponent<MainScene> ();
		GameObject cam = Go ("Camera");
		cam.AddComponent<Camera> ();
		ms.tk2dCameraMain = cam.AddComponent<tk2dCamera> ();
		GameObject bg = Go ("Background", null, true, 0, 9.6f);
		bg.AddComponent<SpriteRenderer> ();
		bg.AddComponent<BGMove> ();
		bg.AddComponent<Scale> ();
		ms.lScore = Add<UILabel> (null, "Score");
		ms.lHpPlayer = Add<UILabel> (null, "Hp");
		ms.lnumLifePlayer = Add<UILabel> (null, "Lives");
		ms.tk2dClippedHpPlayer = Add<tk2dClippedSprite> (null, "HpBar");
		ms.Btn_pause = Button ("Pause", null, ms.gameObject, "ButtonPause");
		GameObject reload = Go ("ReloadPlayer");
		reload.AddComponent<BoxCollider> ();
		ms.reloadPlayer = reload.AddComponent<ReloadPlayer> ();
		ms.reloadPlayer.tk2dCameraMain = ms.tk2dCameraMain;
		// Six ships, Player1 to Player6, are built under Prefabs and assigned in order to
		// player1Prefab through player6Prefab.
		GameObject[] ships = new GameObject[6];
		for (int i = 1; i <= 6; i++) ships [i - 1] = Ship (prefabs, i);
		ms.player1Prefab = ships [0]; ms.player2Prefab = ships [1]; ms.player3Prefab = ships [2];
		ms.player4Prefab = ships [3]; ms.player5Prefab = ships [4]; ms.player6Prefab = ships [5];

		// The camera root and all three popups start inactive. MainScene activates the root
		// together with one popup on pause, win or lose.
		GameObject root = ms.cameraRoot = Go ("CameraRoot", null, false);
		GameObject pause = ms.popupPause = Go ("PopupPause", root, false);
		pause.AddComponent<PopupPause> ().lNumLevel = Add<UILabel> (pause, "PauseLevel");
		Button ("Resume", pause, pause, "Resume");
		Button ("Restart", pause, pause, "Reset");
		Button ("Levels", pause, pause, "BackListLevel");

		GameObject win = ms.popupWin = Go ("PopupWin", root, false);
		PopupGameWin pw = win.AddComponent<PopupGameWin> ();
		// The win popup's own tween is enabled and calls FinishPopupWin on the popup. The high
		// score label's tween starts disabled.
		Tween (win, win, "FinishPopupWin", true);
		pw.lScoreBonus = Add<UILabel> (win, "Bonus", false);
		pw.lTotalScore = Add<UILabel> (win, "Total");
		pw.lHighScore = Add<UILabel> (win, "High");
		Tween (pw.lHighScore.gameObject, win, "FinishHighScore", false);
		pw.sNewHigh = Go ("NewHigh", win, false);
		// The Fade object stays active but its sprite component is off. It is stored as an object
		// in pw.fade.
		UISprite fade = Sprite (win, "Fade", "fade");
		fade.enabled = false;
		pw.fade = fade.gameObject;
		// Each panel holds a disabled tween and a button whose collider is off. Press reports
		// these buttons as disabled while the collider stays off.
		pw.panelBtnNext = Panel (win, "PanelNext", "Next", "NextLevel", null);
		pw.panelBtnReset = Panel (win, "PanelRestart", "WinRestart", "ButtonReset", "FinishScaleBtnReset");
		pw.panelBtnLevel = Panel (win, "PanelLevels", "WinLevels", "BackListLevel", null);

		GameObject lose = ms.popupLose = Go ("PopupLose", root, false);
		PopupGameLose pl = lose.AddComponent<PopupGameLose> ();
		Tween (lose, lose, "OnFinishPopup", true);
		pl.lScore = Add<UILabel> (lose, "LoseScore");
		pl.lHighScore = Add<UILabel> (lose, "LoseHigh");
		Button ("Retry", lose, lose, "ButtonRetry");
		Button ("LoseLevels", lose, lose, "BackListLevel");

		SpawnPool pool = Go ("Pool").AddComponent<SpawnPool> ();
		pool.poolName = EncryptManager.getInstance().decode("PgAKAB8=");
		pool.prefabs = new List<Transform> ();
		// Every pooled prefab sits under Prefabs with an optional tag, a SpriteRenderer and a
		// Collider2D. It is registered by transform, and its name is the name used to spawn it.
		GameObject P (string name, string tag = null)
		{
			GameObject go = Go (name, prefabs);
			if (tag != null) go.tag = tag;
			go.AddComponent<SpriteRenderer> ();
			go.AddComponent<Collider2D> ();
			pool.prefabs.Add (go.transform);
			return go;
		}
		// These four prefabs carry EffectManager. The last literal is the one EnemyController
		// spawns on a kill.
		foreach (string n in new[] { EncryptManager.getInstance().decode("KwkDCQ8YMzgeBwgAHjwADRUJHEInGQAACRg="), EncryptManager.getInstance().decode("KwkDCQ8YMzgeBwgAHiUYCQE="),
			EncryptManager.getInstance().decode("KwkDCQ8YMzwADxYAHigFCQ=="), EncryptManager.getInstance().decode("KwkDCQ8YMykCCwIcKAUJXg==") })
			P (n).AddComponent<EffectManager> ();
		// Both enemy bullet prefabs take the second literal as tag. That literal is also the name
		// EnemyController spawns and the tag Bullet checks.
		foreach (string n in new[] { EncryptManager.getInstance().decode("DBoJAAkYLgMfHQ=="), EncryptManager.getInstance().decode("DBoJAAkYKQIJAxY=") })
			P (n, EncryptManager.getInstance().decode("DBoJAAkYKQIJAxY=")).AddComponent<BulletEnemy> ();
		// There are 18 fixed names, and each ship adds two from Ship. Ship 3, for example, adds
		// BulletPlayer/Ship3_1 and BulletPlayer/Ship3_3, for 30 bullet prefabs in all.
		List<string> bullets = new List<string> {
			EncryptManager.getInstance().decode("DBoJAAkYXjMaBwAJCRhd"), EncryptManager.getInstance().decode("DBoJAAkYXjMaBwAJCRhf"),
			EncryptManager.getInstance().decode("DBoJAAkYXzMLAQMBXQ=="), EncryptManager.getInstance().decode("DBoJAAkYXzMLAQMBXw=="),
			EncryptManager.getInstance().decode("DBoJAAkYWDMPDwJU"), EncryptManager.getInstance().decode("DBoJAAkYWDMPDwJW"),
			EncryptManager.getInstance().decode("DBoJAAkYWTMLHAoAAl0="), EncryptManager.getInstance().decode("DBoJAAkYWTMLHAoAAl8="),
			EncryptManager.getInstance().decode("DBoJAAkYWjMVCwMJAxtd"), EncryptManager.getInstance().decode("DBoJAAkYWjMVCwMJAxtf"),
			EncryptManager.getInstance().decode("DBoJAAkYWzMcBwEOXQ=="), EncryptManager.getInstance().decode("DBoJAAkYWzMcBwEOXw=="),
			EncryptManager.getInstance().decode("DBoJAAkYVDMABwgNGF0="), EncryptManager.getInstance().decode("DBoJAAkYVDMABwgNGF8="),
			EncryptManager.getInstance().decode("DBoJAAkYVTMcBgAAAgUUXQ=="), EncryptManager.getInstance().decode("DBoJAAkYVTMcBgAAAgUUXw=="),
			EncryptManager.getInstance().decode("DBoJAAkYXVwzAwAKAl0="), EncryptManager.getInstance().decode("DBoJAAkYXVwzAwAKAl8=") };
		foreach (GameObject s in ships) {
			PlayerController pc = s.GetComponent<PlayerController> ();
			bullets.Add ("BulletPlayer/" + pc.nameBulletDefault1);
			bullets.Add ("BulletPlayer/" + pc.nameBulletDefault3);
		}
		foreach (string n in bullets) P (n).AddComponent<Bullet> ();
		int paths = 0;
		// Path starts are children of MainScene because SpawnWave finds them with Find on its own
		// transform. Each name is made once, at y 5.5, with x cycling -1.6, 0, 1.6 by order of
		// creation, so a fourth path returns to -1.6. Each enemy name also becomes one prefab,
		// tagged for Bullet's enemy check.
		foreach (LevelData.Enemy en in LevelLoader.ParserDataFromTxtFile<LevelData> ("LevelData").enemies) {
			if (ms.transform.Find (en.pathStart) == null) Go (en.pathStart, ms.gameObject, true, -1.6f + 1.6f * (paths++ % 3), 5.5f);
			if (!pool.prefabs.Exists (t => t.name == en.enemy_name)) P (en.enemy_name, EncryptManager.getInstance().decode("CwEAARU=")).AddComponent<EnemyController> ();
		}
		// All three items share a tag. Coin adds 10, and bullet sets type 2. The shield's 0 goes
		// unused because its branch always sets shield 1. The coin is kept for the boss drop.
		GameObject coin = Item (P ("itemCoin", EncryptManager.getInstance().decode("BxsAASkCCQEV")), TypeItemRotate.coin, 10);
		Item (P ("itemBullet", EncryptManager.getInstance().decode("BxsAASkCCQEV")), TypeItemRotate.bullet, 2);
		Item (P ("itemShield", EncryptManager.getInstance().decode("BxsAASkCCQEV")), TypeItemRotate.shield, 0);

		// The boss parent starts inactive, and MainScene's ShowBoss activates it after the waves.
		// The boss tag matches Bullet's boss check.
		ms.enemyParentLvBoss = Go ("BossParent", null, false);
		GameObject boss = Go ("Boss", ms.enemyParentLvBoss, true, 0, 2.8f);
		boss.tag = EncryptManager.getInstance().decode("DAAWHw==");
		boss.AddComponent<SpriteRenderer> ();
		boss.AddComponent<Collider2D> ();
		BossController bc = boss.AddComponent<BossController> ();
		bc.enemy_name = "boss";
		bc.hp = 100;
		bc.numScore = 500;
		bc.s3bulletBoss = new Sprite ();
		bc.s5bulletBoss = new Sprite ();
		bc.tk2dClippedHpBoss = Add<tk2dClippedSprite> (Go ("BossHpBar", boss, false), "BossHp");
		bc.itemInEnemy = new List<GameObject> { coin };
		bc.enemyChild = new List<GameObject> ();
	}

	/// <summary>
	/// Bullet spawn points spread outward and downward in pairs. The default bullet names match the
	/// pool names built in Play.
	/// </summary>
	static GameObject Ship (GameObject parent, int i)
	{
		GameObject go = Go ("Player" + i, parent);
		go.AddComponent<SpriteRenderer> ();
		go.AddComponent<Collider2D> ();
		PlayerController pc = go.AddComponent<PlayerController> ();
		pc.indexPlayer = i;
		pc.posAddBullet1 = Go ("posAddBullet1", go, true, 0, 0.5f).transform;
		pc.posAddBullet21 = Go ("posAddBullet21", go, true, -0.15f, 0.45f).transform;
		pc.posAddBullet22 = Go ("posAddBullet22", go, true, 0.15f, 0.45f).transform;
		pc.posAddBullet31 = Go ("posAddBullet31", go, true, -0.3f, 0.4f).transform;
		pc.posAddBullet33 = Go ("posAddBullet33", go, true, 0.3f, 0.4f).transform;
		pc.shieldStart = Go ("Shield", go);
		pc.nameBulletDefault1 = "Ship" + i + "_1";
		pc.nameBulletDefault3 = "Ship" + i + "_3";
		return go;
	}

	/// <summary>
	/// The tween reports to the popup, and the button's collider starts off.
	/// </summary>
	static GameObject Panel (GameObject popup, string name, string button, string functionName, string callWhenFinished)
	{
		GameObject panel = Go (name, popup);
		Tween (panel, popup, callWhenFinished, false);
		Button (button, panel, popup, functionName).GetComponent<BoxCollider> ().enabled = false;
		return panel;
	}

	/// <summary>
	/// Both components get the same type, so the pickup effect and the spin agree.
	/// </summary>
	static GameObject Item (GameObject go, TypeItemRotate type, int value)
	{
		ItemInEnemyManager item = go.AddComponent<ItemInEnemyManager> ();
		item.typeItem = type;
		item.value = value;
		go.AddComponent<RotateItem> ().typeItem = type;
		return go;
	}
}

public class ButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	/// <summary>
	/// Requires target to be set, as Button always does. SendMessage calls functionName on every
	/// script of the target.
	/// </summary>
	void OnClick ()
	{
		target.SendMessage (functionName);
	}
}
