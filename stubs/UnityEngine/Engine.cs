// Stand-in for the Unity player's frame loop (not a Unity API; host/ and the tests call it, the game never does):
// Awake on add, OnEnable/OnDisable on activation, Start before the first Update, Update, LateUpdate,
// coroutines, Destroy at the end of the frame or after its delay, OnDestroy, OnApplicationQuit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<(Object obj, float time)> s_Destroys = new List<(Object, float)>();

		/// <summary>While true, new GameObjects are assets (prefabs): outside the scene, they get no messages.</summary>
		public static bool BuildingAssets;
		/// <summary>Exceptions thrown by the game's handlers (Unity logs them and goes on).</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		public static int frameCount { get; private set; }

		internal static void Register(GameObject go) { s_Objects.Add(go); }
		internal static void RegisterBehaviour(MonoBehaviour mb) { s_Behaviours.Add(mb); }
		internal static IEnumerable<GameObject> SceneObjects() { return s_Objects.Where(g => !g.m_IsAsset && !g.m_Destroyed).ToArray(); }
		/// <summary>Every live object of the scene, in creation order.</summary>
		public static GameObject[] AllObjects() { return SceneObjects().ToArray(); }

		internal static void Report(Exception e)
		{
			Errors.Add(e);
			Console.Error.WriteLine("Exception: " + e);
		}

		internal static void Awaken(Component c)
		{
			if (c.m_Awoken || c.m_Destroyed) return;
			c.m_Awoken = true;
			Messages.Call(c, "Awake");
			if (c is Behaviour b && b.m_Enabled && c.gameObject.activeInHierarchy && !c.m_Destroyed) Messages.Call(c, "OnEnable");
		}

		internal static void ActivationChanged(GameObject go, bool active)
		{
			var all = new List<GameObject>();
			Walk(go.transform, all);
			foreach (GameObject g in all)
			{
				if (active && !g.activeInHierarchy) continue;
				foreach (Component c in g.m_Components.ToArray())
				{
					if (c.m_Destroyed) continue;
					if (active)
					{
						if (!c.m_Awoken) Awaken(c);
						else if (c is Behaviour b && b.m_Enabled) Messages.Call(c, "OnEnable");
					}
					else if (c.m_Awoken)
					{
						if (c is Behaviour b && b.m_Enabled) Messages.Call(c, "OnDisable");
						if (c is MonoBehaviour mb) mb.StopAllCoroutines();
					}
				}
			}
		}
		static void Walk(Transform t, List<GameObject> list)
		{
			list.Add(t.gameObject);
			foreach (Transform c in t.m_Children.ToArray()) Walk(c, list);
		}

		static bool Runs(MonoBehaviour mb) { return !mb.m_Destroyed && mb.m_Enabled && mb.m_Awoken && mb.gameObject.activeInHierarchy; }

		/// <summary>Runs one frame of dt seconds (scaled by Time.timeScale for the game).</summary>
		public static void Tick(float dt)
		{
			frameCount++;
			Time.Advance(dt);
			// A frame here runs Start, Update, coroutines and LateUpdate only; Unity's player loop
			// also sends FixedUpdate and steps physics, which never happens in this loop.
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (Runs(mb) && !mb.m_Started) { mb.m_Started = true; Messages.Call(mb, "Start"); }
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (Runs(mb) && mb.m_Started) Messages.Call(mb, "Update");
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (mb.m_Destroyed || !mb.gameObject.activeInHierarchy) continue;
				foreach (Coroutine c in mb.m_Coroutines.ToArray()) if (c.Ready()) c.Step();
			}
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (Runs(mb) && mb.m_Started) Messages.Call(mb, "LateUpdate");
			EndOfFrame();
		}

		/// <summary>Runs frames of 1/fps seconds until the given time has passed.</summary>
		public static void Run(float seconds, int fps = 30)
		{
			int frames = (int)Math.Round(seconds * fps);
			for (int i = 0; i < frames; i++) Tick(1f / fps);
		}

		internal static void ScheduleDestroy(Object obj, float t) { s_Destroys.Add((obj, Time.time + t)); }

		static void EndOfFrame()
		{
			foreach (var d in s_Destroys.ToArray())
			{
				if (d.time > Time.time + 1e-5f) continue;
				s_Destroys.Remove(d);
				DestroyNow(d.obj);
			}
			s_Objects.RemoveAll(g => g.m_Destroyed);
			s_Behaviours.RemoveAll(b => b.m_Destroyed);
		}

		/// <summary>Every OnDisable and OnDestroy of the hierarchy runs while its objects can still be reached; then all are gone.</summary>
		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			if (obj is Component one && !(one is Transform))
			{
				Dispose(new[] { one });
				one.gameObject.m_Components.Remove(one);
				return;
			}
			// Destroying a Transform here destroys its whole GameObject; Unity refuses to destroy
			// a Transform and logs an error instead.
			GameObject go = obj is GameObject g ? g : obj is Transform t ? t.gameObject : null;
			if (go == null) { obj.m_Destroyed = true; return; }
			var all = new List<GameObject>();
			Walk(go.transform, all);
			Dispose(all.SelectMany(x => x.m_Components).ToArray());
			foreach (GameObject x in all) x.m_Destroyed = true;
			if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
		}
		static void Dispose(Component[] components)
		{
			foreach (Component c in components)
				if (!c.m_Destroyed && c.m_Awoken && c.gameObject.activeInHierarchy && c is Behaviour b && b.m_Enabled) Messages.Call(c, "OnDisable");
			foreach (Component c in components)
				if (!c.m_Destroyed && c.m_Awoken && !(c is Transform)) Messages.Call(c, "OnDestroy");
			foreach (Component c in components)
			{
				if (c is MonoBehaviour mb) mb.StopAllCoroutines();
				c.m_Destroyed = true;
			}
		}

		/// <summary>Unity's quit: OnApplicationQuit to every behaviour, then PlayerPrefs are written.</summary>
		public static void Quit()
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray()) if (!mb.m_Destroyed && mb.m_Awoken) Messages.Call(mb, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		/// <summary>Forgets the whole scene and the registered assets: a fresh start for the next scene.</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_Objects.ToArray()) { go.m_Destroyed = true; foreach (Component c in go.m_Components) c.m_Destroyed = true; }
			s_Objects.Clear();
			s_Behaviours.Clear();
			s_Destroys.Clear();
			Errors.Clear();
			Resources.Clear();
			Time.Reset();
			BuildingAssets = false;
			frameCount = 0;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		readonly MonoBehaviour m_Owner;
		readonly Stack<IEnumerator> m_Routines = new Stack<IEnumerator>();
		internal readonly string m_Name;
		internal bool m_Done;
		int m_LastFrame = -1;
		float m_WakeTime;
		object m_Wait;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			m_Owner = owner; m_Routines.Push(routine); m_Name = name;
		}

		internal bool Ready()
		{
			if (m_Done || m_LastFrame == Engine.frameCount) return false;
			if (m_Wait is WaitForSeconds) return Time.time + 1e-5f >= m_WakeTime;
			if (m_Wait is WWW www) return www.isDone;
			if (m_Wait is Coroutine c) return c.m_Done;
			return true;
		}

		internal void Step()
		{
			m_LastFrame = Engine.frameCount;
			while (!m_Done)
			{
				IEnumerator r = m_Routines.Peek();
				bool more;
				try { more = r.MoveNext(); }
				catch (Exception e) { Engine.Report(e); Stop(); return; }
				if (!more)
				{
					m_Routines.Pop();
					if (m_Routines.Count == 0) Stop();
					continue;
				}
				m_Wait = r.Current;
				if (m_Wait is IEnumerator nested) { m_Routines.Push(nested); continue; }
				if (m_Wait is WaitForSeconds w) m_WakeTime = Time.time + w.m_Seconds;
				return;
			}
		}

		internal void Stop()
		{
			m_Done = true;
			m_Owner.m_Coroutines.Remove(this);
		}
	}

	/// <summary>Instantiate: clones a hierarchy with each component's serialized fields, references into the clone remapped.</summary>
	internal static class Cloner
	{
		internal static GameObject Clone(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			bool assets = Engine.BuildingAssets;
			Engine.BuildingAssets = false;
			GameObject clone;
			try { clone = CloneTree(original, null, map); }
			finally { Engine.BuildingAssets = assets; }
			clone.name = original.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
			if (clone.activeInHierarchy) Engine.ActivationChanged(clone, true);
			return clone;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name);
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.isStatic = src.isStatic;
			go.tag = src.tag;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.m_Parent = parent;
			if (parent != null) parent.m_Children.Add(go.transform);
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.m_Children.ToArray())
				if (!child.m_Destroyed) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static bool EngineField(FieldInfo f)
		{
			Type d = f.DeclaringType;
			if (d == typeof(Object) || d == typeof(Component) || d == typeof(MonoBehaviour)) return true;
			if (d == typeof(Transform)) return f.FieldType == typeof(Transform) || f.FieldType == typeof(List<Transform>);
			return false;
		}

		/// <summary>Unity serializes public fields and [SerializeField] ones; the stand-ins' own state is copied whole.</summary>
		static bool Serialized(FieldInfo f, bool standIn)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
			if (standIn) return true;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				bool standIn = t.Assembly == typeof(Engine).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (EngineField(f) || !Serialized(f, standIn)) continue;
					if (!standIn && !Serializable(f.FieldType)) continue;
					f.SetValue(dst, Copy(f.GetValue(src), map));
				}
			}
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.IsValueType && t.Assembly == typeof(Engine).Assembly) return true;
			return t.IsSerializable && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t);
		}

		static object Copy(object v, Dictionary<Object, Object> map)
		{
			// A null value stays null in the copy; Unity's serializer instead fills a null field
			// of a [Serializable] class type with a new instance when it copies an object.
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
			if (v is Array a)
			{
				var copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Copy(a.GetValue(i), map), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)v) list.Add(Copy(item, map));
				return list;
			}
			if (t.IsSerializable && !(v is Delegate) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				object copy = Activator.CreateInstance(t, true);
				CopyFields(v, copy, map);
				return copy;
			}
			return v;
		}
	}
}
