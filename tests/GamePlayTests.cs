/*
 * Plays one level from its start to its end, driving the game through Game.Run text commands
 * wrapped by the GameTest helpers. Each test begins at the Menu with a fresh prefs file, and
 * StartLevel clicks a mission and then waits 1.1 seconds. The assertions find scene objects by
 * name, read live scripts through Host.Live, and check the static GameController counters. Some
 * tests also set those counters directly to force a win or a loss. Tests that call Game.Start
 * again first write prefs, because the base constructor has already started the game without them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 9 to 13: a level from its start to its end.
public class GamePlayTests : GameTest
{
	[Fact]
	public void LevelStartsWithTargetHealthEnemiesAndWeapons()
	{
		// The test opens level 3, so stage 01 must have three levels unlocked before the restart.
		PlayerPrefs.SetInt("unloackedLevelsStage01", 3);
		PlayerPrefs.SetInt("MedicKits", 3);
		PlayerPrefs.SetInt("unlockedM16", 1);
		Game.Start();
		StartLevel("levelMissionsMethod01", "3");
		// Level 3 expects 14 kills, against 10 for level 1 and 12 for level 2 in the other tests.
		Assert.Equal("0 / 14", Text("EnemiesCountLabel"));
		Assert.Equal(250f, GameController.playerHealthBarWidth);
		Assert.Equal(4, Host.Live<EnemyController>().Count);
		Assert.Equal("GamePlayMusic", Script<SoundController>().musicSource.clip.name);
		Assert.Equal(Find("PlayerPosition3").transform.position.x, Find("PlayerController").transform.position.x);
		Assert.NotNull(Find("Minigun(Clone)"));
		Assert.NotNull(Find("M16(Clone)"));
		Assert.Null(Find("Raptor(Clone)"));
		// Three medic kits in prefs give a MaxHealth of 35, the same value
		// MedicKitsAreCountedOncePerLevel expects after a second level.
		Assert.Equal(35f, Script<vp_FPPlayerDamageHandler>().MaxHealth);
		Assert.NotNull(Find("RadarCameraMasked"));
		Play("wait 5");
		// Five seconds into the level the start marker for the chosen position is gone.
		Assert.Null(Find("PlayerPosition3"));
	}

	[Fact]
	public void EnemiesWalkFaceAndShootThePlayerAndDie()
	{
		StartLevel();
		Play("wait 6");
		EnemyController enemy = Script<EnemyController>();
		Vector3 toPlayer = (Find("PlayerController").transform.position - enemy.transform.position).normalized;
		// A dot product above 0.99 between unit vectors means the enemy faces within about 8
		// degrees of the player, since acos 0.99 ≈ 8.1°.
		Assert.True(Vector3.Dot(enemy.transform.forward, toPlayer) > 0.99f);
		Assert.Contains(enemy.GetComponent<NavMeshAgent>().destination, enemy.agentDesitnationTarget.Select(target => target.transform.position));
		Assert.True(Vector3.Distance(enemy.transform.position, new Vector3(-10, 0, 40)) > 15);
		// The full width is 250, so a value in this range means the player has taken damage but is
		// still alive.
		Assert.InRange(GameController.playerHealthBarWidth, 3, 249);
		// The sprite width is the float width truncated by the int cast, so 123.7 would show as
		// 123.
		Assert.Equal((int)GameController.playerHealthBarWidth, Find("PlayerHealthBar").GetComponent<UISprite>().width);
		Play("damage Enemy(Clone) 100");
		Vector3 deadAt = enemy.transform.position;
		Play("wait 1");
		Assert.Equal("playDeath", enemy.GetComponent<Animator>().lastTrigger);
		// After death the enemy stays where it fell and does not walk on.
		Assert.Equal(deadAt, enemy.transform.position);
		Assert.Equal("playDeath", Find("EnemyTroopDead").GetComponent<Animator>().lastTrigger);
	}

	[Fact]
	public void KillsCountScoreAndBringTheNextWave()
	{
		StartLevel();
		// Three kills on level 1 give 50 + 75 + 100 = 225, one popup for each amount.
		Play("damage Enemy(Clone) 100", "damage Enemy(Clone) 100", "damage Enemy(Clone) 100");
		Assert.Equal("3 / 10", Text("EnemiesCountLabel"));
		Assert.Equal("225", Text("ScoreLabel"));
		Assert.Equal(225, PlayerPrefs.GetInt("Score"));
		Assert.NotNull(Find("Score50Popup(Clone)"));
		Assert.NotNull(Find("Score75Popup(Clone)"));
		Assert.NotNull(Find("Score100Popup(Clone)"));
		Assert.Equal(8, Host.Live<EnemyController>().Count);
	}

	[Fact]
	public void PacksNeverSpawnPastTheKillTarget()
	{
		StartLevel();
		KillTarget();
		Assert.Equal(10, GameController.enemyDeathCounter);
		// Ten root objects named Enemy(Clone) match the target of 10, so no pack spawned beyond
		// it.
		Assert.Equal(10, Host.Roots.Count(root => root.name == "Enemy(Clone)"));
	}

	[Fact]
	public void DeadEnemyHitAgainCountsNothing()
	{
		StartLevel();
		EnemyController enemy = Script<EnemyController>();
		enemy.gameObject.SendMessage("Damage", 100f);
		// Both hits arrive before any frame runs, so the second lands on an enemy already dead and
		// must add no kill or score.
		enemy.gameObject.SendMessage("Damage", 100f);
		Play("wait 0.1");
		Assert.False(enemy.GetComponent<Collider>().enabled);
		Assert.Equal(1, GameController.enemyDeathCounter);
		Assert.Equal("50", Text("ScoreLabel"));
	}

	[Fact]
	public void LowHealthLosesTwoSecondsLater()
	{
		StartLevel();
		GameController.playerHealthBarWidth = 2;
		// A width of 2 has not yet ended the level after 1.9 seconds; the switch to GameOver comes
		// before 2.1 seconds.
		Play("wait 1.9");
		Assert.StartsWith("GamePlay", Host.sceneName);
		Play("wait 0.2");
		Assert.Equal("GameOver", Host.sceneName);
		Assert.NotNull(Find("MissionFailedLabel"));
		Assert.Null(Find("NextButton"));
	}

	[Fact]
	public void KillTargetAndLowHealthInOneFrameIsAWin()
	{
		StartLevel();
		// Both the win and the loss conditions are met in the same frame, and the test expects the
		// win.
		GameController.enemyDeathCounter = GameController.enemiesShouldDie;
		GameController.playerHealthBarWidth = 2;
		Play("wait 2.1");
		Assert.NotNull(Find("MissionCompleteLabel"));
	}

	[Fact]
	public void PauseHoldsTheLevelThenResumeRestartAndMenu()
	{
		StartLevel();
		EnemyController enemy = Script<EnemyController>();
		// The 0.1 second wait lets the enemy start moving, so the unchanged position after a
		// further second shows the pause holds it.
		Play("wait 0.1", "click pauseMethod");
		Vector3 pausedAt = enemy.transform.position;
		Play("wait 1");
		Assert.Equal(pausedAt, enemy.transform.position);
		Assert.NotNull(Find("PausePanel"));
		Assert.Null(Find("PauseButton"));
		Play("click resumeMethod", "wait 0.1");
		Assert.NotEqual(pausedAt, enemy.transform.position);
		Assert.NotNull(Find("PauseButton"));
		Play("click pauseMethod", "click restartMethod", "wait 0.1");
		Assert.Equal("GamePlayRegion01", Host.sceneName);
		// Restarting from the pause must put time back to full speed.
		Assert.Equal(1f, Time.timeScale);
		Play("click pauseMethod", "click mainMenuMethod");
		Assert.Equal("Menu", Host.sceneName);
		Assert.Equal(1f, Time.timeScale);
		// Returning to the Menu must not leave a second SoundController alive.
		Assert.Single(Host.Live<SoundController>());
	}

	[Fact]
	public void MedicKitsAreCountedOncePerLevel()
	{
		PlayerPrefs.SetInt("MedicKits", 3);
		Game.Start();
		StartLevel();
		// Going to the menu and starting again must not spend the kits a second time.
		Play("click mainMenuMethod");
		StartLevel();
		Assert.Equal(35f, Script<vp_FPPlayerDamageHandler>().MaxHealth);
	}

	[Fact]
	public void LevelWithoutKillsScoresNothing()
	{
		StartLevel();
		WinLevel();
		int points = PlayerPrefs.GetInt("Points");
		// This starts level 2, which is then lost at once with no kills.
		Play("click nexttMethod", "wait 0.1");
		GameController.playerHealthBarWidth = 2;
		Play("wait 2.1");
		Assert.Equal("0", Text("ScoreValue"));
		// A level lost with no kills leaves Points as they were after the win.
		Assert.Equal(points, PlayerPrefs.GetInt("Points"));
	}
}
