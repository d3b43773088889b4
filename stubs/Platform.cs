// Stand-in for the Unity engine's PlayerPrefs (kept in this instance's file, see StandInSettings),
// Screen, QualitySettings and RenderSettings: plain values that the game sets and reads back.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null) Reload();
				return values;
			}
		}

		// One line a key: the key, a tab, the value with its tabs and line breaks escaped.
		internal static void Reload()
		{
			values = new Dictionary<string, string>();
			if (!File.Exists(StandInSettings.PrefsFile)) return;
			foreach (string line in File.ReadAllLines(StandInSettings.PrefsFile))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\t", "\t").Replace("\\n", "\n").Replace("\\\\", "\\");
			}
		}

		/// <summary>
		/// In this stub only this call writes the file, whereas Unity also writes PlayerPrefs to
		/// disk when the application quits.
		/// </summary>
		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> p in Values)
			{
				lines.Add(p.Key + "\t" + p.Value.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"));
			}
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(StandInSettings.PrefsFile)));
			File.WriteAllLines(StandInSettings.PrefsFile, lines);
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out string v) ? v : defaultValue; }

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return Values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Plain writable fields in this stub; in Unity, Screen.width and Screen.height are
		/// read-only properties that report the window's actual size.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
		public static bool fullScreen;
		public static bool lockCursor;
		public static bool showCursor = true;

		public static Resolution[] resolutions = {
			new Resolution { width = 800, height = 600, refreshRate = 60 },
			new Resolution { width = 1024, height = 768, refreshRate = 60 },
			new Resolution { width = 1280, height = 720, refreshRate = 60 },
			new Resolution { width = 1600, height = 900, refreshRate = 60 },
			new Resolution { width = 1920, height = 1080, refreshRate = 60 }
		};

		/// <summary>The desktop's mode.</summary>
		public static Resolution currentResolution { get { return resolutions[resolutions.Length - 1]; } }

		/// <summary>
		/// The new size applies at once in this stub, whereas Unity switches resolution only when
		/// the current frame has finished.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class QualitySettings
	{
		public static int vSyncCount = 1;
		public static int antiAliasing;
		public static float shadowDistance = 150f;
	}

	public enum FogMode { Linear = 1, Exponential, ExponentialSquared }

	public static class RenderSettings
	{
		public static Color fogColor;
		public static Color ambientLight;
		public static FogMode fogMode = FogMode.ExponentialSquared;
		public static float fogDensity = 0.01f;
	}
}
