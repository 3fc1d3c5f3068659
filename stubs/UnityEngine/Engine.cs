// Stand-in for the Unity engine's static services: Time, Input, PlayerPrefs (kept in a file),
// Application (scene loads by name, OpenURL recorded, Quit), Debug and the coroutine waits.
// Written from the game's calls; not Unity's code.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1f;
		public static int frameCount;
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		// True for the one frame after the host pressed the key.
		public static bool GetKeyDown(KeyCode key)
		{
			return Host.keys.Contains(key);
		}
	}

	public static class PlayerPrefs
	{
		static string file = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		// The file that keeps the values from one run to the next.
		public static string path
		{
			get { return file; }
			set { file = value; values = null; }
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(file))
						foreach (string[] pair in File.ReadAllLines(file).Select(line => line.Split('\t')))
							values[pair[0]] = pair[1];
				}
				return values;
			}
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			int value;
			return HasKey(key) && int.TryParse(Values[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
		}

		public static float GetFloat(string key)
		{
			float value;
			return HasKey(key) && float.TryParse(Values[key], NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0f;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		static void Set(string key, string value)
		{
			Values[key] = value;
			File.WriteAllLines(file, Values.Select(pair => pair.Key + "\t" + pair.Value));
		}
	}

	public static class Application
	{
		// The scene loads at the end of the frame.
		public static void LoadLevel(string name)
		{
			Host.pendingScene = name;
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			LoadLevel(name);
			return Host.pendingLoad = new AsyncOperation();
		}

		// Only recorded: nothing goes on the network.
		public static void OpenURL(string url)
		{
			Host.openedURLs.Add(url);
			Host.output("Open URL " + url);
		}

		public static void Quit()
		{
			Host.quit = true;
			Host.output("Quit");
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Host.output(message.ToString());
		}

		// Lines are drawn in the editor's scene view only, which the host doesn't have.
		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
		}
	}

	// Holds a coroutine for that much game time, so a time scale of 0 holds it.
	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	// Holds a coroutine until the scene has loaded.
	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}
}
