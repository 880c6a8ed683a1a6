/*
 * Drives level scripts through GameTest. Each test builds Map1 with Map, adds the script under
 * test with hand-set fields, moves the player or camera, runs frames, and checks the results: the
 * static cameraControl state, spawned clones, sounds, the score label and the loaded level.
 * cameraControl._stt, PosX and PosY are static, so tests set them directly to choose a camera mode
 * and read them back as the scripts' output. Where a script acts on a timer, the test checks the
 * time just before and just after the threshold.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest {
	[Fact]
	public void CameraFollowsHoldsAndStopsAtItsMission () {
		Map();
		player.transform.position = new Vector3(5, -0.4f, 0);
		// With the player at x = 5 and PosY at 1, the camera settles after a second at (7, 1): 2
		// ahead of the player in x, and at PosY in y.
		cameraControl.PosY = 1;
		Engine.Run(1);
		Assert.Equal((7f, 1f), (cam.transform.position.x, cam.transform.position.y));
		// In idle the camera ignores the player, who moves on to 8, and it stays at 7.
		cameraControl._stt = cameraControl._status.idle;
		player.transform.position = new Vector3(8, -0.4f, 0);
		Engine.Run(0.2f);
		Assert.Equal(7, cam.transform.position.x);
		// In mission the camera heads for PosX instead of the player and gets within 0.2 of 8 in
		// half a second.
		cameraControl._stt = cameraControl._status.mission;
		cameraControl.PosX = 8;
		Engine.Run(0.5f);
		Assert.InRange(cam.transform.position.x, 8, 8.2f);
		// Back in move with maxx at 7, the camera stays near 8 rather than following the player.
		cameraControl._stt = cameraControl._status.move;
		cam.maxx = 7;
		Engine.Run(0.2f);
		Assert.InRange(cam.transform.position.x, 8, 8.2f);
	}

	/// <summary>
	/// Builds a zone with the given tag and a 2 by 4 box centred at x, holding the camera heights
	/// for entering and leaving; it is activated only after both heights are set.
	/// </summary>
	static changPosCamera Zone (string tag, float x, float onPos, float outPos) {
		GameObject go = Scene.Obj(tag, new Vector3(x, 0, 0));
		go.tag = tag;
		Scene.Box(go, 2, 4, true);
		changPosCamera zone = go.AddComponent<changPosCamera>();
		zone.OnPos = onPos;
		zone.OutPos = outPos;
		go.SetActive(true);
		return zone;
	}

	[Fact]
	public void ZonesAndWaterMoveTheCameraTargetAndWaterSplashes () {
		Map();
		// Entering the camera zone at x = 4 sets PosY to its OnPos of 2.
		Zone("changCamera", 4, 2, -1);
		Zone("nuoc", 7, -2, 0.5f);
		player.transform.position = new Vector3(4, -0.4f, 0);
		Engine.Run(0.04f);
		Assert.Equal(2, cameraControl.PosY);
		// Moving out to x = 1 leaves PosY at the 3 set here, so leaving this zone does not apply
		// its OutPos of -1.
		cameraControl.PosY = 3;
		player.transform.position = new Vector3(1, -0.4f, 0);
		Engine.Run(0.04f);
		Assert.Equal(3, cameraControl.PosY);
		// Entering the water at x = 7 sets PosY to -2 and spawns one active efnuoc splash.
		player.transform.position = new Vector3(7, -0.4f, 0);
		Engine.Run(0.04f);
		Assert.Equal(-2, cameraControl.PosY);
		Assert.Equal(1, Active("efnuoc"));
		// Leaving the water for x = 10 applies the OutPos of 0.5 and gives the player an upward
		// speed between 5.5 and 6.
		player.transform.position = new Vector3(10, -0.4f, 0);
		Engine.Run(0.02f);
		Assert.Equal(0.5f, cameraControl.PosY);
		Assert.InRange(player.GetComponent<Rigidbody2D>().velocity.y, 5.5f, 6);
		// OpenSoundNuoc starts the water sound during activation, before any frame runs.
		On(Make<OpenSoundNuoc>());
		Assert.True(Playing("nuoc"));
	}

	[Fact]
	public void PlaneBossFollowsBombsAndLeavesItsWreck () {
		Map();
		// The bomb is a prefab in the game pool, so the boss's drops show up as its clones.
		GameObject bom = Scene.Prefab("bom", "game");
		Boss1_1_1Control boss = Make<Boss1_1_1Control>(new Vector3(6, 2, 0));
		boss._enemy = boss.gameObject.AddComponent<EnemyControl>();
		boss._bullet = bom;
		boss.Efdie = Scene.Obj("wreck", Vector3.zero);
		boss.Misss2 = Scene.Obj("Misss2", Vector3.zero);
		On(boss);
		// The flight sound starts on activation. The first bomb falls between 0.58 and 0.6
		// seconds, by which time the boss has flown left from x = 6 past 5.
		Assert.True(Playing("maybaybay"));
		Engine.Run(0.58f);
		Assert.Equal(0, Spawned("bom"));
		Engine.Run(0.02f);
		Assert.Equal(1, Spawned("bom"));
		Assert.True(Playing("maybaythabom") && boss.transform.position.x < 5);
		// Death is signalled through _isdie while the camera is held in mission. One frame later
		// the boss is destroyed, Misss2 and one wreck appear, the sounds swap and the camera
		// returns to move.
		cameraControl._stt = cameraControl._status.mission;
		boss._enemy._isdie = true;
		Engine.Run(0.02f);
		// Unity's == null is true for a destroyed object, while its fields can still be read.
		Assert.True(boss == null && boss.Misss2.activeSelf && Playing("otono") && !Playing("maybaybay"));
		Assert.Equal((cameraControl._status.move, 1), (cameraControl._stt, Spawned("wreck")));
		Assert.Equal("1", player._lbScore.text);
	}

	/// <summary>
	/// Counts clones by name whether active or not, unlike Active, so shots that have despawned
	/// still count.
	/// </summary>
	static int Spawned (string prefab) {
		return Engine.Objects.Count(o => o.name == prefab + "(Clone)");
	}

	[Fact]
	public void RiderBossRunsSlidesFiresAndDetachesAtDeath () {
		Map();
		// The boss is parented to an active holder so the test can see it detach at death.
		GameObject holder = Scene.Obj("holder", Vector3.zero);
		holder.SetActive(true);
		Boss1_1_2Control boss = Make<Boss1_1_2Control>(new Vector3(8, -0.4f, 0));
		boss.transform.parent = holder.transform;
		boss._enemy = boss.gameObject.AddComponent<EnemyControl>();
		boss._enemy.hp = 5;
		boss._ani = boss.gameObject.AddComponent<Animator>();
		boss._bullet = Scene.EnemyBullet("shot", 1, false);
		boss._posAtaack = boss.transform;
		// With a single stop at x = 4, the boss slides there and then fires leftward shots at
		// speed 4.
		boss._pos = new float[] { 4 };
		On(boss);
		// It is sliding at 0.56 s; by 1.12 s it has stopped within 0.2 of 4 and fired.
		Engine.Run(0.56f);
		Assert.True(State(boss._ani, "slide"));
		Engine.Run(0.56f);
		Assert.InRange(boss.transform.position.x, 4, 4.2f);
		Assert.True(Spawned("shot") >= 1 && Engine.Objects.First(o => o.name == "shot(Clone)").GetComponent<Rigidbody2D>().velocity.x == -4);
		// Another 1.2 s brings the total to two or three shots.
		Engine.Run(1.2f);
		Assert.InRange(Spawned("shot"), 2, 3);
		// Within a frame of hp reaching 0 the score label reads 1, the layer is 11, the parent is
		// gone and the die animation plays; the object is destroyed within 2 s.
		boss._enemy.hp = 0;
		Engine.Run(0.02f);
		Assert.Equal(("1", 11, null), (player._lbScore.text, boss.gameObject.layer, boss.transform.parent));
		Assert.True(State(boss._ani, "die"));
		Engine.Run(2);
		Assert.True(boss == null);
	}

	[Fact]
	public void TankBossAndTurretFireOnceSeenAndDie () {
		Map();
		Boss1_1_3Control tank = Make<Boss1_1_3Control>(new Vector3(6, 0, 0));
		tank.gameObject.AddComponent<SpriteRenderer>();
		tank._enemy = tank.gameObject.AddComponent<EnemyControl>();
		tank._enemy.hp = 1;
		// _ani and animator share one Animator, and below, _eff and _effnor share one effect.
		tank._ani = tank.animator = tank.gameObject.AddComponent<Animator>();
		tank.PosAttack = tank.transform;
		tank._eff = tank._effnor = Scene.Effect("eftank");
		tank._bullet = Scene.EnemyBullet("shell", 1, true);
		On(tank);
		attackboss3Sung turret = Make<attackboss3Sung>(new Vector3(6, 2, 0));
		turret.gameObject.AddComponent<SpriteRenderer>();
		turret._enemy = turret.gameObject.AddComponent<EnemyControl>();
		turret._enemy.hp = 1;
		turret._ani = turret.gameObject.AddComponent<Animator>();
		turret._posAttack = turret.transform;
		turret.effFire = Scene.Effect("efturret");
		turret.Bullet = Scene.EnemyBullet("turretshot", 1, false);
		turret.destroyOBJ = Scene.Obj("broken", Vector3.zero);
		On(turret);
		// The turret fires 3 shots in its first 0.3 s and has fired 6 by 1.3 s.
		Engine.Run(0.3f);
		Assert.Equal(3, Spawned("turretshot"));
		Engine.Run(1);
		Assert.Equal(6, Spawned("turretshot"));
		// After two frames out at x = 30 and a return, the turret fires no further shot in the
		// next half second.
		turret.transform.position = new Vector3(30, 2, 0);
		Engine.Run(0.04f);
		turret.transform.position = new Vector3(6, 2, 0);
		Engine.Run(0.5f);
		Assert.Equal(6, Spawned("turretshot"));
		// By 3.64 s the tank has fired at least one shell, flat at (-4, 0), and its sound plays.
		Engine.Run(1.8f);
		Assert.True(Spawned("shell") >= 1 && Playing("tankfire"));
		Assert.Equal(new Vector2(-4, 0), Engine.Objects.First(o => o.name == "shell(Clone)").GetComponent<Rigidbody2D>().velocity);
		// Both are killed in one step. The tank moves to layer 11 and is gone within 1.5 s, while
		// the turret is destroyed at once and shows its broken object.
		tank._enemy.hp = turret._enemy.hp = 0;
		Engine.Run(0.04f);
		Assert.Equal(("1", 11), (player._lbScore.text, tank.gameObject.layer));
		Assert.True(turret == null && turret.destroyOBJ.activeSelf);
		Engine.Run(1.5f);
		Assert.True(tank == null);
	}

	/// <summary>
	/// An object left as Scene.Obj makes it, for the script under test to show or hide.
	/// </summary>
	static GameObject Shown (string name) {
		return Scene.Obj(name, Vector3.zero);
	}

	/// <summary>
	/// Make at x, plus a SpriteRenderer on the same object, still inactive.
	/// </summary>
	static T Seen<T> (float x) where T : MonoBehaviour, new() {
		T t = Make<T>(new Vector3(x, 0, 0));
		t.gameObject.AddComponent<SpriteRenderer>();
		return t;
	}

	[Fact]
	public void MissionsHoldTheCameraShowTheirBossesAndFreeIt () {
		Map();
		// The crate watches an obstacle of 1 hp far off at x = 30. Its boss stays hidden until
		// that obstacle dies, which also holds the camera in mission at PosX 58.
		checkboss1Map1 crate = Make<checkboss1Map1>();
		crate._enemy = Target<obsControl>("obs", new Vector3(30, 0, 0), 1);
		crate.quai = Shown("boss1");
		On(crate);
		Engine.Run(0.02f);
		Assert.False(crate.quai.activeSelf);
		crate._enemy.hit(1);
		Engine.Run(0.02f);
		Assert.Equal((true, cameraControl._status.mission, 58f), (crate.quai.activeSelf, cameraControl._stt, cameraControl.PosX));
		// The tank mission holds the camera at 94 at once. A hit of 2 on its 3 hp obstacle shows
		// the tank and Hoi1, sets the score label to 2 and leaves the obstacle's hp at -5.
		checmission1Map2 tankZone = Seen<checmission1Map2>(5);
		tankZone._obs = Target<obsControl>("obs", new Vector3(30, 0, 0), 3);
		tankZone.tank = Shown("tank");
		tankZone.Hoi1 = Shown("Hoi1");
		On(tankZone);
		Engine.Run(0.04f);
		Assert.Equal((cameraControl._status.mission, 94f, false), (cameraControl._stt, cameraControl.PosX, tankZone.tank.activeSelf));
		tankZone._obs.hit(2);
		Engine.Run(0.1f);
		Assert.True(tankZone.tank.activeSelf && tankZone.Hoi1.activeSelf);
		Assert.Equal(("2", -5f), (player._lbScore.text, tankZone._obs.hp));
		// changeToMissionCamera writes its own PosX of 100 to the camera and shows hoi1.
		changeToMissionCamera last = Seen<changeToMissionCamera>(5);
		last.hoi1 = Shown("hoi1");
		last.PosX = 100;
		On(last);
		Engine.Run(0.04f);
		Assert.Equal((100f, true), (cameraControl.PosX, last.hoi1.activeSelf));
		// Both groups keep the camera in mission while each has a child. Once both children are
		// destroyed, the camera returns to move, both scripts destroy themselves and the wave
		// shows HoiConti.
		CheckHoiMission group = On(Make<CheckHoiMission>());
		CheckHoiDesTroy wave = Make<CheckHoiDesTroy>();
		wave.HoiConti = Shown("HoiConti");
		On(wave);
		GameObject member = Scene.Obj("member", Vector3.zero, group.transform);
		GameObject waveMember = Scene.Obj("member", Vector3.zero, wave.transform);
		Engine.Run(0.04f);
		Assert.Equal(cameraControl._status.mission, cameraControl._stt);
		Object.Destroy(member);
		Object.Destroy(waveMember);
		Engine.Run(0.04f);
		Assert.Equal(cameraControl._status.move, cameraControl._stt);
		Assert.True(group == null && wave == null && wave.HoiConti.activeSelf);
	}

	[Fact]
	public void SecondMissionShowsTheBossWhenTheCameraArrives () {
		Map();
		// Activation alone puts the camera in mission at PosX 65, as the check before any frame
		// runs shows.
		Miss2Map1 mission = Make<Miss2Map1>();
		mission.Boss = Scene.Obj("Boss", Vector3.zero, mission.transform);
		mission.hoi = Shown("hoi");
		On(mission);
		Assert.Equal((cameraControl._status.mission, 65f), (cameraControl._stt, cameraControl.PosX));
		Engine.Run(0.04f);
		Assert.False(mission.Boss.activeSelf);
		// The boss stays hidden at first; with the camera placed 0.05 short of 65, one frame shows
		// the boss and hoi.
		player.transform.position = new Vector3(70, -0.4f, 0);
		cam.transform.position = new Vector3(64.95f, 0, -10);
		Engine.Run(0.02f);
		Assert.True(mission.Boss.activeSelf && mission.hoi.activeSelf);
		// Destroying the boss makes the mission destroy itself and release the camera.
		Object.Destroy(mission.Boss);
		Engine.Run(0.04f);
		Assert.True(mission == null);
		Assert.Equal(cameraControl._status.move, cameraControl._stt);
	}

	[Fact]
	public void LevelEndLoadsTheNextLevelAndUnlocksIt () {
		Map();
		// The level end's box overlaps the player at x = 0, and touching it loads Map2 and stores
		// 1 in unlock2.
		changlevel end = Make<changlevel>(new Vector3(0.5f, -0.4f, 0));
		Scene.Box(end.gameObject, 0.5f, 1);
		end.level = "Map2";
		On(end);
		Engine.Run(0.04f);
		Assert.Equal(("Map2", 1), (Application.loadedLevelName, PlayerPrefs.GetInt("unlock2")));
		DieObjControl die = Make<DieObjControl>();
		die.Kethuc = Scene.Obj("Kethuc", Vector3.zero);
		TweenColor tween = die.Kethuc.AddComponent<TweenColor>();
		die.Kethuc.AddComponent<UIWidget>();
		die.Kethuc.AddComponent<ketthuccontrol>();
		// The end screen starts at scale 2 and alpha 0 with time slowed to 0.5. By 1.2 s it is
		// back at scale 1 and fully faded in.
		tween.from = new Color(1, 1, 1, 0);
		tween.duration = 0.5f;
		Time.timeScale = 0.5f;
		On(die);
		Assert.Equal((true, 2f), (die.Kethuc.activeSelf, die.Kethuc.transform.localScale.x));
		Engine.Run(1.2f);
		Assert.Equal(1, die.Kethuc.transform.localScale.x, 3);
		Assert.Equal(1, die.Kethuc.GetComponent<UIWidget>().color.a, 3);
		// Map2 is still loaded at 3.9 s; by 4.1 s SelectWeapon is loaded and timeScale is back to
		// 1.
		Engine.Run(2.7f);
		Assert.Equal("Map2", Application.loadedLevelName);
		Engine.Run(0.2f);
		Assert.Equal(("SelectWeapon", 1f), (Application.loadedLevelName, Time.timeScale));
	}
}
