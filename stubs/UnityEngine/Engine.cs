// Stand-in for the Unity engine's player loop, the host's part (not an engine API): Engine.Run
// drives frames of 0.02 s of game time, Engine.Reset clears everything for the next test.
// Per frame: Start, FixedUpdate, the physics step, Update, due Invokes and coroutines,
// visibility, then the frame's destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		// The host's view of the live objects.
		public static IReadOnlyList<GameObject> Objects { get { return objects; } }
		internal static readonly List<Pending> invokes = new List<Pending>();
		static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
		static List<Action> later = new List<Action>();
		internal static readonly List<Action> onFrame = new List<Action>();
		internal static bool loadPending;
		static int frame;

		internal class Pending
		{
			public readonly MonoBehaviour target;
			public readonly string method;
			public readonly float at;
			public Pending(MonoBehaviour target, string method, float at) { this.target = target; this.method = method; this.at = at; }
		}

		public class Routine
		{
			internal string name;
			internal IEnumerator body;
			internal float resumeAt;
			internal int resumeFrame;
		}

		// Runs frames until the given seconds of game time have passed.
		public static void Run(float seconds)
		{
			for (int i = 0, n = (int)Math.Round(seconds / FrameTime); i < n; i++) Frame();
		}

		// Times are sums of frames: a small margin keeps their rounding from costing a frame.
		static bool Due(float at) { return at <= Time.time + 0.001f; }

		// What a script hands to a later frame, as a Java callback arrives.
		internal static void Later(Action action) { later.Add(action); }

		static IEnumerable<MonoBehaviour> Running()
		{
			return objects.ToArray().SelectMany(o => o.components.ToArray()).OfType<MonoBehaviour>().Where(m => m.isRunning && m.awoken);
		}

		static void Frame()
		{
			// Every frame here is a fixed 0.02 s times timeScale, whereas Unity's deltaTime
			// follows the real frame time.
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			frame++;
			Input.NextFrame();
			List<Action> answers = later;
			later = new List<Action>();
			foreach (MonoBehaviour m in Running().Where(m => !m.started).ToList())
			{
				m.started = true;
				m.Call("Start", null);
			}
			// FixedUpdate runs exactly once a frame, before the physics step; Unity runs it zero
			// or more times a frame on its own fixed timestep.
			foreach (MonoBehaviour m in Running()) m.Call("FixedUpdate", null);
			Physics2D.Step(Time.deltaTime);
			foreach (MonoBehaviour m in Running()) if (m.started) m.Call("Update", null);
			foreach (Action a in onFrame.ToArray()) a();
			foreach (Action a in answers) a();
			foreach (Pending p in invokes.Where(p => Due(p.at)).ToList())
			{
				invokes.Remove(p);
				if (!p.target.destroyed) p.target.Call(p.method, null);
			}
			foreach (MonoBehaviour m in Running())
				foreach (Routine r in m.routines.Where(r => r.resumeFrame <= frame && Due(r.resumeAt)).ToList())
					if (m.routines.Contains(r)) Step(m, r);
			Renderer.UpdateVisibility();
			EndOfFrame();
		}

		internal static Routine Start(MonoBehaviour m, IEnumerator body, string name)
		{
			Routine r = new Routine { name = name, body = body };
			m.routines.Add(r);
			Step(m, r);
			return r;
		}

		static void Step(MonoBehaviour m, Routine r)
		{
			if (!r.body.MoveNext()) { m.routines.Remove(r); return; }
			// Only WaitForSeconds delays a routine. Any other yielded value, a nested coroutine
			// included, resumes it on the next frame, whereas Unity waits for a yielded coroutine
			// to finish.
			r.resumeAt = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
			r.resumeFrame = frame + 1;
		}

		internal static void DestroyLater(Object obj, float t)
		{
			if (!(obj is null)) destroys.Add((obj, Time.time + t));
		}

		static void EndOfFrame()
		{
			foreach (var d in destroys.Where(d => Due(d.at)).ToList())
			{
				destroys.Remove(d);
				DestroyNow(d.obj);
			}
			if (loadPending)
			{
				loadPending = false;
				foreach (GameObject o in objects.Where(o => o.transform.parent is null && !o.keepOnLoad).ToList()) DestroyNow(o);
			}
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				bool was = go.activeInHierarchy;
				foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToList()) Remove(c, was);
				go.transform.parent?.children.Remove(go.transform);
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Component c) Remove(c, c.gameObject.activeInHierarchy);
		}

		static void Remove(Component c, bool wasActive)
		{
			if (c is MonoBehaviour m && m.awoken)
			{
				if (wasActive && m.enabled) m.Call("OnDisable", null);
				m.Call("OnDestroy", null);
				m.routines.Clear();
			}
			invokes.RemoveAll(p => p.target == c);
			c.destroyed = true;
			if (!(c is Transform)) c.gameObject.components.Remove(c);
		}

		// Awake once, then OnEnable, for a behaviour whose object is active in the hierarchy.
		internal static void Activate(Component c)
		{
			if (!(c is MonoBehaviour m) || m.destroyed) return;
			if (!m.awoken)
			{
				m.awoken = true;
				m.Call("Awake", null);
			}
			if (m.enabled && m.gameObject.activeInHierarchy) m.Call("OnEnable", null);
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			if (go.activeInHierarchy == was) return;
			foreach (GameObject o in Tree(go).ToList())
				foreach (Component c in o.components.ToList())
				{
					if (was && c is MonoBehaviour m && m.awoken)
					{
						if (m.enabled) m.Call("OnDisable", null);
						m.routines.Clear();
					}
					else if (!was) Activate(c);
				}
		}

		static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.children.ToList())
				if (child.gameObject.active)
					foreach (GameObject o in Tree(child.gameObject)) yield return o;
		}

		// Copies a GameObject with its children and components; references into the original's
		// hierarchy are pointed at the copy.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			foreach (var pair in map.Where(p => p.Key is Component).ToList()) CopyFields(pair.Key, pair.Value, map);
			copy.transform.localPosition = position ?? source.transform.position;
			copy.transform.localRotation = rotation ?? source.transform.rotation;
			copy.active = source.active;
			if (copy.activeInHierarchy) foreach (GameObject o in Tree(copy).ToList()) foreach (Component c in o.components.ToList()) Activate(c);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(parent is null ? source.name + "(Clone)" : source.name) { tag = source.tag, layer = source.layer, active = parent is null ? false : source.active };
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null) { copy.transform.parent = parent; }
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component cc = (Component)Activator.CreateInstance(c.GetType());
				cc.Attach(copy);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			// Private fields are copied too, whereas Unity's Instantiate copies only serialized
			// fields and leaves the rest at their defaults. A List field here is shared with the
			// original, whereas Unity gives the copy its own list.
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					object v = f.GetValue(from);
					if (v is Array a)
					{
						Array b = (Array)a.Clone();
						for (int i = 0; i < b.Length; i++) b.SetValue(Remap(b.GetValue(i), map), i);
						v = b;
					}
					f.SetValue(to, Remap(v, map));
				}
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			return v is Object o && map.TryGetValue(o, out Object copy) ? copy : v;
		}

		// Destroys everything and sets time to 0, with the stand-ins' own state.
		public static void Reset()
		{
			foreach (GameObject o in objects.Where(o => o.transform.parent is null).ToList()) DestroyNow(o);
			objects.Clear();
			invokes.Clear();
			destroys.Clear();
			later.Clear();
			onFrame.Clear();
			loadPending = false;
			Application.loadedLevelName = "";
			Time.time = 0;
			Time.timeScale = 1;
			Input.NextFrame();
			Input.NextFrame();
			EasyTouch.Reset();
			Physics2D.contacts.Clear();
			UnityEngine.Advertisements.Advertisement.Reset();
			com.chikad.Action.Reset();
		}
	}
}
