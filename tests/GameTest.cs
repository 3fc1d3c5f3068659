using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the example does, at the Menu with no saved prefs.
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
		Game.Start();
	}

	public void Dispose()
	{
		File.Delete(PlayerPrefs.path);
	}

	protected static void Play(params string[] commands)
	{
		foreach (string command in commands)
			Game.Run(command);
	}

	protected static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	protected static string Text(string name)
	{
		return Find(name).GetComponent<UILabel>().text;
	}

	protected static float Factor<T>(string name) where T : UITweener
	{
		return Find(name).GetComponent<T>().factor;
	}

	protected static T Script<T>() where T : Component
	{
		return Host.Live<T>()[0];
	}

	protected static void StartLevel(string method = "levelMissionsMethod01", string level = "1")
	{
		Play("click " + method + " " + level, "wait 1.1");
	}

	protected static void KillTarget()
	{
		for (int shot = 0; shot < 60 && GameController.enemyDeathCounter < GameController.enemiesShouldDie; shot++)
			Play("damage Enemy(Clone) 100");
	}

	// Kills enemies until the kill target is met, then waits for GameOver.
	protected static void WinLevel()
	{
		KillTarget();
		Play("wait 2.1");
	}
}
