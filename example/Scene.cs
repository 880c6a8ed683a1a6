/*
 * Builds the example's game objects in code from a few helpers: Obj makes the object, Box and Body
 * add 2D physics, and Prefab registers an inactive object with a named pool. Effect, Bullet,
 * EnemyBullet and Grenade build prefabs on top of Prefab. Player and Soldier put these together
 * with colliders, animated parts and fire points. Because Prefab looks its pool up by name, Pools
 * must run before Player or Soldier. ScreenPoint turns a world point into the screen pixels that a
 * touch needs, through Camera.main.
 */
using PathologicalGames;
using UnityEngine;

/// <summary>
/// The host's part: builds in code the objects that the game's scenes would hold. Each object is
/// made inactive, its components' fields are set, then it is activated, as a scene load does.
/// </summary>
public static class Scene {
	public static GameObject Obj (string name, Vector3 pos, Transform parent = null) {
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.parent = parent;
		go.transform.position = pos;
		return go;
	}
	public static BoxCollider2D Box (GameObject go, float width, float height, bool trigger = false) {
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return box;
	}
	public static Rigidbody2D Body (GameObject go, float gravityScale = 1) {
		Rigidbody2D rig = go.AddComponent<Rigidbody2D>();
		rig.gravityScale = gravityScale;
		return rig;
	}
	/// <summary>
	/// A prefab: an inactive object that the pool of that name knows.
	/// </summary>
	public static GameObject Prefab (string name, string pool) {
		// The prefab itself stays inactive, and the pool keys it by name, so a later prefab of the
		// same name in that pool takes its place.
		GameObject go = Obj(name, Vector3.zero);
		go.AddComponent<SpriteRenderer>();
		PoolManager.Pools[pool].Add(go);
		return go;
	}
	public static GameObject Effect (string name) {
		GameObject go = Prefab(name, "eff");
		go.AddComponent<deactiveOBJ>()._ani = go.AddComponent<Animator>();
		return go;
	}
	public static GameObject Bullet (string name, float dame) {
		GameObject go = Prefab(name, "game");
		BulletControl bullet = go.AddComponent<BulletControl>();
		// A bullet gets no gravity and a trigger box, so it keeps its line of flight and passes
		// through what it touches instead of colliding with it.
		bullet._rig = Body(go, 0);
		Box(go, 0.2f, 0.1f, true);
		bullet.dame = dame;
		// Each call adds new efground and efhit prefabs, and these replace the same-named ones
		// already in the eff pool.
		bullet.eff = new[] { Effect("efground"), Effect("efhit") };
		bullet._nameAudio = new[] { "trungdan" };
		return go;
	}
	public static GameObject EnemyBullet (string name, float dame, bool attacknga) {
		GameObject go = Prefab(name, "game");
		BulletEnemyControl bullet = go.AddComponent<BulletEnemyControl>();
		bullet._rig = Body(go, 0);
		Box(go, 0.2f, 0.1f, true);
		bullet._dame = dame;
		bullet.attacknga = attacknga;
		bullet.eff = new[] { Effect("efground"), Effect("efhit") };
		return go;
	}
	public static void Pools () {
		PoolManager.Pools.Create("game");
		PoolManager.Pools.Create("eff");
		Effect("efnuoc");
	}

	/// <summary>
	/// The persistent AudioControl of the first scene, an AudioSource a sound.
	/// </summary>
	public static AudioControl Audio (params string[] names) {
		GameObject go = Obj("AudioControl", Vector3.zero);
		AudioControl audio = go.AddComponent<AudioControl>();
		audio._sounds = new AudioSource[names.Length];
		// Each sound is a child named after its entry, which is the name FindSound compares. The
		// parent is activated last, so AudioControl wakes with all its sources already in _sounds.
		for (int i = 0; i < names.Length; i++) {
			audio._sounds[i] = Obj(names[i], Vector3.zero, go.transform).AddComponent<AudioSource>();
			audio._sounds[i].gameObject.SetActive(true);
		}
		go.SetActive(true);
		return audio;
	}
	public static GameObject Ground (float x, float y, float width, float height) {
		GameObject go = Obj("ground", new Vector3(x, y, 0));
		go.tag = "ground";
		go.layer = 8;
		Box(go, width, height);
		go.SetActive(true);
		return go;
	}
	public static cameraControl Camera (GameObject player, float x) {
		GameObject go = Obj("Main Camera", new Vector3(x, 0, -10));
		go.tag = "MainCamera";
		go.AddComponent<Camera>();
		cameraControl cam = go.AddComponent<cameraControl>();
		cam.Player = player;
		go.SetActive(true);
		return cam;
	}
	/// <summary>
	/// Where on the screen, in pixels, the finger touches a point of the world.
	/// </summary>
	public static Vector2 ScreenPoint (Vector3 world) {
		// For an orthographic camera the view is 2·orthographicSize high and that times aspect
		// wide. Example: a camera at x 2, y 0, size 5, on a 1600×900 screen. World (6, -0.39)
		// gives x = (6−2)/(10·1.778)·1600 + 800 ≈ 1160 and y = −0.39/10·900 + 450 ≈ 415. The
		// camera's rotation and z are ignored.
		Camera cam = UnityEngine.Camera.main;
		Vector3 c = cam.transform.position;
		return new Vector2((world.x - c.x) / (2 * cam.orthographicSize * cam.aspect) * Screen.width + Screen.width / 2f,
			(world.y - c.y) / (2 * cam.orthographicSize) * Screen.height + Screen.height / 2f);
	}

	static Animator Part (string name, Transform parent, Vector3 local) {
		GameObject go = Obj(name, parent.position + local, parent);
		go.AddComponent<SpriteRenderer>();
		go.SetActive(true);
		return go.AddComponent<Animator>();
	}

	/// <summary>
	/// The player as Map1 holds it, with its HUD, game-over panel and the weapons of AttackControl;
	/// the pools come first.
	/// </summary>
	public static PlayerControl Player (Vector3 pos) {
		GameObject go = Obj("Player", pos);
		go.tag = "Player";
		go.layer = 9;
		Body(go);
		PlayerControl player = go.AddComponent<PlayerControl>();
		player._hp = 100;
		// The second, shorter box is centred 0.25 lower and starts disabled. Its bottom, at -0.25
		// − 0.35 = -0.6, meets the bottom of the tall box, which spans -0.6 to 0.6.
		player._box = new[] { Box(go, 0.6f, 1.2f), Box(go, 0.6f, 0.7f) };
		player._box[1].offset = new Vector2(0, -0.25f);
		player._box[1].enabled = false;
		player._aniBody = Part("body", go.transform, new Vector3(0, 0.1f, 0));
		player._aniLeg = Part("leg", go.transform, new Vector3(0, -0.3f, 0));
		player._BodySprite = player._aniBody.GetComponent<SpriteRenderer>();
		player._imgBody = new Sprite[5];
		for (int i = 0; i < 5; i++) {
			player._imgBody[i] = new Sprite { name = "body" + i };
		}
		// The ground check sits 0.6 below the player, at the bottom edge of the 1.2-high box.
		player._checkGround = Obj("checkGround", pos + new Vector3(0, -0.6f, 0), go.transform);
		player._lbScore = Obj("score", Vector3.zero).AddComponent<UILabel>();
		player._imgHp = Obj("hp", Vector3.zero).AddComponent<UISprite>();
		player._gameOver = Obj("gameOver", Vector3.zero);
		player._aniHand = Part("hand", go.transform, new Vector3(0, 0.2f, 0));
		// Hand activates its own object, but while the player is still inactive the hand is not
		// active in the hierarchy, so AttackControl wakes only when the player does.
		Hand(player._aniHand.gameObject);
		go.SetActive(true);
		return player;
	}

	static void Hand (GameObject hand) {
		// Part has already activated the hand, so it is switched off again until AttackControl's
		// fields are set.
		hand.SetActive(false);
		AttackControl attack = hand.AddComponent<AttackControl>();
		attack._Origin = new Transform[5];
		for (int i = 0; i < 5; i++) {
			attack._Origin[i] = Obj("origin" + i, hand.transform.position + new Vector3(-0.5f, 0, 0), hand.transform).transform;
		}
		attack.Eff_fire = new[] { Effect("effire"), Effect("effire2") };
		attack._Bullet = new[] { Bullet("bullet", 1), Bullet("bullet2", 2), Bullet("bulletuzi", 1), Bullet("bulletak", 2), Grenade() };
		attack._changGunControl = Obj("gunIcons", Vector3.zero).AddComponent<changGunImgControl>();
		attack._changGunControl.sung = new GameObject[7];
		for (int i = 0; i < 7; i++) {
			attack._changGunControl.sung[i] = Obj("gun" + i, Vector3.zero);
		}
		attack._changTextDanControl = Obj("ammo", Vector3.zero).AddComponent<changTextDanControl>();
		attack._changTextDanControl._lb = attack._changTextDanControl.gameObject.AddComponent<UILabel>();
		hand.SetActive(true);
	}

	static GameObject Grenade () {
		GameObject go = Prefab("luudan", "game");
		luudanControl luu = go.AddComponent<luudanControl>();
		// Unlike the bullets, the grenade keeps gravity 1, so it falls while it flies.
		luu._rig = Body(go);
		Box(go, 0.2f, 0.2f, true);
		luu.dame = 3;
		luu.eff = Effect("efno");
		return go;
	}

	/// <summary>
	/// A soldier standing on the ground, asleep until the player shoots or comes near.
	/// </summary>
	public static Enemy1Control Soldier (Vector3 pos) {
		GameObject go = Obj("soldier", pos);
		go.tag = "enemy";
		go.layer = 10;
		go.AddComponent<SpriteRenderer>();
		EnemyControl enemy = go.AddComponent<EnemyControl>();
		enemy.hp = 3;
		enemy.score = 100;
		enemy.effhit = Effect("efhitenemy");
		enemy.ren = new[] { go.GetComponent<SpriteRenderer>() };
		Enemy1Control soldier = go.AddComponent<Enemy1Control>();
		soldier._enemy = enemy;
		soldier._rig = Body(go);
		soldier._ani = go.AddComponent<Animator>();
		soldier._typeAni = "dung";
		soldier._box = new[] { Box(go, 0.6f, 0.8f), Box(go, 0.9f, 0.4f), Box(go, 0.6f, 1.2f) };
		soldier._bullet = EnemyBullet("bulletenemy", 5, false);
		soldier._origin = new Transform[6];
		for (int i = 0; i < 6; i++) {
			// i % 4 stacks the six fire points at 0, 0.2, 0.4, 0.6, 0 and 0.2 above pos.y + 0, all
			// of them 0.5 to the soldier's left.
			soldier._origin[i] = Obj("origin" + i, pos + new Vector3(-0.5f, 0.2f * (i % 4), 0), go.transform).transform;
		}
		go.SetActive(true);
		return soldier;
	}
}
