/*
 * Checks the menu, store, settings, results and sound by driving the game through GameTest's text
 * commands from a fresh start at the Menu. Tests that need saved state write prefs and call
 * Game.Start again, since the base constructor has already started the game. Panel visibility is
 * read as a tween factor: 1 means moved in and 0 means moved out. Level flows reuse StartLevel,
 * KillTarget and WinLevel, so prefs such as Score, Points and unlock counts build up across plays
 * within one test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 1 to 8 and 14 to 16: the menu, the store, the results and the sound.
public class MenuTests : GameTest
{
	[Fact]
	public void MenuStartShowsSavedStateAndSeedsPrefs()
	{
		PlayerPrefs.SetInt("Points", 1234);
		PlayerPrefs.SetInt("unloackedLevelsStage01", 3);
		PlayerPrefs.SetInt("MapOn", 0);
		PlayerPrefs.SetInt("unlockedM16", 1);
		Game.Start();

		Assert.Equal("1234", Text("PointsLabel"));
		// The slider holds a tenth of the saved sensitivity (0.35 saves 3.5 in
		// SettingsSaveSensitivityAndMinimap), so 0.2 stands for 2 when no sensitivity was written.
		Assert.Equal(0.2f, Script<UISlider>().value, 3);
		Assert.Equal("MenuMusic", Script<SoundController>().musicSource.clip.name);
		// Starting the menu seeds stage 02 with one unlocked level.
		Assert.Equal(1, PlayerPrefs.GetInt("unloackedLevelsStage02"));
		// Lock sprites and number labels are complementary child by child.
		Assert.Equal(new[] { false, false, false, false, true, true }, Find("Map01LevelLock").GetComponentsInChildren<UISprite>().Select(s => s.enabled));
		Assert.Equal(new[] { true, true, true, true, false, false }, Find("Map01LevelLabel").GetComponentsInChildren<UILabel>().Select(l => l.enabled));
		// MapOn 0 shows the off toggle.
		Assert.Null(Find("MapOn"));
		Assert.NotNull(Find("MapOff"));
		Assert.NotNull(Find("M16OwnedLabel"));
		Assert.Null(Find("M16PriceLabel"));
		Assert.True(PlayerPrefs.HasKey("MedicKits"));
		// The leaderboard button is absent at start and appears after a second.
		Assert.Null(Find("LeaderBoardButton"));
		Play("wait 1");
		Assert.NotNull(Find("LeaderBoardButton"));
		Assert.NotNull(Find("AchievementsButton"));
	}

	[Fact]
	public void NavigationTweensPanelsInAndOut()
	{
		Play("click playMethod", "wait 1.5");
		Assert.Equal(1f, Factor<TweenPosition>("LevelsPanel"));
		Assert.Equal(0f, Factor<TweenPosition>("Logo"));
		// Escape backs out of the levels panel and brings the logo back.
		Play("key Escape", "wait 2");
		Assert.Equal(0f, Factor<TweenPosition>("LevelsPanel"));
		Assert.Equal(1f, Factor<TweenPosition>("Logo"));
		Assert.Null(Find("LevelsButton"));

		Play("click settingMethod", "wait 1.1");
		Assert.Equal(1f, Factor<TweenPosition>("SettingsPanel"));
		Play("click backToMenuMethod", "wait 1.1");
		Assert.Equal(0f, Factor<TweenPosition>("SettingsPanel"));

		Play("click storeButtonMethod", "wait 1.1");
		Assert.Equal(1f, Factor<TweenPosition>("StorePanel"));
		Play("key Escape", "wait 1.1");
		Assert.Equal(0f, Factor<TweenPosition>("StorePanel"));

		Play("click backToRegionMethod", "wait 0.5");
		// Halfway through the camera move, x lies between 2500 and 3500; after 1.1 seconds in all,
		// the TweenPosition component has been removed.
		Assert.InRange(Find("CameraUI").GetComponent<TweenPosition>().value.x, 2500f, 3500f);
		Play("wait 0.6");
		Assert.Null(Find("CameraUI").GetComponent<TweenPosition>());
	}

	[Fact]
	public void QuitDialogNoReturnsAndYesQuits()
	{
		MenuController menu = Script<MenuController>();
		menu.quitPanel.SetActive(true);
		menu.menuPanel.SetActive(false);
		// The quit and menu panels are switched by hand, so only the button handlers are under
		// test.
		Play("click noMethon");
		Assert.False(menu.quitPanel.activeSelf);
		Assert.True(menu.menuPanel.activeSelf);
		Assert.False(Host.quit);
		Play("click yesMethod");
		Assert.True(Host.quit);
	}

	[Fact]
	public void MissionButtonShowsItsPanelAndHidesThePrevious()
	{
		Play("click levelmethod 2");
		Assert.NotNull(Find("MissionsPanel2"));
		Assert.Null(Find("MissionsPanel1"));
		Play("click levelmethod 3");
		Assert.NotNull(Find("MissionsPanel3"));
		Assert.Null(Find("MissionsPanel2"));
		// Leaving and reopening the same mission shows its panel fully tweened in.
		Play("click backToLevels", "wait 1", "click levelmethod 3", "wait 1");
		Assert.NotNull(Find("MissionsPanel3"));
		Assert.Equal(1f, Factor<TweenPosition>("MissionsPanel3"));
	}

	[Fact]
	public void UnlockedLevelSavesChoiceAndLoadsItsRegion()
	{
		MenuController menu = Script<MenuController>();
		StartLevel("levelMissionsMethod02", "1");
		Assert.True(menu.loadingPanel.activeSelf);
		Assert.Equal("GamePlayRegion02", Host.sceneName);
		// Level 1 of region 02 stores currentLevel 1 and flags stage 02 as the source, with stage
		// 01 flagged 0.
		Assert.Equal(1, PlayerPrefs.GetInt("currentLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("isFromStage02"));
		Assert.Equal(0, PlayerPrefs.GetInt("isFromStage01"));
	}

	[Fact]
	public void LockedLevelsLoadNothing()
	{
		// With fresh prefs, level 2 of stage 01 and level 1 of stage 04 are both locked.
		StartLevel("levelMissionsMethod01", "2");
		StartLevel("levelMissionsMethod04", "1");
		Assert.Equal("Menu", Host.sceneName);
		Assert.False(PlayerPrefs.HasKey("currentLevel"));
	}

	[Fact]
	public void SettingsSaveSensitivityAndMinimap()
	{
		// Sliding to 0.35 saves 3.5, and the map toggle turns the minimap off from its default on;
		// the first GamePlayTests test finds the radar with no MapOn saved.
		Play("slide 0.35", "click mapSettingMethod");
		Assert.Equal(3.5f, PlayerPrefs.GetFloat("RotationSenstibity"), 3);
		Assert.Equal(0, PlayerPrefs.GetInt("MapOn"));
		Assert.NotNull(Find("MapOff"));
		StartLevel();
		Assert.Null(Find("RadarCameraMasked"));
	}

	[Fact]
	public void LinksOpenTheirAddresses()
	{
		Play("click moreGameMethod", "click moreGamesMethod", "click rateUsMethod");
		// Three clicks must open three different store addresses.
		Assert.Equal(3, Host.openedURLs.Distinct().Count());
		Assert.All(Host.openedURLs, url => Assert.StartsWith("https://play.google.com/store/", url));
	}

	[Fact]
	public void StoreSellsWeaponsAndMedicKitsForPoints()
	{
		PlayerPrefs.SetInt("Points", 46000);
		Game.Start();
		Play("click weaponsStoreMethod 2", "click medicKitMethod 2");
		// The weapon and the kit together cost 10000 (46000 down to 36000).
		Assert.Equal("36000", Text("PointsLabel"));
		Assert.NotNull(Find("RaptorOwnedLabel"));
		Assert.Null(Find("RaptorPriceLabel"));
		// Kit option 2 leaves three kits, which give a MaxHealth of 35 in the next level.
		Assert.Equal(3, PlayerPrefs.GetInt("MedicKits"));
		StartLevel();
		Assert.NotNull(Find("Raptor(Clone)"));
		Assert.Equal(35f, Script<vp_FPPlayerDamageHandler>().MaxHealth);
	}

	[Fact]
	public void TooFewPointsBuyNothing()
	{
		PlayerPrefs.SetInt("Points", 4999);
		Game.Start();
		// 4999 points is too few for the weapon and for either kit option.
		Play("click weaponsStoreMethod 2", "click medicKitMethod 2", "click medicKitMethod 3");
		Assert.Equal(4999, PlayerPrefs.GetInt("Points"));
		Assert.Equal(0, PlayerPrefs.GetInt("unlockedRapture"));
		Assert.Equal(0, PlayerPrefs.GetInt("MedicKits"));
		Assert.Null(Find("RaptorOwnedLabel"));
	}

	[Fact]
	public void ResultsOfAWinUnlockScoreAndAddPoints()
	{
		StartLevel();
		WinLevel();
		Assert.Equal("GameOver", Host.sceneName);
		Assert.NotNull(Find("MissionCompleteLabel"));
		Assert.NotNull(Find("NextButton"));
		Assert.NotNull(Find("HighScoreLabel"));
		// Winning level 1 raises stage 01 to two unlocked levels and makes level 2 current.
		Assert.Equal(2, PlayerPrefs.GetInt("unloackedLevelsStage01"));
		Assert.Equal(2, PlayerPrefs.GetInt("currentLevel"));
		Assert.Equal("MenuMusic", Script<SoundController>().musicSource.clip.name);
		int score = PlayerPrefs.GetInt("Score");
		Assert.True(score > 0);
		Assert.Equal(score.ToString(), Text("ScoreValue"));
		Assert.Equal(score, PlayerPrefs.GetInt("HighScore"));
		// Prefs started empty, so HighScore and Points both equal this first score.
		Assert.Equal(score, PlayerPrefs.GetInt("Points"));
	}

	[Fact]
	public void OnlyAWinOfTheHighestUnlockedLevelUnlocksTheNext()
	{
		PlayerPrefs.SetInt("unloackedLevelsStage03", 3);
		Game.Start();
		StartLevel("levelMissionsMethod03", "2");
		WinLevel();
		// Level 2 is below the highest unlocked level 3, so winning it leaves the count at 3.
		Assert.Equal(3, PlayerPrefs.GetInt("unloackedLevelsStage03"));
		Play("click nexttMethod", "wait 0.1");
		Assert.Equal("GamePlayRegion03", Host.sceneName);
		// After Next the game is on level 3, whose win raises the count to 4.
		WinLevel();
		Assert.Equal(4, PlayerPrefs.GetInt("unloackedLevelsStage03"));
	}

	[Fact]
	public void HighScoreChangesOnlyWhenBeaten()
	{
		PlayerPrefs.SetInt("HighScore", 100000);
		StartLevel();
		WinLevel();
		// A saved HighScore of 100000 is not beaten, so the label stays hidden.
		Assert.Null(Find("HighScoreLabel"));
		Assert.Equal(100000, PlayerPrefs.GetInt("HighScore"));
	}

	[Fact]
	public void PointsStartWithTheFirstGameAndGrow()
	{
		StartLevel();
		WinLevel();
		int first = PlayerPrefs.GetInt("Score");
		Assert.Equal(first, PlayerPrefs.GetInt("Points"));
		Play("click nexttMethod", "wait 0.1");
		WinLevel();
		// Points add each game's score to the total so far.
		Assert.Equal(first + PlayerPrefs.GetInt("Score"), PlayerPrefs.GetInt("Points"));
	}

	[Fact]
	public void GameOverButtonsRestartGoNextAndReturnToMenu()
	{
		StartLevel();
		WinLevel();
		Play("click restartMethod", "wait 0.1");
		Assert.Equal("GamePlayRegion01", Host.sceneName);
		// The win made level 2 current, so Restart plays level 2 with its target of 12, and Next
		// then moves to level 3 with 14.
		Assert.Equal(12, GameController.enemiesShouldDie);
		WinLevel();
		Play("click nexttMethod", "wait 0.1");
		Assert.Equal(14, GameController.enemiesShouldDie);
		WinLevel();
		Play("click mainMenuMethod");
		Assert.Equal("Menu", Host.sceneName);
		// Each trip back to the Menu must keep a single SoundController.
		Assert.Single(Host.Live<SoundController>());
	}

	[Fact]
	public void MusicFollowsScenesAndButtonsClick()
	{
		AudioSource music = Script<SoundController>().musicSource;
		Play("click playMethod", "click settingMethod");
		// The play button plays BulletClick and the settings button plays ButtonClick, both
		// recorded after the menu music.
		Assert.Equal(new[] { "MenuMusic", "BulletClick", "ButtonClick" }, music.played.Select(clip => clip.name));
		StartLevel();
		Assert.Equal("GamePlayMusic", music.clip.name);
		Play("click pauseMethod");
		Assert.Equal("ButtonClick", music.played.Last().name);
	}
}
