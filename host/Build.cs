// Helpers for the scene loaders: what a scene file would hold, as placeholder objects with no art.
using System;
using UnityEngine;

public static class Build
{
	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	public static T Add<T>(GameObject g) where T : Component { return g.AddComponent<T>(); }

	public static GameObject Inactive(GameObject g) { g.SetActive(false); return g; }

	public static UILabel Label(string name, GameObject parent) { return Add<UILabel>(Obj(name, parent)); }

	public static UIFilledSprite Fill(string name, GameObject parent) { return Add<UIFilledSprite>(Obj(name, parent)); }

	// A background track or sound effect: an object with an AudioSource.
	public static GameObject Sound(string name, GameObject parent)
	{
		GameObject g = Obj(name, parent);
		Add<AudioSource>(g);
		return g;
	}

	// A button's click sound.
	public static GameObject Button(string name, GameObject parent)
	{
		GameObject g = Obj(name, parent);
		Add<UIButtonSound>(g);
		return g;
	}

	// Buttons with their click sounds, named after the messages they send.
	public static GameObject[] Buttons(GameObject parent, params string[] names)
	{
		GameObject[] buttons = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++) buttons[i] = Button(names[i], parent);
		return buttons;
	}

	public static Collider Box(GameObject g, float sx, float sy, float sz)
	{
		Collider c = Add<BoxCollider>(g);
		c.size = new Vector3(sx, sy, sz);
		return c;
	}

	// Pivots pivot01..pivotNN evenly along +z from 0 to length, offset sideways by x.
	public static GameObject Pivots(string name, GameObject road, int count, float length, float x = 0)
	{
		GameObject points = Obj(name, road);
		for (int i = 0; i < count; i++)
			Obj("pivot" + string.Format("{0:D2}", i + 1), points, x, 0, length * i / (count - 1));
		return points;
	}

	// A straight road piece along +z, with its "kaishi" start and "end" marks.
	public static GameObject Road(string name, float length)
	{
		GameObject road = Obj(name);
		Obj("kaishi", road);
		Obj("end", road, 0, 0, length);
		return road;
	}

	public static GameObject Prefab(GameObject g) { return Engine.MakePrefab(g); }
}
