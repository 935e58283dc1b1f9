// Stand-in for the Unity player's services the game calls: Time, Input (fed by the host), Application,
// Screen, PlayerPrefs (kept in a file), Debug, Handheld and GUILayout.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// A writable field that starts at 0.02, where Unity's deltaTime is a read-only property
		/// measured each frame.
		/// </summary>
		public static float deltaTime = 0.02f;
		public static float time { get { return (float)Engine.time; } }
	}

	public enum RuntimePlatform { WindowsEditor, WindowsPlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		// Loads at the end of the frame.
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		public static void Quit()
		{
			Engine.Print("quit");
			Engine.QuitRequested = true;
		}
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode { None, Escape, Home }

	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static readonly List<Touch> touches = new List<Touch>();
		public static Vector3 acceleration;

		/// <summary>
		/// An unknown axis gives 0 and an unknown key name false here, while Unity throws an
		/// ArgumentException for both.
		/// </summary>
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }
		public static bool GetKey(string name) { return held.Contains(name.ToLowerInvariant()); }
		public static bool GetKeyDown(string name) { return down.Contains(name.ToLowerInvariant()); }
		public static bool GetKeyUp(string name) { return up.Contains(name.ToLowerInvariant()); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString()); }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		// ---- fed by the host ----
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void SetKey(string name, bool pressed)
		{
			name = name.ToLowerInvariant();
			if (pressed && held.Add(name)) down.Add(name);
			if (!pressed && held.Remove(name)) up.Add(name);
		}
		public static void SetTouch(TouchPhase phase, float x, float y)
		{
			touches.Clear();
			touches.Add(new Touch { phase = phase, position = new Vector2(x, y) });
		}
		public static void ClearTouches() { touches.Clear(); }

		// After a frame a new or moved touch is held still, and an ended one is gone.
		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			for (int i = touches.Count - 1; i >= 0; i--)
			{
				Touch t = touches[i];
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) { touches.RemoveAt(i); continue; }
				t.phase = TouchPhase.Stationary;
				touches[i] = t;
			}
		}
		internal static void Clear()
		{
			axes.Clear(); held.Clear(); down.Clear(); up.Clear(); touches.Clear();
			acceleration = Vector3.zero;
		}
	}

	// Kept in a file that the host names, so that they last between runs, as on a phone.
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, string> values = new SortedDictionary<string, string>();
		static string file;

		public static int GetInt(string key)
		{
			string v;
			int i;
			return values.TryGetValue("i:" + key, out v) && int.TryParse(v, out i) ? i : 0;
		}
		public static void SetInt(string key, int value) { Set("i:" + key, value.ToString()); }
		public static string GetString(string key) { string v; return values.TryGetValue("s:" + key, out v) ? v : string.Empty; }
		public static void SetString(string key, string value) { Set("s:" + key, value ?? string.Empty); }

		static void Set(string key, string value)
		{
			values[key] = value;
			if (file == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in values) lines.Add(kv.Key + "\t" + kv.Value.Replace("\\", "\\\\").Replace("\n", "\\n"));
			File.WriteAllLines(file, lines);
		}

		// ---- for the host ----
		public static void UseFile(string path)
		{
			values.Clear();
			file = path;
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n").Replace("\\\\", "\\");
			}
		}
		public static IEnumerable<KeyValuePair<string, string>> All { get { return values; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print("log: " + message); }
	}

	public static class Handheld
	{
		public static void Vibrate() { Engine.Print("vibrate"); }
	}

	public sealed class GUILayoutOption { }

	// OnGUI buttons: Button is true for the label the host presses, on the next frame's OnGUI.
	public static class GUILayout
	{
		static string pressed;
		static readonly List<string> drawn = new List<string>();
		static List<string> shown = new List<string>();
		public static IList<string> Shown { get { return shown; } }

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			drawn.Add("[" + text + "]");
			return text == pressed;
		}
		public static void Label(string text, params GUILayoutOption[] options) { drawn.Add(text); }
		/// <summary>
		/// The size is ignored and the option changes nothing, unlike Unity, where it sets the
		/// control's height or width.
		/// </summary>
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }

		public static void Press(string label) { pressed = label; }
		internal static void BeginFrame() { drawn.Clear(); }
		internal static void EndFrame()
		{
			shown = new List<string>(drawn);
			pressed = null;
		}
	}
}
