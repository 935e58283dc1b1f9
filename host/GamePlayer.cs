// The Unity player's part: registers the scenes, runs the frame loop at a fixed step and turns the typed
// commands into taps, swipes, keys, tilts and button presses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Holds no state of its own: the constructor leaves the game in the beginOption scene, and each
/// later call works on the shared Engine, Input and PlayerPrefs statics.
/// </summary>
public class GamePlayer
{
	public const float FrameStep = 0.02f;

	public GamePlayer(string prefsFile)
	{
		Engine.Reset();
		PlayerPrefs.UseFile(prefsFile);
		Scenes.RegisterAll();
		Engine.LoadScene("beginOption");
	}

	public void Run(float seconds)
	{
		// Whole 0.02 s frames, at least one: 1 s gives 50 frames, 0.03 s gives 1.5, which
		// Math.Round takes to the even 2, and 0.01 s gives 0, raised to 1. The loop stops early
		// once the game asks to quit.
		int frames = Mathf.Max(1, (int)Math.Round(seconds / FrameStep));
		for (int i = 0; i < frames && !Engine.QuitRequested; i++) Engine.Step(FrameStep);
	}

	// One command; false once the game has quit.
	public bool Execute(string line)
	{
		// Words are split on spaces. A command missing its argument throws
		// IndexOutOfRangeException to the caller.
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		switch (w[0])
		{
			case "load": Engine.LoadScene(w[1]); break;
			case "run": Run(Num(w[1])); break;
			case "click": Click(w[1]); break;
			// The label is everything after "gui", so it may contain spaces. One frame is stepped
			// so the press is handled at once.
			case "gui": GUILayout.Press(line.Trim().Substring(4).Trim()); Engine.Step(FrameStep); break;
			case "key": Input.SetKey(w[1], w[2] == "down"); break;
			case "axis": Input.SetAxis("Horizontal", Num(w[1])); break;
			case "touch":
				if (w[1] == "none") Input.ClearTouches();
				else Input.SetTouch((TouchPhase)Enum.Parse(typeof(TouchPhase), w[1], true), Num(w[2]), Num(w[3]));
				break;
			case "tilt": Input.acceleration = new Vector3(0, Num(w[1]), 0); break;
			case "steer": PlayerController.instance.playerControllerMode = w[1] == "touch"; break;
			case "platform": Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), w[1], true); break;
			case "show": Show.Screen(); break;
			case "prefs":
				// Drops the first two characters of each stored key.
				foreach (KeyValuePair<string, string> kv in PlayerPrefs.All) Engine.Print(kv.Key.Substring(2) + " = " + kv.Value);
				break;
			case "quit": return false;
			default: Engine.Print("unknown command: " + w[0]); break;
		}
		// False when this command made the game quit.
		return !Engine.QuitRequested;
	}

	/// <summary>
	/// Invariant culture, so "0.5" parses the same under any locale.
	/// </summary>
	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// As an NGUI button's message: the public method of the scene's component that has it.
	public static void Click(string method)
	{
		foreach (GameObject g in Engine.SceneObjects)
		{
			if (!g.activeInHierarchy) continue;
			foreach (MonoBehaviour b in Show.Scripts(g))
			{
				// Only public instance methods with no parameters match.
				MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
				if (m == null) continue;
				try { m.Invoke(b, null); }
				catch (TargetInvocationException e)
				{
					Engine.Errors.Add(method + ": " + e.InnerException);
					Engine.Print("exception in " + method + ": " + e.InnerException.Message);
				}
				// Only the first script with the method is called, even when it threw.
				return;
			}
		}
		Engine.Print("no button calls " + method);
	}
}
