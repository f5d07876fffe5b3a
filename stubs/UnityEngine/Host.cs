// Stand-in for the Unity engine (not Unity): input, saved settings, the application, scene loading,
// and the small host-side API (not Unity's) that the example and the tests drive the game with.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static readonly HashSet<string> keysDown = new HashSet<string>();
		internal static bool mouseHeld, mouseDown;
		internal static readonly List<Touch> touchList = new List<Touch>();

		public static bool GetKeyDown(string key) { return keysDown.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch[] touches { get { return touchList.ToArray(); } }

		internal static void EndFrame()
		{
			keysDown.Clear();
			mouseDown = false;
			touchList.Clear();
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
		public static void Save() { }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }

		// host side: one "key<TAB>type<TAB>value" a line
		internal static void Load(string path)
		{
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string v = p[2].Replace("\\n", "\n");
				if (p[1] == "i") values[p[0]] = int.Parse(v, CultureInfo.InvariantCulture);
				else if (p[1] == "f") values[p[0]] = float.Parse(v, CultureInfo.InvariantCulture);
				else values[p[0]] = v;
			}
		}

		internal static void Write(string path)
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in values)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : kv.Value.ToString();
				lines.Add(kv.Key + "\t" + type + "\t" + v.Replace("\n", "\\n"));
			}
			File.WriteAllLines(path, lines);
		}
	}

	public enum CursorLockMode { None, Locked, Confined }

	public static class Cursor
	{
		public static CursorLockMode lockState { get; set; }
		public static bool visible { get; set; } = true;
	}

	public struct Resolution { public int width, height; }

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
	}

	public static class Application
	{
		public static void OpenURL(string url)
		{
			Host.OpenedUrls.Add(url);
			Host.Write("[OpenURL] " + url);
		}
		public static void Quit()
		{
			Host.QuitRequested = true;
			Host.Write("[Quit]");
		}
	}

	namespace SceneManagement
	{
		public static class SceneManager
		{
			// as Unity: the scene is built again at the end of the frame
			public static void LoadScene(int sceneBuildIndex) { Engine.loadPending = true; }
			public static void LoadScene(string sceneName) { Engine.loadPending = true; }
		}
	}

	// The host's side (not Unity's API): what the example and the tests use to run and drive the game.
	public static class Host
	{
		static Action builder;
		public static readonly List<string> Log = new List<string>();
		public static readonly List<string> OpenedUrls = new List<string>();
		public static bool QuitRequested;
		public static Action<string> OnLog;

		internal static void Write(string line)
		{
			Log.Add(line);
			if (OnLog != null) OnLog(line);
		}

		public static IEnumerable<string> Errors { get { return Log.FindAll(l => l.StartsWith("[Error]")); } }

		public static void SetSceneBuilder(Action build) { builder = build; }

		// destroys every object and builds the scene again, as SceneManager.LoadScene(0) does
		public static void LoadScene()
		{
			Engine.loadPending = false;
			Engine.Clear();
			Time.timeScale = 1;
			builder();
		}

		// a fresh start: empty log, no saves, seeded Random, game time 0
		public static void Reset(int seed)
		{
			Log.Clear();
			OpenedUrls.Clear();
			QuitRequested = false;
			PlayerPrefs.DeleteAll();
			Random.InitState(seed);
			Time.time = 0;
			Time.frameCount = 0;
		}

		public static void Seed(int seed) { Random.InitState(seed); }
		public static void LoadPrefs(string path) { PlayerPrefs.Load(path); }
		public static void SavePrefs(string path) { PlayerPrefs.Write(path); }

		public static void RunFrames(int frames)
		{
			for (int i = 0; i < frames && !QuitRequested; i++) Engine.Frame();
		}

		// lets S game seconds pass (while the game is paused, the same number of frames)
		public static void RunSeconds(float seconds) { RunFrames(Mathf.CeilToInt(seconds / 0.02f - 1e-3f)); }

		public static void PressKey(string key)
		{
			Input.keysDown.Add(key);
			Engine.Frame();
		}

		public static void Mouse(bool down)
		{
			Input.mouseDown = down && !Input.mouseHeld;
			Input.mouseHeld = down;
			Engine.Frame();
		}

		// the active GUI element or object with this name that a click would reach, the latest made first;
		// "NAME N" reaches the Nth (from 0, in the order made) of several so named, as a row of settings boxes
		public static GameObject FindActive(string name)
		{
			List<GameObject> found = Engine.objects.FindAll(go => Reachable(go, name));
			if (found.Count > 0) return found[found.Count - 1];
			int space = name.LastIndexOf(' '), n;
			if (space < 0 || !int.TryParse(name.Substring(space + 1), out n)) return null;
			found = Engine.objects.FindAll(go => Reachable(go, name.Substring(0, space)));
			return n >= 0 && n < found.Count ? found[n] : null;
		}

		static bool Reachable(GameObject go, string name)
		{
			if (!go || go.name != name || !go.activeInHierarchy) return false;
			GUIElement gui = go.GetComponent<GUIElement>();
			return gui != null ? gui.enabled : go.GetComponent<Collider>() != null;
		}

		public static bool Click(string name)
		{
			GameObject go = FindActive(name);
			if (go == null) return false;
			Engine.clicked = go;
			Engine.Frame();
			return true;
		}

		// a finger taps the element: it touches down in one frame and lifts in the next
		public static bool Touch(string name)
		{
			GameObject go = FindActive(name);
			GUITexture gui = go == null ? null : go.GetComponent<GUITexture>();
			if (gui == null) return false;
			Rect r = gui.GetScreenRect();
			Input.touchList.Add(new Touch { position = new Vector2(r.x + r.width / 2, r.y + r.height / 2), phase = TouchPhase.Began });
			Engine.Frame();
			return true;
		}

		// a finger in the middle of the screen moves by dx, dy
		public static void Swipe(float dx, float dy)
		{
			Input.touchList.Add(new Touch { position = new Vector2(Screen.width / 2f, Screen.height / 2f), deltaPosition = new Vector2(dx, dy), phase = TouchPhase.Moved });
			Engine.Frame();
		}

		public static List<GameObject> Objects { get { return Engine.objects.FindAll(go => go); } }
	}
}
