// Stand-in for the engine's runtime services: time, input set by the host, the loaded scene and its
// background loading, the machine's memory, and PlayerPrefs kept in a file. The file's folder is the
// PLAYERPREFS_DIR setting, else the user's local application data.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
	}

	/// <summary>
	/// The host sets the tilt, the pointer's position and whether the mouse button is held.
	/// </summary>
	public static class Input
	{
		public static Vector3 acceleration;
		public static Vector3 mousePosition;
		public static bool mouseButton;
		internal static bool wasHeld;

		public static bool GetMouseButtonDown(int button)
		{
			return mouseButton && !wasHeld;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return !mouseButton && wasHeld;
		}
	}

	public static class Application
	{
		public static int loadedLevel
		{
			get { return SceneManager.loadedLevel; }
		}

		public static AsyncOperation LoadLevelAsync(int index)
		{
			SceneManager.loading = new AsyncOperation();
			SceneManager.loading.scene = index;
			return SceneManager.loading;
		}
	}

	/// <summary>
	/// Its progress climbs to 0.9 and holds there until allowSceneActivation is true.
	/// </summary>
	public class AsyncOperation
	{
		public float progress;
		public bool allowSceneActivation = true;
		internal int scene;
	}

	public static class SystemInfo
	{
		public static int systemMemorySize
		{
			get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
		}
	}

	public static class PlayerPrefs
	{
		private static Dictionary<string, int> values;

		private static string FilePath
		{
			get
			{
				string folder = Environment.GetEnvironmentVariable("PLAYERPREFS_DIR") ?? Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
				return Path.Combine(folder, "PlayerPrefs.txt");
			}
		}

		private static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, int>();
					if (File.Exists(FilePath))
					{
						foreach (string line in File.ReadAllLines(FilePath))
						{
							string[] pair = line.Split('=');
							values[pair[0]] = int.Parse(pair[1]);
						}
					}
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in Values)
			{
				lines.Add(pair.Key + "=" + pair.Value);
			}
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllLines(FilePath, lines);
		}
	}
}
