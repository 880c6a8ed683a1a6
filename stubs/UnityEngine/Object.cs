// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour): a plain host, only the members that src/, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;
		internal bool keepOnLoad;

		public virtual string name { get { return _name; } set { _name = value; } }

		// A destroyed Object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { Engine.DestroyLater(obj, t); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			go.keepOnLoad = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone(original, position, rotation);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.Attach(this);
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == active) return;
			bool was = activeInHierarchy;
			active = value;
			Engine.ActiveChanged(this, was);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.Attach(this);
			if (activeInHierarchy) Engine.Activate(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t && !c.destroyed) return t;
			return default(T);
		}

		// Calls the method of that name on every MonoBehaviour of this object that has it.
		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		/// <summary>
		/// Unity's SendMessage by default logs an error when no component on the object has the
		/// method. This stub then does nothing.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour m) m.Call(methodName, value);
		}
	}

	public class Component : Object
	{
		GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }

		internal void Attach(GameObject go)
		{
			owner = go;
			go.components.Add(this);
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		[NonSerialized] internal bool awoken, started;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (awoken && gameObject.activeInHierarchy) (this as MonoBehaviour)?.Call(value ? "OnEnable" : "OnDisable", null);
			}
		}
		internal bool isRunning { get { return _enabled && !destroyed && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal readonly List<Engine.Routine> routines = new List<Engine.Routine>();

		internal static MethodInfo Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				m = t.GetMethod(name, flags | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m == null)
					foreach (MethodInfo candidate in t.GetMethods(flags | BindingFlags.DeclaredOnly))
						if (candidate.Name == name && candidate.GetParameters().Length == 1) m = candidate;
			}
			return methods[(type, name)] = m;
		}

		// Runs a message by reflection, at any access level; a method that takes one argument gets the value.
		internal object Call(string name, object value)
		{
			MethodInfo m = Find(GetType(), name);
			if (m == null) return null;
			try { return m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { throw e.InnerException; }
		}

		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Pending(this, methodName, Time.time + time)); }

		public Engine.Routine StartCoroutine(IEnumerator routine) { return Engine.Start(this, routine, null); }
		public Engine.Routine StartCoroutine(string methodName)
		{
			return Engine.Start(this, (IEnumerator)Call(methodName, null), methodName);
		}
		public void StopCoroutine(string methodName) { routines.RemoveAll(r => r.name == methodName); }
	}
}
