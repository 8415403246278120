// Stand-in for Unity's built-in components: Camera, Collider/BoxCollider, Rigidbody (settings only, no simulation),
// Animation (clip and per-clip speed, no playback), AudioSource (records and prints play/stop/pause),
// and Physics.Raycast against the enabled BoxColliders of active objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// The class has no members here, while Unity's Camera carries projection, viewport and other
	/// settings.
	/// </summary>
	public sealed class Camera : Behaviour { }

	public class Collider : Component
	{
		internal bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		public bool isTrigger { get; set; }
	}

	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
		FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}
	public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic }

	public sealed class Rigidbody : Component
	{
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public RigidbodyConstraints constraints { get; set; }
		public CollisionDetectionMode collisionDetectionMode { get; set; }
	}

	public sealed class AnimationClip : Object { }
	public sealed class AnimationState
	{
		public float speed { get; set; } = 1f;
	}

	public sealed class Animation : Behaviour
	{
		Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		public AnimationClip clip { get; set; }
		public AnimationState this[string name]
		{
			get
			{
				// An unknown clip name gets a new state with speed 1 here; Unity's Animation
				// indexer returns null for a name it has no clip for.
				if (!m_States.TryGetValue(name, out AnimationState s)) m_States[name] = s = new AnimationState();
				return s;
			}
		}
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }
		public bool isPaused { get; private set; }
		string ClipName { get { return clip != null ? clip.name : "(none)"; } }
		public void Play() { isPlaying = true; isPaused = false; Console.WriteLine("Sound: play " + ClipName); }
		public void Stop() { isPlaying = false; isPaused = false; Console.WriteLine("Sound: stop " + ClipName); }
		/// <summary>
		/// isPlaying stays true while the source is paused here; in Unity it reads false once the
		/// source is paused.
		/// </summary>
		public void Pause() { isPaused = true; Console.WriteLine("Sound: pause " + ClipName); }
		public void UnPause() { if (!isPaused) return; isPaused = false; Console.WriteLine("Sound: resume " + ClipName); }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		/// <summary>The nearest enabled BoxCollider of an active object along the ray; a box holding the origin (or touched by it) is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float len = direction.magnitude;
			if (len == 0f) return false;
			Vector3 dir = direction / len;
			float best = float.MaxValue;
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				// Only BoxCollider components are tested here, while Unity's Raycast hits
				// colliders of every shape.
				foreach (BoxCollider box in go.GetComponents<BoxCollider>())
				{
					if (!box.m_Enabled) continue;
					// The box is taken as axis-aligned in world space: the transform's rotation is
					// not applied, whereas Unity tests the rotated box.
					Vector3 scale = box.transform.lossyScale;
					Vector3 c = box.transform.position + Vector3.Scale(scale, box.center);
					Vector3 half = Vector3.Scale(scale, box.size) * 0.5f;
					half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
					if (Inside(origin, c, half)) continue;
					if (Slab(origin, dir, c, half, out float t) && t <= distance && t < best)
					{
						best = t;
						hitInfo = new RaycastHit { point = origin + dir * t, distance = t, collider = box };
					}
				}
			}
			return best != float.MaxValue;
		}

		static bool Inside(Vector3 p, Vector3 c, Vector3 h)
		{
			return Math.Abs(p.x - c.x) <= h.x && Math.Abs(p.y - c.y) <= h.y && Math.Abs(p.z - c.z) <= h.z;
		}

		static bool Slab(Vector3 o, Vector3 d, Vector3 c, Vector3 h, out float tHit)
		{
			float tMin = 0f, tMax = float.MaxValue;
			float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, cc = { c.x, c.y, c.z }, hh = { h.x, h.y, h.z };
			tHit = 0f;
			for (int i = 0; i < 3; i++)
			{
				float min = cc[i] - hh[i], max = cc[i] + hh[i];
				if (Math.Abs(dd[i]) < 1e-9f)
				{
					if (oo[i] < min || oo[i] > max) return false;
					continue;
				}
				float t1 = (min - oo[i]) / dd[i], t2 = (max - oo[i]) / dd[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				tMin = Math.Max(tMin, t1);
				tMax = Math.Min(tMax, t2);
				if (tMin > tMax) return false;
			}
			tHit = tMin;
			return true;
		}
	}
}
