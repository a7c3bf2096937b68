// Stand-in for what the game engine's host drives: time, input, saved settings, the screen and
// quality settings, scene loading, logging and web requests. The host (Host.cs, the tests and the
// example) sets time and input for each frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime = 0.02f;
		public static float time = 0f;
		public static float timeScale = 1f;
	}

	public enum KeyCode { Tab, Return, Escape, U, LeftControl, RightControl }

	// Held for one frame: the host sets them, and they are cleared after the frame.
	public static class Input
	{
		public static HashSet<string> buttonsDown = new HashSet<string>();
		public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static bool mouseDown;
		public static Vector3 mousePosition = Vector3.zero;

		public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		// A key pressed this frame counts as held.
		public static bool GetKey(KeyCode key) { return keysDown.Contains(key); }
		public static float GetAxis(string axisName) { return axes.ContainsKey(axisName) ? axes[axisName] : 0f; }
		/// <summary>
		/// Only button 0 can report a press here, while Unity's GetMouseButtonDown reports presses
		/// of any mouse button.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

		internal static void Clear()
		{
			buttonsDown.Clear();
			keysDown.Clear();
			axes.Clear();
			mouseDown = false;
		}
	}

	// Save writes them to one file in the player's application data folder; a new process reads it
	// on first use.
	public static class PlayerPrefs
	{
		static readonly string s_File = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "PlayerPrefs.txt");
		static Dictionary<string, object> s_Values = Load();

		public static bool HasKey(string key) { return s_Values.ContainsKey(key); }
		public static void SetInt(string key, int value) { s_Values[key] = value; }
		public static void SetFloat(string key, float value) { s_Values[key] = value; }
		public static int GetInt(string key) { return s_Values.ContainsKey(key) && s_Values[key] is int ? (int)s_Values[key] : 0; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return s_Values.ContainsKey(key) && s_Values[key] is float ? (float)s_Values[key] : defaultValue; }
		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in s_Values)
				lines.Add(pair.Key + "\t" + (pair.Value is int ? "int" : "float") + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
			File.WriteAllLines(s_File, lines);
		}

		static Dictionary<string, object> Load()
		{
			Dictionary<string, object> values = new Dictionary<string, object>();
			if (File.Exists(s_File))
				foreach (string line in File.ReadAllLines(s_File))
				{
					string[] parts = line.Split('\t');
					values[parts[0]] = parts[1] == "int" ? (object)int.Parse(parts[2], CultureInfo.InvariantCulture) : float.Parse(parts[2], CultureInfo.InvariantCulture);
				}
			return values;
		}
		public static void DeleteAll() { s_Values.Clear(); }
	}

	public struct Resolution
	{
		public int width;
		public int height;
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
		public static bool fullScreen = false;
		public static bool showCursor = true;
		public static bool lockCursor = false;
		public static Resolution currentResolution = new Resolution { width = 1920, height = 1080 };
		public static Resolution[] resolutions = {
			new Resolution { width = 1024, height = 768 },
			new Resolution { width = 1280, height = 720 },
			new Resolution { width = 1920, height = 1080 } };

		/// <summary>
		/// The new size and mode take effect at once here, while Unity applies a resolution change
		/// when the current frame ends.
		/// </summary>
		public static void SetResolution(int w, int h, bool full)
		{
			width = w;
			height = h;
			fullScreen = full;
		}
	}

	public static class QualitySettings
	{
		public static int vSyncCount = 0;
		public static int antiAliasing = 0;
		public static int qualityLevel = 0;

		public static void SetQualityLevel(int index) { qualityLevel = index; }
	}

	public static class RenderSettings
	{
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
	}

	public static class Application
	{
		public static int levelCount = 1;
		public static int loadedLevel = 0;
		// The scene a script asked for, by name or by number, until the host loads it.
		public static string requestedLevel;
		public static bool quitRequested;
		public static string openedURL;

		public static void LoadLevelAsync(string levelName) { requestedLevel = levelName; }
		public static void LoadLevelAsync(int index) { requestedLevel = index.ToString(); }
		/// <summary>
		/// Only sets a flag for the host to read, while Unity's Quit closes the running player.
		/// </summary>
		public static void Quit() { quitRequested = true; }

		/// <summary>
		/// Keeps the address and logs it, while Unity opens it in a browser.
		/// </summary>
		public static void OpenURL(string url)
		{
			openedURL = url;
			Console.Error.WriteLine("OpenURL: " + url);
		}
	}

	public static class Debug
	{
		public static bool enabled = true;

		public static void Log(object message)
		{
			if (enabled) Console.Error.WriteLine(message);
		}
	}

	// A real HTTP GET, read in the background, through HttpClient.DefaultProxy (HTTP_PROXY and the
	// like) where one is set.
	public class WWW
	{
		long m_lRead, m_lLength = -1;
		byte[] m_Bytes;

		public string error;
		public volatile bool isDone;

		public WWW(string url)
		{
			System.Threading.Tasks.Task.Run(async () =>
			{
				try
				{
					using (HttpClient client = new HttpClient())
					using (HttpResponseMessage response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead))
					{
						response.EnsureSuccessStatusCode();
						m_lLength = response.Content.Headers.ContentLength ?? -1;
						System.IO.MemoryStream data = new System.IO.MemoryStream();
						using (System.IO.Stream s = await response.Content.ReadAsStreamAsync())
						{
							byte[] buffer = new byte[8192];
							int n;
							while ((n = await s.ReadAsync(buffer, 0, buffer.Length)) > 0)
							{
								data.Write(buffer, 0, n);
								m_lRead += n;
							}
						}
						m_Bytes = data.ToArray();
					}
				}
				catch (Exception e)
				{
					error = e.Message;
				}
				isDone = true;
			});
		}

		public float progress { get { return isDone ? 1f : (m_lLength > 0 ? (float)m_lRead / m_lLength : 0f); } }
		public byte[] bytes { get { return m_Bytes; } }
		public string text { get { return m_Bytes == null ? null : System.Text.Encoding.UTF8.GetString(m_Bytes); } }
	}
}
