// Prints what the screen holds: the active labels and fills, which panels are on, OnGUI buttons, and in
// the race the car, the road pieces, the enemies, and the coins and power-ups near the car.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Show
{
	/// <summary>
	/// Yields only MonoBehaviours from the assembly that defines GameController, which leaves out
	/// engine components such as UILabel or Camera when they come from another assembly.
	/// </summary>
	public static IEnumerable<MonoBehaviour> Scripts(GameObject g)
	{
		foreach (Component c in g.GetComponents())
			if (c is MonoBehaviour && c.GetType().Assembly == typeof(GameController).Assembly) yield return (MonoBehaviour)c;
	}

	/// <summary>
	/// At most two decimals with a point separator: 0.333 prints 0.33, 0.5 prints 0.5 and 1 prints
	/// 1.
	/// </summary>
	static string F(float f) { return f.ToString("0.##", CultureInfo.InvariantCulture); }

	/// <summary>
	/// The output comes in a fixed order: scene name, then labels and fills, then panels, OnGUI
	/// items, the menu car, and the race.
	/// </summary>
	public static void Screen()
	{
		Engine.Print("scene " + Engine.CurrentScene);
		foreach (GameObject g in Engine.SceneObjects)
		{
			// Objects switched off themselves or through a parent are skipped, so hidden labels
			// don't print.
			if (!g.activeInHierarchy) continue;
			UILabel label = g.GetComponent<UILabel>();
			if (label != null) Engine.Print("  label " + g.name + ": " + label.text);
			UIFilledSprite fill = g.GetComponent<UIFilledSprite>();
			if (fill != null) Engine.Print("  fill " + g.name + ": " + F(fill.fillAmount));
		}
		foreach (GameObject g in Engine.SceneObjects)
			foreach (MonoBehaviour b in Scripts(g))
				if (b.GetType().Name.StartsWith("UI")) Panels(b);
		foreach (string item in GUILayout.Shown) Engine.Print("  gui " + item);
		// The menu car prints only when its instance exists, is active and has a spline; the name
		// shown is the parent of that spline object.
		if (PlayerController1.instance1 && PlayerController1.instance1.gameObject.activeInHierarchy && PlayerController1.instance1.naviSpline1)
			Engine.Print("  track car at " + PlayerController1.instance1.transform.position + " on " + PlayerController1.instance1.naviSpline1.transform.parent.name);
		// Race details print only once a race PlayerController instance exists.
		if (PlayerController.instance) Race();
	}

	// The GameObject fields of a UI script: panels and sprites, on or off.
	static void Panels(MonoBehaviour b)
	{
		List<string> parts = new List<string>();
		foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (f.FieldType != typeof(GameObject)) continue;
			GameObject g = (GameObject)f.GetValue(b);
			// Null or destroyed fields fail the check and are left out; on or off comes from
			// activeInHierarchy, so a panel under an inactive parent counts as off.
			if (g) parts.Add(f.Name + (g.activeInHierarchy ? " on" : " off"));
		}
		// A script with no set GameObject fields prints nothing.
		if (parts.Count > 0) Engine.Print("  " + b.GetType().Name + ": " + string.Join(", ", parts));
	}

	static void Race()
	{
		PlayerController p = PlayerController.instance;
		Engine.Print("  car " + p.selectCarId + " at " + p.tr.position + " speed " + F(p.naviAcceleration) + " lives " + p.playerBlood
			+ (p.naviSpline ? " on " + p.naviSpline.transform.parent.name : "") + " gamestate " + GameController.gameController.gamestate);
		if (RoadManager.roadManager && RoadManager.roadManager.Shelfiocation != null)
		{
			List<string> roads = new List<string>();
			// Road names print in list order, and destroyed entries are skipped.
			foreach (GameObject r in RoadManager.roadManager.Shelfiocation) if (r) roads.Add(r.name);
			Engine.Print("  roads: " + string.Join(" ", roads));
		}
		foreach (GameObject e in GameObject.FindGameObjectsWithTag("enemy"))
			Engine.Print("  enemy " + e.name + " at " + e.transform.position);
		foreach (string tag in new[] { "gold", "xijin", "chong", "wudi" })
		{
			int near = 0;
			foreach (GameObject g in GameObject.FindGameObjectsWithTag(tag))
				if (Vector3.Distance(g.transform.position, p.tr.position) < 150) near++;
			// Tags with no pick-up nearby print no line.
			if (near > 0) Engine.Print("  " + tag + " within 150: " + near);
		}
	}
}
