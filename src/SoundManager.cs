using UnityEngine;
using System;

namespace TCore
{
	/// <summary>
	/// Plays the game's sounds and music. One instance is kept across scene loads, as ShowAdmob keeps one.
	/// Effects play only while the sound setting is on and music only while the music setting is on; both
	/// are the keys PopupSetting toggles, where 1 is off and any other value, 0 when never set, is on.
	/// </summary>
	public class SoundManager : MonoBehaviour {
		public AudioSource clickButton, showPopup, gameWin, bossDie, playerShow, playerEnemy, playerItem, playerDie, gameLose, score, hightScore;
		public AudioSource homeBG, mainBG, main2BG;

		private static SoundManager mInstance = null;
		public static SoundManager Instance {
			get {
				if (mInstance == null) {
					mInstance = FindObjectOfType<SoundManager>();
				}
				return mInstance;
			}
		}

		void Awake () {
			if (mInstance && mInstance != this) {
				DestroyObject (gameObject);
			} else {
				mInstance = this;
				DontDestroyOnLoad (gameObject);
			}
		}

		static bool IsOn (string key) {
			return PlayerPrefs.GetInt (key) != 1;
		}

		static void PlayEffect (Func<SoundManager, AudioSource> source) {
			if (Instance != null && IsOn (EncryptManager.getInstance().decode("PQAQAgg6DQAZCw=="))) {
				source (Instance).Play ();
			}
		}

		/// <summary>
		/// Stops the other music and plays this one, or stops it when music is off, so a toggle takes effect at once.
		/// </summary>
		static void PlayMusic (Func<SoundManager, AudioSource> source) {
			if (Instance == null) {
				return;
			}
			AudioSource music = source (Instance);
			foreach (AudioSource other in new AudioSource[] { Instance.homeBG, Instance.mainBG, Instance.main2BG }) {
				if (other != music) {
					other.Stop ();
				}
			}
			if (!IsOn (EncryptManager.getInstance().decode("IxoWBQ86DQAZCw=="))) {
				music.Stop ();
			} else if (!music.isPlaying) {
				music.Play ();
			}
		}

		static void StopMusic (Func<SoundManager, AudioSource> source) {
			if (Instance != null) {
				source (Instance).Stop ();
			}
		}

		public static void PlayHomeBG () { PlayMusic (s => s.homeBG); }
		public static void PlayMainBG () { PlayMusic (s => s.mainBG); }
		public static void PlayMain2BG () { PlayMusic (s => s.main2BG); }
		public static void StopMainBG () { StopMusic (s => s.mainBG); }
		public static void StopMain2BG () { StopMusic (s => s.main2BG); }

		public static void PlayClickButton () { PlayEffect (s => s.clickButton); }
		public static void PlayShowPopup () { PlayEffect (s => s.showPopup); }
		public static void PlayGameWin () { PlayEffect (s => s.gameWin); }
		public static void SoundBossDie () { PlayEffect (s => s.bossDie); }
		public static void SoundPlayerShow () { PlayEffect (s => s.playerShow); }
		public static void SoundPlayer_Enemy () { PlayEffect (s => s.playerEnemy); }
		public static void SoundPlayer_Item () { PlayEffect (s => s.playerItem); }
		public static void SoundPlayerDie () { PlayEffect (s => s.playerDie); }
		public static void SoundGameLose () { PlayEffect (s => s.gameLose); }
		public static void SoundScore () { PlayEffect (s => s.score); }
		public static void SoundHightScore () { PlayEffect (s => s.hightScore); }
	}
}
