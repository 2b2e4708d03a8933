// The menu, its settings, exit popup and links, the level map, and the ads.
using GoogleMobileAds.Api;
using TCore;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	/// <summary>
	/// Scene names are kept in this form and go through Name, from SceneTest, before any comparison
	/// with the loaded level or the log.
	/// </summary>
	const string Menu = "JgAICQ==", Map = "PQoJCQ8YIAkaCwM=", Play = "Iw4MAg==";
	const string InterstitialOpened = "Jg4LCAAJJQIYCx0WGAUYBQ0AIR8AAgkITAkaCwERTB4JDwkFGAoB";

	/// <summary>
	/// Reads the sprite name of the button's first child; GameObject.Find returns only active
	/// objects, so this throws if the button is hidden or has no child.
	/// </summary>
	static string Icon(string button) { return GameObject.Find(button).transform.GetChild(0).GetComponent<UISprite>().spriteName; }

	[Fact]
	public void FirstRunUnlocksLevelOnePlaysMusicAndStartsPush()
	{
		Load(Menu);
		Assert.Equal(1, CacheGame.GetMaxLevel());
		Assert.Equal(1, CacheGame.GetToSelectScene());
		Assert.True(SoundManager.Instance.homeBG.isPlaying);
		Assert.NotNull(OneSignal.Handler);
	}

	[Fact]
	public void MusicButtonTogglesTheSettingTheIconAndTheHomeMusic()
	{
		Load(Menu);
		Do("press Setting");
		Do("press Music");
		// The setting reads 1 after the first press and 2 after the second, with the music stopped
		// at 1 and playing again at 2.
		Assert.Equal(1, PlayerPrefs.GetInt(Name("IxoWBQ86DQAZCw==")));
		Assert.Equal(Name("DBs6ARkfBQ8zAQkD"), Icon("Music"));
		Assert.False(SoundManager.Instance.homeBG.isPlaying);
		Do("press Music");
		Assert.Equal(2, PlayerPrefs.GetInt(Name("IxoWBQ86DQAZCw==")));
		Assert.Equal(Name("DBs6ARkfBQ8="), Icon("Music"));
		Assert.True(SoundManager.Instance.homeBG.isPlaying);
	}

	[Fact]
	public void SoundButtonSilencesTheClickUntilTurnedBackOn()
	{
		Load(Menu);
		Do("press Setting");
		Do("press Sound");
		Assert.Equal(Name("DBs6HwMZAggzAQkD"), Icon("Sound"));
		Assert.False(SoundManager.Instance.clickButton.isPlaying);
		Do("press Sound");
		Assert.Equal(Name("DBs6HwMZAggzAQE="), Icon("Sound"));
		Assert.True(SoundManager.Instance.clickButton.isPlaying);
	}

	[Fact]
	public void ExitButtonAndEscapeShowTheExitPopupWithTheBigAd()
	{
		Load(Menu);
		Do("press Exit");
		Assert.True(HomeScene.Instance.popupExit.activeSelf);
		// The interstitial is checked by the line it adds to log.
		Assert.Contains(Name(InterstitialOpened), log);
		// The popup is closed by hand so that Escape is tried again with the settings popup open.
		HomeScene.Instance.popupExit.SetActive(false);
		Do("press Setting");
		Do("key Escape");
		Assert.True(HomeScene.Instance.popupExit.activeSelf);
		Assert.False(HomeScene.Instance.popupSetup.activeSelf);
	}

	[Fact]
	public void RateAndMoreGamesOpenTheirLinks()
	{
		Load(Menu);
		Do("press Rate");
		Assert.Contains(log, l => l.StartsWith("OpenURL market://details?id="));
		Do("press Setting");
		Do("press MoreGames");
		Assert.Contains(log, l => l.StartsWith("OpenURL https://play.google.com/store/apps/developer"));
	}

	[Fact]
	public void PlayOpensTheMapOf110LevelsWithTheBigAdOnce()
	{
		CacheGame.SetMaxLevel(25);
		Load(Menu);
		Do("press Play");
		Assert.Equal(Name(Map), Application.loadedLevelName);
		// Exactly one interstitial line: the map's big ad is shown once, and pressing Play again
		// after Back does not show it again.
		Assert.Single(log.FindAll(l => l == Name(InterstitialOpened)));
		Assert.False(GameContex.showAdmodSelectLevel);
		Assert.Equal(110, GameObject.Find("ListLevel").transform.childCount);
		Assert.Equal(0.83f, Find<UIScrollBar>().value);
		// Above level 25 the items are locked, every 20th with the locked boss sprite.
		Transform boss = GameObject.Find("Level40").transform.GetChild(0);
		Assert.Equal(Name("DAg6ABozDgMfHTABBR8NDgAJ"), boss.GetChild(0).GetComponent<UISprite>().spriteName);
		// Locking shows in the item's collider: enabled on level 25, disabled on level 26.
		Assert.True(GameObject.Find("Level25").transform.GetChild(0).GetComponent<BoxCollider>().enabled);
		Assert.False(GameObject.Find("Level26").transform.GetChild(0).GetComponent<BoxCollider>().enabled);
		Do("press Back");
		Do("press Play");
		Assert.Single(log.FindAll(l => l == Name(InterstitialOpened)));
	}

	[Fact]
	public void OnlyAnUnlockedLevelStartsPlayWithThreeLives()
	{
		CacheGame.SetMaxLevel(3);
		CacheGame.SetNumberLifePlayer(1);
		Load(Map);
		// Level 4 lies above the highest unlocked level 3, so pressing it stays on the map.
		Do("press Level4");
		Assert.Equal(Name(Map), Application.loadedLevelName);
		Do("press Level2");
		Assert.Equal(Name(Play), Application.loadedLevelName);
		Assert.Equal(2, CacheGame.GetCurrentLevel());
		// Starting play sets the lives to 3, whatever they were before.
		Assert.Equal(3, CacheGame.GetNumberLifePlayer());
	}

	[Fact]
	public void MapComingFromPlayScrollsByTheCurrentLevel()
	{
		CacheGame.SetMaxLevel(100);
		CacheGame.SetCurrentLevel(45);
		Load(Play);
		MainScene.Instance.popupPause.GetComponent<PopupPause>().BackListLevel();
		Engine.Step(Commands.Frame);
		Assert.Equal(0.6f, Find<UIScrollBar>().value);
	}

	[Fact]
	public void BackAndEscapeReturnToTheMenu()
	{
		Load(Map);
		Do("press Back");
		Assert.Equal(Name(Menu), Application.loadedLevelName);
		Load(Map);
		Do("key Escape");
		Assert.Equal(Name(Menu), Application.loadedLevelName);
	}

	[Fact]
	public void SmallBannerAndRewardedVideoRunTheirHandlers()
	{
		Load(Menu);
		ShowAdmob ads = ShowAdmob.Instance;
		ads.RequestShowSmallBanner();
		Assert.Contains(Name("Jg4LCAAJLQggAQ4BCQhMCRoJABtFHgkPCQUaCwtL"), log);
		Assert.DoesNotContain(Name("Jg4LCAAJLQgjHgoLCQhMCRoJABtFHgkPCQUaCws="), log);
		// Showing before any request must not log the line that a shown video logs; after
		// RequestRewardBasedVideo it does.
		ads.ShowRewardBasedVideo();
		Assert.DoesNotContain(log, l => l.StartsWith(Name("Jg4LCAAJPgkbDx0BLg0fCQg6BwsAAz4JGw0eCgoBTAkaCQIYTh0ADwkFGgkITgkKHkw=")));
		ads.RequestRewardBasedVideo();
		ads.ShowRewardBasedVideo();
		Assert.Contains(Name("Jg4LCAAJPgkbDx0BLg0fCQg6BwsAAyADDQgJCk8AGgkCGEweCwwABRoJCEI="), log);
		Assert.Contains(log, l => l.StartsWith(Name("Jg4LCAAJPgkbDx0BLg0fCQg6BwsAAz4JGw0eCgoBTAkaCQIYTh0ADwkFGgkITgkKHkw=")));
	}
}
