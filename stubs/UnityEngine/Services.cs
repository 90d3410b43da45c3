// Stand-in for Unity's services: Application, Resources, Time, Debug, PlayerPrefs, Input, GUI,
// GUIText, audio and WWW. Only the members the game's scripts call, plus what the host sets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>At the end of the frame: everything but DontDestroyOnLoad objects goes, then the level is built.</summary>
		public static void LoadLevel(string name) { Engine.RequestLoad(name, false); }

		/// <summary>At the end of the frame the level is built on top of what is there.</summary>
		public static void LoadLevelAdditive(string name) { Engine.RequestLoad(name, true); }

		public static string loadedLevelName { get; internal set; }
		public static bool isLoadingLevel { get { return false; } }

		public static void Quit()
		{
			Engine.QuitRequested = true;
			Engine.Print("quit");
		}

		public static void OpenURL(string url) { Engine.Print("open: " + url); }
	}

	public static class Resources
	{
		/// <summary>The registered prefab, an inert template; null for an unknown path.</summary>
		public static Object Load(string path) { return Engine.Template(path); }

		public static T Load<T>(string path) where T : Object
		{
			var template = Engine.Template(path);
			if (template == null) return null;
			return typeof(T) == typeof(GameObject) ? template as T : template.GetComponent(typeof(T)) as T;
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return 1f / 60f; } }
		public static float time { get { return (float)(Engine.FrameCount / 60.0); } }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print("log: " + message); }
		public static void LogError(object message) { Engine.Print("error: " + message); }
		public static void LogException(Exception exception) { Engine.Print("exception: " + exception.GetType().Name + ": " + exception.Message); }
	}

	/// <summary>The device's storage; the host loads it from a file and saves it back.</summary>
	public static class PlayerPrefs
	{
		private static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

		public static int GetInt(string key) { return values.TryGetValue(key, out var v) && v is int i ? i : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) { return values.TryGetValue(key, out var v) && v is string s ? s : ""; }
		public static void SetString(string key, string value) { values[key] = value; }

		public static IEnumerable<KeyValuePair<string, object>> All { get { return values; } }
		public static void DeleteAll() { values.Clear(); }

		public static void Load(string file)
		{
			DeleteAll();
			if (!File.Exists(file)) return;
			foreach (var p in JsonDocument.Parse(File.ReadAllText(file)).RootElement.EnumerateObject())
				values[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : (object)p.Value.GetString();
		}

		public static void Save(string file) { File.WriteAllText(file, JsonSerializer.Serialize(values)); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
		public int fingerId;
	}

	public enum KeyCode { None, Escape, Space, Return }

	/// <summary>One finger, named buttons, keys and axes, all set by the host.</summary>
	public static class Input
	{
		internal static Touch? touch;
		internal static readonly HashSet<string> buttons = new HashSet<string>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static int touchCount { get { return touch.HasValue ? 1 : 0; } }

		public static Touch GetTouch(int index)
		{
			if (index != 0 || !touch.HasValue) throw new ArgumentException("Index out of bounds.");
			return touch.Value;
		}

		public static bool GetButton(string name) { return buttons.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static float GetAxis(string name) { return axes.TryGetValue(name, out var v) ? v : 0f; }
	}

	public class GUIStyleState
	{
		public Color textColor = Color.white;
	}

	public class GUIStyle
	{
		public int fontSize;
		public Font font;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin
	{
		public Font font;
		public GUIStyle button = new GUIStyle();
	}

	/// <summary>
	/// Immediate-mode GUI. A click (GUI pixels, origin top left) is taken by the first button of the
	/// pass whose rect holds it; typed text goes to the text field under its point. Each pass keeps
	/// the controls drawn, for the host's show.
	/// </summary>
	public static class GUI
	{
		internal static Vector2? click;
		internal static Vector2? typedAt;
		internal static string typed;
		internal static List<string> pass = new List<string>();
		public static IReadOnlyList<string> LastPass { get; internal set; } = new List<string>();

		public static GUISkin skin { get; set; } = new GUISkin();
		public static Matrix4x4 matrix { get; set; }

		private static void Draw(string kind, string text, Rect r) { pass.Add(kind + " \"" + text + "\" " + r); }

		public static bool Button(Rect position, string text)
		{
			Draw("button", text, position);
			if (click.HasValue && position.Contains(click.Value))
			{
				click = null;
				return true;
			}
			return false;
		}

		public static bool Button(Rect position, Texture image, GUIStyle style) { return Button(position, image == null ? "" : image.name); }

		public static void Label(Rect position, string text) { Draw("label", text, position); }

		public static string TextField(Rect position, string text, GUIStyle style)
		{
			if (typedAt.HasValue && position.Contains(typedAt.Value))
			{
				text = typed;
				typedAt = null;
			}
			Draw("field", text, position);
			return text;
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
		public Vector2 pixelOffset;
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		/// <summary>A silent clip of the given length.</summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	/// <summary>Plays for its clip's length, or until Stop when it loops; with no clip nothing plays.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute, bypassEffects, bypassListenerEffects, bypassReverbZones;
		public bool playOnAwake = true;
		public float pitch = 1f;
		[NonSerialized] private bool playing;
		[NonSerialized] private float startTime;

		public bool isPlaying { get { return playing && clip != null && (loop || Time.time - startTime < clip.length); } }

		public void Play()
		{
			playing = clip != null;
			startTime = Time.time;
		}

		public void Stop() { playing = false; }
	}

	public static class WWW
	{
		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}
}

namespace UnityEngine.Advertisements
{
	/// <summary>Stand-in for the Unity Ads service: supported, a zone is ready once initialised, and no ad is ever shown.</summary>
	public static class Advertisement
	{
		internal static bool initialized;

		public static bool isSupported { get { return true; } }
		public static bool allowPrecache { get; set; }

		public static void Initialize(string appId, bool testMode) { initialized = true; }
		public static bool isReady(string zoneId) { return initialized; }
		public static void Show(string zoneId) { Engine.Print("log: Advertisement.Show " + zoneId + " (no ad)"); }
	}
}
