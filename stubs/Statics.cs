// Stand-in for the engine's (Unity's) static services: time, input, the application, the log,
// the screen and stored settings. The host sets the input each frame; settings live in memory.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;

		/// <summary>
		/// The frame's length times timeScale.
		/// </summary>
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
	}

	public enum KeyCode { None, Escape, UpArrow, DownArrow }

	/// <summary>
	/// One touch, read as the mouse's left button. The host sets mouseHeld, mousePosition (screen
	/// pixels) and keyDown before a frame; keyDown lasts that frame.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static KeyCode keyDown;
		static bool held, down, up;

		public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && key == keyDown; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

		internal static void BeginFrame()
		{
			down = mouseHeld && !held;
			up = !mouseHeld && held;
			held = mouseHeld;
		}

		internal static void EndFrame() { keyDown = KeyCode.None; }

		internal static void Reset()
		{
			mouseHeld = held = false;
			keyDown = KeyCode.None;
		}
	}

	public enum SystemLanguage
	{
		Arabic, Czech, Danish, Dutch, English, Finnish, French, German, Greek, Italian, Norwegian,
		Polish, Portuguese, Romanian, Russian, Spanish, Swedish, Turkish, Ukrainian, Unknown
	}

	public static class Application
	{
		/// <summary>
		/// Raised by Quit; the host ends when it hears it.
		/// </summary>
		public static event System.Action quitting;

		/// <summary>
		/// Empty: the host sets none.
		/// </summary>
		public static string bundleIdentifier { get { return ""; } }

		/// <summary>
		/// The language of the machine's UI culture.
		/// </summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo culture = CultureInfo.CurrentUICulture;
				if (!culture.IsNeutralCulture)
					culture = culture.Parent;
				return System.Enum.TryParse(culture.EnglishName, out SystemLanguage language) ? language : SystemLanguage.Unknown;
			}
		}

		public static void OpenURL(string url) { System.Console.WriteLine("OpenURL " + url); }

		public static void Quit()
		{
			System.Console.WriteLine("Quit");
			quitting?.Invoke();
		}
	}

	public static class Debug
	{
		public static void Log(object message) { System.Console.WriteLine(message); }
		public static void LogWarning(object message) { System.Console.WriteLine("warning: " + message); }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) { return ints.TryGetValue(key, out int value) ? value : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
	}
}
