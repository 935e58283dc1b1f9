// Stand-in for the Unity components the game uses: Collider (a plain box for trigger overlaps), Camera,
// AudioSource, Animation, Renderer, MeshRenderer, Material, LensFlare and ParticleSystem. Nothing is
// drawn or heard; sounds that start are printed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		static int nextId;
		[NonSerialized] internal readonly int id = ++nextId;
		public bool enabled = true;
		public Vector3 center;
		public Vector3 size = Vector3.one;

		[NonSerialized] Vector3 mid, half;
		[NonSerialized] internal Transform root;

		// The world box, once a frame.
		internal void Measure()
		{
			root = transform.root;
			mid = transform.TransformPoint(center);
			Vector3 s = Vector3.Scale(size, transform.lossyScale) * 0.5f;
			half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
		}
		internal bool Overlaps(Collider o)
		{
			// Axis-aligned boxes that ignore rotation, unlike Unity's oriented box.
			return Math.Abs(mid.x - o.mid.x) <= half.x + o.half.x && Math.Abs(mid.y - o.mid.y) <= half.y + o.half.y && Math.Abs(mid.z - o.mid.z) <= half.z + o.half.z;
		}
	}

	public class BoxCollider : Collider { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);

		// The enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.objects)
				{
					if (g.destroyed || g.tag != "MainCamera" || !g.activeInHierarchy) continue;
					Camera c = g.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		// A plain perspective projection; z is the depth in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float f = (Screen.height * 0.5f) / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f);
			float z = Math.Abs(l.z) < 1e-5f ? 1e-5f : l.z;
			return new Vector3(Screen.width * 0.5f + l.x * f / z, Screen.height * 0.5f + l.y * f / z, l.z);
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool playOnAwake;
		[NonSerialized] public bool isPlaying;
		/// <summary>
		/// isPlaying stays true until Stop, where Unity clears it when the clip ends.
		/// </summary>
		public void Play()
		{
			isPlaying = true;
			Engine.Print("sound: " + name + " (volume " + volume + ")");
		}
		public void Stop() { isPlaying = false; }
	}

	public class Animation : Behaviour
	{
		[NonSerialized] string clip;
		public bool isPlaying { get { return clip != null; } }
		/// <summary>
		/// The clip never ends by itself here, unlike Unity.
		/// </summary>
		public bool Play(string animation) { clip = animation; return true; }
		public bool IsPlaying(string name) { return clip == name; }
		public void Stop() { clip = null; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Material(string name) { this.name = name; }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.white; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { Vector2 v; return offsets.TryGetValue(propertyName, out v) ? v : new Vector2(0, 0); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		[NonSerialized] Material own;
		// Like Unity, the first read gives this renderer a material of its own.
		public Material material
		{
			get { if (own == null) own = new Material(name); return own; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class LensFlare : Behaviour
	{
		public float brightness = 1f;
	}

	public class ParticleSystem : Component
	{
		public float duration = 1f;
		[NonSerialized] readonly double born = Engine.time;
		/// <summary>
		/// withChildren is ignored; life is only elapsed time against duration.
		/// </summary>
		public bool IsAlive(bool withChildren) { return Engine.time - born < duration; }
	}
}
