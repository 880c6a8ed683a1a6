/*
 * Enemy, obstacle and projectile tests: each builds a level with Map, adds enemies and targets
 * through Target, Enemy or hand-wired components, and runs Engine.Run for set times. It then
 * checks hp, layers, animator states, score text, sounds and active effects. Removal is checked
 * with == null, which the Object stub makes true once an object is destroyed, while the C#
 * reference and its fields stay readable.
 */
using System.Linq;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest {
	/// <summary>
	/// Counts objects whose name is the prefab name with "(Clone)" appended, without checking
	/// whether they are active.
	/// </summary>
	static int Spawned (string prefab) {
		return Engine.Objects.Count(o => o.name == prefab + "(Clone)");
	}

	[Fact]
	public void EnemyHitTakesDamageDiesAtZeroAndFlashesRed () {
		Map();
		EnemyControl enemy = Target<EnemyControl>("enemy", new Vector3(3, 0, 0), 2);
		enemy.hit(1);
		Assert.False(enemy._isdie);
		enemy.hit(1);
		Assert.True(enemy._isdie);
		Assert.Equal((2, Color.red), (Active("efhitenemy"), enemy.ren[0].color));
		Engine.Run(0.06f);
		Assert.Equal(Color.white, enemy.ren[0].color);
	}

	[Fact]
	public void SoldierWakesOnAShotOnScreenThenShootsIdlesAndRuns () {
		// Only the soldier at x = 6 reacts to the player's shot; the one at x = 12 stays in wait.
		// The awake one then fires one bullet, is idle 0.5 s later and runs a second after that.
		Map(2, 3, 4, 6);
		Enemy1Control soldier = On(Enemy<Enemy1Control>(new Vector3(6, -0.39f, 0)));
		Enemy1Control asleep = On(Enemy<Enemy1Control>(new Vector3(12, -0.39f, 0)));
		Engine.Run(0.2f);
		Assert.Equal(Enemy1Control._status.wait, soldier._stt);
		AttackControl.Instance.Attack();
		Engine.Run(0.04f);
		Assert.Equal((Enemy1Control._status.attack, Enemy1Control._status.wait), (soldier._stt, asleep._stt));
		Engine.Run(0.8f);
		Assert.Equal(1, Active("bulletenemy"));
		Engine.Run(0.5f);
		Assert.Equal(Enemy1Control._status.idle, soldier._stt);
		Engine.Run(1);
		Assert.Equal(Enemy1Control._status.run, soldier._stt);
	}

	[Fact]
	public void SoldierNearTheStartStabsAndDiesOnce () {
		// Layer 11 is invi: 8 plus its index 3 in the LayerMask stub's names. It touches only
		// ground and obstacle layers. A score of 10 after two hits of 5 means the death counted
		// once.
		Map();
		Enemy1Control soldier = On(Enemy<Enemy1Control>(new Vector3(1, -0.39f, 0)));
		Engine.Run(0.8f);
		Assert.Equal(98, player._hp);
		Assert.Equal(0, Spawned("bulletenemy"));
		soldier._enemy.hit(5);
		Engine.Run(0.04f);
		soldier._enemy.hit(5);
		Engine.Run(0.04f);
		Assert.Equal(("10", 11), (player._lbScore.text, soldier.gameObject.layer));
		Assert.Contains(audio._sounds, s => s.name.StartsWith("enemydie") && s.isPlaying);
		Engine.Run(1);
		Assert.True(soldier == null);
	}

	[Fact]
	public void SoldierThatRunsInFirstAndOneThatLeavesTheScreen () {
		Map();
		Enemy1Control runner = Enemy<Enemy1Control>(new Vector3(6, -0.39f, 0));
		runner._checkRunStart = true;
		On(runner);
		Assert.Equal(Enemy1Control._status.run, runner._stt);
		Engine.Run(0.3f);
		Assert.True(runner.transform.position.x < 5.2f);
		Enemy1Control leaving = On(Enemy<Enemy1Control>(new Vector3(7, 2, 0)));
		Engine.Run(0.04f);
		leaving.transform.position = new Vector3(20, 2, 0);
		Engine.Run(0.04f);
		Assert.True(leaving == null);
	}

	[Fact]
	public void GrenadierThrowsABombThatArcsToWhereThePlayerStood () {
		Map();
		GameObject bom = Scene.Prefab("bom", "game");
		bom.AddComponent<bomControl>()._rig = Scene.Body(bom);
		enemy2Control grenadier = On(Enemy<enemy2Control>(new Vector3(3.5f, -0.39f, 0), bom));
		// The loop steps 0.02 s frames until the bomb passes the player's x. With precision 0,
		// both y values are rounded to whole numbers before they are compared.
		Engine.Run(0.9f);
		Rigidbody2D bomb = Engine.Objects.Single(o => o.name == "bom(Clone)").GetComponent<Rigidbody2D>();
		Assert.Equal((0.4f, -3f), (bomb.gravityScale, bomb.velocity.x));
		Vector3 target = player.transform.position;
		while (bomb.position.x > target.x) {
			Engine.Run(0.02f);
		}
		Assert.Equal(target.y, bomb.position.y, 0);
		// grenadier._enemy can still be read after destruction, because only the overloaded ==
		// reflects the destroyed flag.
		grenadier.transform.position = new Vector3(30, 0, 0);
		Engine.Run(0.04f);
		Assert.True(grenadier == null && grenadier._enemy._isdie);
	}

	[Fact]
	public void CrateCarrierThrowsItsCrateWhenSeen () {
		Map();
		GameObject crate = Scene.Obj("crate", new Vector3(5, -0.3f, 0));
		ThungControl thung = crate.AddComponent<ThungControl>();
		thung._rig = Scene.Body(crate);
		thung._ani = crate.AddComponent<Animator>();
		On(thung);
		Enemy4Control carrier = Enemy<Enemy4Control>(new Vector3(5.5f, -0.39f, 0));
		carrier.dathung = true;
		carrier.thung = crate;
		On(carrier);
		Engine.Run(1.2f);
		Assert.True(thung.move && State(thung._ani, "thunglan"));
		Assert.Equal(-2, thung._rig.velocity.x);
	}

	[Fact]
	public void Enemy4ShootsTheWayItFacesSlashesUpCloseAndDiesOnce () {
		Map();
		Enemy4Control shooter = On(Enemy<Enemy4Control>(new Vector3(4, -0.39f, 0)));
		Engine.Run(1.1f);
		Rigidbody2D shot = Engine.Objects.First(o => o.name == "bulletenemy(Clone)").GetComponent<Rigidbody2D>();
		Assert.Equal(new Vector2(-4, 0), shot.velocity);
		PoolManager.Pools["game"].Despawn(shot.transform);
		shooter._enemy.hit(3);
		shooter._enemy.hit(3);
		Engine.Run(0.04f);
		Assert.Equal("10", player._lbScore.text);
		Enemy4Control slasher = On(Enemy<Enemy4Control>(new Vector3(0.65f, -0.39f, 0)));
		Engine.Run(0.8f);
		Assert.Equal(98, player._hp);
		Assert.True(State(player._aniBody, "StartPlayer"));
	}

	[Fact]
	public void SamuraiWaitsOutItsIntroThenSlidesAndSlashesAndFires () {
		Map();
		// Until 4.7 s the samurai is on layer 11 (invi) in state start. By 4.9 s it is on layer 10
		// (Enemy, 8 + 2), so it can be hit.
		Enemy5Control samurai = On(Enemy<Enemy5Control>(new Vector3(1.8f, -0.39f, 0)));
		Engine.Run(4.7f);
		Assert.Equal(11, samurai.gameObject.layer);
		Assert.True(State(samurai._ani, "start"));
		Engine.Run(0.2f);
		Assert.Equal(10, samurai.gameObject.layer);
		Engine.Run(0.6f);
		Assert.Equal(98, player._hp);
		Assert.True(samurai.transform.position.x < 1.5f);
		// SendMessage reaches attackban through the stub's reflection at any access level, so the
		// test calls the attack directly.
		samurai.gameObject.SendMessage("attackban");
		Assert.InRange(Spawned("bulletenemy"), 1, 3);
		samurai.transform.position = new Vector3(12, -0.39f, 0);
		Engine.Run(0.02f);
		// 6.4 is the stub camera's default half-width, orthographicSize 3.6 × aspect 16/9. The
		// samurai moved to x = 12 is held at the right edge of the view.
		Assert.Equal(cam.transform.position.x + 6.4f, samurai.transform.position.x, 3);
		samurai._enemy._isdie = true;
		Engine.Run(2.9f);
		Assert.Equal(("10", 11), (player._lbScore.text, samurai.gameObject.layer));
		Engine.Run(0.2f);
		Assert.True(samurai == null);
	}

	[Fact]
	public void SamuraiJumpsFromAfarAndLandsIntoItsNextIdle () {
		Map();
		Enemy5Control samurai = On(Enemy<Enemy5Control>(new Vector3(4, -0.39f, 0)));
		Engine.Run(0.04f);
		// Attack is sent up to 30 times until the upward speed reaches 4. The cap ends the loop if
		// it never does.
		for (int i = 0; i < 30 && samurai._rig.velocity.y < 4; i++) {
			samurai.gameObject.SendMessage("Attack");
		}
		Engine.Run(0.5f);
		Assert.True(State(samurai._ani, "Attack") && samurai.transform.position.y > 0.5f);
		Engine.Run(0.6f);
		Assert.True(State(samurai._ani, "idle"));
	}

	[Fact]
	public void AmbusherLeapsWhenThePlayerNearsThenRunsAndThrows () {
		Map();
		Enemy6Control ambusher = Enemy<Enemy6Control>(new Vector3(5, -0.5f, 0));
		// The ambusher starts with a hidden sprite, a kinematic body and _trs wired by hand.
		// Moving the player to x 1.5 must make it show, leap with y speed above 2 and switch to
		// layer 10.
		ambusher._spr.enabled = false;
		ambusher._rig.isKinematic = true;
		ambusher._trs = ambusher.transform;
		On(ambusher);
		Engine.Run(0.1f);
		Assert.Equal((false, new Vector3(5, -0.5f, 0)), (ambusher._spr.enabled, ambusher.transform.position));
		player.transform.position = new Vector3(1.5f, -0.4f, 0);
		Engine.Run(0.04f);
		Assert.True(ambusher._spr.enabled && ambusher._rig.velocity.y > 2);
		Assert.Equal(10, ambusher.gameObject.layer);
		Engine.Run(0.8f);
		Assert.True(State(ambusher._ani, "run"));
		ambusher.phigiao();
		Assert.Equal(10, Engine.Objects.First(o => o.name == "bulletenemy(Clone)").GetComponent<Rigidbody2D>().velocity.magnitude, 3);
		ambusher._enemy._isdie = true;
		Engine.Run(0.04f);
		Assert.Equal("10", player._lbScore.text);
		Engine.Run(1.5f);
		Assert.True(ambusher == null);
	}

	[Fact]
	public void EnemyBulletsHitThePlayerAndStopOnTheGround () {
		Map();
		Scene.EnemyBullet("heavy", 3, true).GetComponent<BulletEnemyControl>().sound = "vo";
		Transform shot = Shoot("heavy", new Vector3(2, -0.4f, 0), new Vector2(-6, 0));
		Engine.Run(0.3f);
		Assert.Equal(97, player._hp);
		Assert.True(State(player._aniBody, "StartPlayer") && Playing("vo") && !shot.gameObject.activeSelf);
		Assert.Equal(1, Active("efhit"));
		shot = Shoot("heavy", new Vector3(3, 0, 0), new Vector2(0, -6));
		Engine.Run(0.2f);
		Assert.False(shot.gameObject.activeSelf);
		Assert.Equal(1, Active("efground"));
	}

	void SpearHitsOnceSticksAndIsReadyAgain<T> () where T : MonoBehaviour, new() {
		GameObject prefab = Scene.Prefab(typeof(T).Name, "game");
		T spear = prefab.AddComponent<T>();
		Scene.Box(prefab, 0.4f, 0.1f, true);
		// Type.GetField with only a name finds public instance fields alone, so each spear type
		// needs public _spr, _ren and _rig. A missing one gives null, and SetValue then throws.
		typeof(T).GetField("_spr").SetValue(spear, new[] { new Sprite(), new Sprite() });
		typeof(T).GetField("_ren").SetValue(spear, prefab.GetComponent<SpriteRenderer>());
		typeof(T).GetField("_rig").SetValue(spear, Scene.Body(prefab, 0));
		Transform t = Shoot(prefab.name, new Vector3(1, -0.4f, 0), new Vector2(-4, 0));
		Engine.Run(0.3f);
		Assert.Equal(96, player._hp);
		t.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -6);
		Engine.Run(0.2f);
		Assert.True(t.GetComponent<Rigidbody2D>().isKinematic);
		Assert.Same(((Sprite[])typeof(T).GetField("_spr").GetValue(t.GetComponent<T>()))[1], t.GetComponent<SpriteRenderer>().sprite);
		Vector3 stuck = t.position;
		Engine.Run(1);
		Assert.Equal(stuck, t.position);
		Engine.Run(0.5f);
		Assert.False(t.gameObject.activeSelf);
		// Shooting again returns the same Transform, reset to a moving body on layer 12
		// (bulletEnemy, 8 + 4).
		Assert.Same(t, Shoot(prefab.name, Vector3.zero, Vector2.zero));
		Assert.Equal((false, 12), (t.GetComponent<Rigidbody2D>().isKinematic, t.gameObject.layer));
	}

	[Fact]
	public void SpearsHitThePlayerOnceStickInTheGroundAndAreReused () {
		Map();
		SpearHitsOnceSticksAndIsReadyAgain<giaocontrol>();
		Engine.Reset();
		Map();
		SpearHitsOnceSticksAndIsReadyAgain<thuongcontrol>();
	}

	[Fact]
	public void ObstacleBreaksOnceAndItsCrateBlastsAround () {
		Map();
		obsControl obs = Target<obsControl>("obs", new Vector3(3, -0.5f, 0), 2);
		obs._aniName = "thungdie";
		obs._ani = obs.gameObject.AddComponent<Animator>();
		obs._soundObs = obs.gameObject.AddComponent<callSoundObs>();
		obs._soundObs._nameSoundDestroy = "vo";
		EnemyControl enemy = Target<EnemyControl>("enemy", new Vector3(3.8f, -0.5f, 0), 10);
		// The first hit only flashes red. By the third the obstacle breaks once: one efobs, one
		// score item, score 1, and the enemy 0.8 away left at hp 5. Removal falls between 0.98 and
		// 1.02 s.
		obs.hit(1);
		Assert.Equal(Color.red, obs.ren[0].color);
		Assert.Equal(0, Active("efobs"));
		obs.hit(1);
		obs.hit(1);
		Assert.True(State(obs._ani, "thungdie") && !obs._box[0].enabled && Playing("vo"));
		Assert.Equal((1, 1, "1", 5f), (Active("efobs"), Active("itemScoreControl"), player._lbScore.text, enemy.hp));
		Engine.Run(0.98f);
		Assert.False(obs == null);
		Engine.Run(0.04f);
		Assert.True(obs == null);
	}

	[Fact]
	public void BayBlastsChainIntoOtherBaysObstaclesAndEnemies () {
		Map();
		BayControl bay = Target<BayControl>("bay", new Vector3(3, 0, 0), 2);
		BayControl next = Target<BayControl>("bay", new Vector3(3.9f, 0, 0), 4);
		obsControl obs = Target<obsControl>("obs", new Vector3(4.8f, 0, 0), 9);
		EnemyControl enemy = Target<EnemyControl>("enemy", new Vector3(2.2f, 0, 0), 9);
		bay.hit(1);
		Assert.Equal((Color.red, 1), (bay.ren[0].color, Active("efhitbay")));
		bay.hit(1);
		bay.hit(1);
		// Each asserted hp is 5 below the value passed to Target (9 − 5 = 4, 4 − 5 = −1). Two bays
		// broke, giving two score items and a score of 2, and both are gone after one frame.
		Assert.Equal((4f, 4f, -1f), (enemy.hp, obs.hp, next.hp));
		Assert.Equal((2, "2"), (Active("itemScoreControl"), player._lbScore.text));
		Engine.Run(0.02f);
		Assert.True(bay == null && next == null);
	}

	[Fact]
	public void CrateRollsWhenSeenHitsThePlayerAndFollowsTheSlope () {
		Map();
		GameObject crate = Scene.Obj("crate", new Vector3(3, -0.74f, 0));
		ThungControl thung = crate.AddComponent<ThungControl>();
		crate.AddComponent<SpriteRenderer>();
		Scene.Box(crate, 0.5f, 0.5f);
		thung._rig = Scene.Body(crate);
		thung._ani = crate.AddComponent<Animator>();
		thung._bay = crate.AddComponent<BayControl>();
		thung._bay._callsound = crate.AddComponent<callSoundObs>();
		thung._bay._callsound._nameSoundDestroy = "vo";
		thung._effDestroy = Scene.Effect("efthung");
		thung._visible = true;
		thung.dame = 7;
		On(thung);
		// The stub's boxes ignore rotation, so the ground's collider stays flat after the 10°
		// tilt. The stub's physics never turns a body on contact, so the crate's z angle above 5
		// comes from code outside it.
		Engine.Objects.First(o => o.name == "ground").transform.eulerAngles = new Vector3(0, 0, 10);
		Engine.Run(0.1f);
		Assert.True(thung.move);
		Assert.True(crate.transform.eulerAngles.z > 5);
		Engine.Run(1.2f);
		Assert.Equal(93, player._hp);
		Assert.True(thung == null && Playing("vo") && State(player._aniBody, "StartPlayer"));
	}

	[Fact]
	public void ObstacleSoundPlaysWhileSeen () {
		Map();
		callSoundObs sound = Make<callSoundObs>(new Vector3(3, 0, 0));
		sound.gameObject.AddComponent<SpriteRenderer>();
		sound._nameSounfIdle = "idle";
		sound._nameSoundDestroy = "vo";
		On(sound);
		Engine.Run(0.02f);
		Assert.True(Playing("idle"));
		// Renderer.UpdateVisibility sends OnBecameInvisible once the object is moved to x = 30,
		// far right, and that must stop idle. call() then plays vo and stops idle again.
		sound.transform.position = new Vector3(30, 0, 0);
		Engine.Run(0.02f);
		Assert.False(Playing("idle"));
		audio.OpenSound("idle");
		sound.call();
		Assert.True(Playing("vo") && !Playing("idle"));
	}

	[Fact]
	public void GrenadesBlastAllAroundAndSplashInWater () {
		Map();
		EnemyControl enemy = Target<EnemyControl>("enemy", new Vector3(3, -0.5f, 0), 9);
		BayControl bay = Target<BayControl>("bay", new Vector3(3.8f, -0.5f, 0), 9);
		Transform grenade = Shoot("luudan", new Vector3(2, -0.4f, 0), new Vector2(6, 0));
		// With gravity off the grenade flies level. Within 0.2 s it blasts both the enemy and the
		// bay from 9 to 6, and its efno effect is gone 0.1 s later.
		grenade.GetComponent<Rigidbody2D>().gravityScale = 0;
		Engine.Run(0.2f);
		Assert.Equal((6f, 6f), (enemy.hp, bay.hp));
		Assert.True(grenade == null && Playing("luuno"));
		Assert.Equal(1, Active("efno"));
		Engine.Run(0.1f);
		Assert.Equal(0, Active("efno"));
	}
}
