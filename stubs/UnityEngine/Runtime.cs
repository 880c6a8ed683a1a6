// Stand-in for the Unity engine's run-time services (Time, Input, Application, PlayerPrefs, Debug,
// LayerMask, Screen, Camera, renderers and visibility, Animator, AudioSource, WaitForSeconds):
// plain, only the members that src/, the example and the tests call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float timeScale { get; set; } = 1;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		static HashSet<KeyCode> now = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return now.Contains(key); }
		// The stand-in's own: the key counts as pressed during the next frame.
		public static void PressKey(KeyCode key) { next.Add(key); }
		internal static void NextFrame()
		{
			now = next;
			next = new HashSet<KeyCode>();
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static event Action quitting;
		// Scenes are not written: the name is set, and at the end of the frame the objects not kept
		// with DontDestroyOnLoad are gone, as the old scene would be.
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Engine.loadPending = true;
		}
		public static void Quit() { quitting?.Invoke(); }
		public static void OpenURL(string url) { Debug.Log(url); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class LayerMask
	{
		static readonly string[] names = { "ground", "Player", "Enemy", "invi", "bulletEnemy" };
		public static int NameToLayer(string name)
		{
			int i = Array.IndexOf(names, name);
			return i < 0 ? -1 : 8 + i;
		}
		// A body on invi touches only the ground and obstacle layers 8 and 13 to 15.
		internal static bool Touch(int a, int b) { return (a != 11 || Solid(b)) && (b != 11 || Solid(a)); }
		static bool Solid(int layer) { return layer == 8 || (layer >= 13 && layer <= 15); }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 3.6f;
		public float aspect = 16 / 9f;

		public static Camera main
		{
			get
			{
				foreach (GameObject o in Engine.objects)
					if (o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera>() is Camera c) return c;
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect, c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
		}

		internal bool Sees(Vector3 p)
		{
			Vector3 c = transform.position;
			return Math.Abs(p.x - c.x) <= orthographicSize * aspect && Math.Abs(p.y - c.y) <= orthographicSize;
		}
	}

	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		[NonSerialized] bool visible;

		// Sends OnBecameVisible or OnBecameInvisible to a renderer's object when its view state changes.
		internal static void UpdateVisibility()
		{
			Camera cam = Camera.main;
			foreach (GameObject o in Engine.objects.ToArray())
				foreach (Component c in o.components.ToArray())
				{
					if (!(c is Renderer r) || r.destroyed) continue;
					bool now = r.enabled && o.activeInHierarchy && cam != null && cam.Sees(o.transform.position);
					if (now == r.visible) continue;
					r.visible = now;
					if (o.activeInHierarchy) o.SendMessage(now ? "OnBecameVisible" : "OnBecameInvisible");
				}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) { return state == name; }
	}

	// No clips: Play only records the state; animation events are the host's, sent with SendMessage.
	public class Animator : Behaviour
	{
		[NonSerialized] string state = "";
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { state = state }; }
	}

	// A device: nothing is heard.
	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
