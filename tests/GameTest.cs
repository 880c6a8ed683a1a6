using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the host on a fresh engine: it builds the objects of a scene with Scene, gives
/// the player's input and runs frames.
/// </summary>
public abstract class GameTest : IDisposable {
	protected AudioControl audio;

	protected GameTest () {
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		AudioControl.enableSound = true;
		UnityEngine.Random.InitState(7);
		audio = Scene.Audio("menu", "Map1", "buuton", "changsung", "item", "lucden", "hetdan", "uzi", "luuno", "nuoc", "enemydie1", "enemydie2", "enemydie3", "enemydie4", "Playerdie", "otono", "maybaybay", "maybaythabom", "tankfire", "attackdao", "trungdan", "idle", "vo");
	}

	public void Dispose () {
		Engine.Reset();
	}

	protected PlayerControl player;
	protected cameraControl cam;

	/// <summary>
	/// Map1 as the scene holds it, after the weapon menu has left its slots (or the given ones).
	/// </summary>
	protected PlayerControl Map (params float[] slots) {
		cameraWeaponControl menu = On(Make<cameraWeaponControl>());
		Engine.Run(0.02f);
		if (slots.Length > 0) {
			cameraWeaponControl._gunOri = new List<float>(slots);
		}
		menu.Play();
		Engine.Run(0.02f);
		Scene.Pools();
		Scene.Ground(10, -1.5f, 40, 1);
		player = Scene.Player(new Vector3(0, -0.39f, 0));
		cam = Scene.Camera(player.gameObject, 2);
		On(Make<EasyTouch>());
		Engine.Run(0.1f);
		return player;
	}

	protected void Hold (Vector2 move, float seconds) {
		for (float t = 0; t < seconds; t += Engine.FrameTime) {
			player.gameObject.SendMessage("Move", move);
			Engine.Run(Engine.FrameTime);
		}
	}

	protected static bool State (Animator ani, string state) {
		return ani.GetCurrentAnimatorStateInfo(0).IsName(state);
	}

	/// <summary>
	/// A standing target of the given tag ("enemy", "obs" or "bay") with its script and collider.
	/// </summary>
	protected static T Target<T> (string tag, Vector3 pos, float hp) where T : MonoBehaviour, new() {
		GameObject go = Scene.Obj(tag, pos);
		go.tag = tag;
		go.layer = tag == "enemy" ? 10 : 14;
		Scene.Box(go, 0.2f, 1);
		SpriteRenderer ren = go.AddComponent<SpriteRenderer>();
		T t = go.AddComponent<T>();
		if (t is EnemyControl enemy) {
			enemy.hp = hp;
			enemy.effhit = Scene.Effect("efhitenemy");
			enemy.ren = new[] { ren };
		} else if (t is obsControl obs) {
			obs.hp = hp;
			obs.eff = Scene.Effect("efobs");
			obs._box = new[] { go.GetComponent<BoxCollider2D>() };
			obs.ren = new[] { ren };
			obs.item = new[] { Item<itemScoreControl>() };
		} else if (t is BayControl bay) {
			bay.hp = hp;
			bay._effhit = Scene.Effect("efhitbay");
			bay._effDestroy = Scene.Effect("efbay");
			bay.ren = new[] { ren };
			bay.item = new[] { Item<itemScoreControl>() };
		}
		return On(t);
	}

	/// <summary>
	/// An enemy on the Enemy layer as a scene holds it, standing ("dung"), still inactive: each public field of its script that takes an
	/// EnemyControl, a body, an animator, a renderer, colliders, origins or a bullet prefab is set.
	/// </summary>
	protected static T Enemy<T> (Vector3 pos, GameObject bullet = null) where T : MonoBehaviour, new() {
		EnemyControl enemy = Target<EnemyControl>("enemy", pos, 3);
		GameObject go = enemy.gameObject;
		go.SetActive(false);
		go.transform.position = pos;
		enemy.score = 10;
		Transform[] origins = new Transform[6];
		for (int i = 0; i < 6; i++) {
			origins[i] = Scene.Obj("origin" + i, pos + new Vector3(-0.5f, 0.1f * i, 0), go.transform).transform;
		}
		object[] parts = { enemy, Scene.Body(go), go.AddComponent<Animator>(), go.GetComponent<SpriteRenderer>(), origins,
			new[] { go.GetComponent<BoxCollider2D>(), Scene.Box(go, 0.5f, 0.3f), Scene.Box(go, 0.2f, 1) },
			bullet ?? Scene.EnemyBullet("bulletenemy", 2, false), "dung" };
		T t = go.AddComponent<T>();
		foreach (System.Reflection.FieldInfo f in typeof(T).GetFields()) {
			object part = parts.FirstOrDefault(p => f.FieldType.IsInstanceOfType(p));
			if (part != null) {
				f.SetValue(t, part);
			}
		}
		return t;
	}

	protected static GameObject Item<T> () where T : MonoBehaviour, new() {
		GameObject go = Scene.Prefab(typeof(T).Name, "game");
		go.AddComponent<T>();
		Scene.Box(go, 0.3f, 0.3f);
		Scene.Body(go).isKinematic = true;
		return go;
	}

	protected static int Active (string prefab) {
		return Engine.Objects.Count(o => o.name == prefab + "(Clone)" && o.activeSelf);
	}

	/// <summary>
	/// What the game writes to the log while it acts and the frames run.
	/// </summary>
	protected static string Log (float seconds, Action act) {
		TextWriter was = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		act();
		Engine.Run(seconds);
		Console.SetOut(was);
		return log.ToString();
	}

	protected static bool EscapeQuits () {
		bool quit = false;
		Action onQuit = () => quit = true;
		Application.quitting += onQuit;
		Input.PressKey(KeyCode.Escape);
		Engine.Run(0.02f);
		Application.quitting -= onQuit;
		return quit;
	}

	protected static Transform Shoot (string prefab, Vector3 from, Vector2 velocity) {
		Transform t = PathologicalGames.PoolManager.Pools["game"].Spawn(prefab);
		t.position = from;
		t.GetComponent<Rigidbody2D>().velocity = velocity;
		return t;
	}

	protected bool Playing (string sound) {
		return audio._sounds.First(s => s.name == sound).isPlaying;
	}

	protected static T Make<T> (Vector3 pos = default) where T : MonoBehaviour, new() {
		GameObject go = Scene.Obj(typeof(T).Name, pos);
		T t = go.AddComponent<T>();
		return t;
	}

	protected static T On<T> (T behaviour) where T : Component {
		behaviour.gameObject.SetActive(true);
		return behaviour;
	}
}
