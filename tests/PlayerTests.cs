/*
 * Tests the player, attack, camera, pickup and game-over behaviour through xunit facts. Each fact
 * starts a scene with Map and then drives it with joystick holds, touches, key presses or direct
 * calls. It advances simulated time with Engine.Run and asserts on transforms, animator states,
 * hit points and UI text. Most numeric windows follow from elapsed time multiplied by a speed, as
 * traced below.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class PlayerTests : GameTest {
	[Fact]
	public void JoystickRunsJumpsCrouchesAndIdles () {
		Map();
		// Holding right for 0.5 s lands x in 1.4–1.6, so the run speed is about 3 units per second
		// (1.5 / 0.5). Facing right shows as a leg yaw of 180.
		Hold(new Vector2(1, 0), 0.5f);
		Assert.InRange(player.transform.position.x, 1.4f, 1.6f);
		Assert.True(State(player._aniLeg, "legrun"));
		Assert.Equal(180, player._aniLeg.transform.localEulerAngles.y, 1);
		// MoveOut releases the stick so the leg animator falls back to idle before the next hold
		// starts.
		player.gameObject.SendMessage("MoveOut");
		Assert.True(State(player._aniLeg, "legidle"));
		// A (0.3, -0.3) stick neither moves nor crouches: position and idle state are unchanged,
		// so small inputs fall inside a dead zone.
		Hold(new Vector2(0.3f, -0.3f), 0.2f);
		Assert.True(State(player._aniLeg, "legidle"));
		Assert.InRange(player.transform.position.x, 1.4f, 1.6f);
		// Full down swaps colliders: _box[1] on and _box[0] off. Down-left keeps that crouch
		// collider while running and turns the leg yaw to 0.
		Hold(new Vector2(0, -1), 0.04f);
		Assert.True(State(player._aniLeg, "legdown") && player._box[1].enabled && !player._box[0].enabled);
		Hold(new Vector2(-1, -1), 0.04f);
		Assert.True(State(player._aniLeg, "legdownrun") && player._box[1].enabled);
		Assert.Equal(0, player._aniLeg.transform.localEulerAngles.y, 1);
		// Jumping starts with vertical velocity 8.5–9. At 0.5 s the player is still above 0.5, and
		// by 2 s in total it has landed, idle with zero vertical speed.
		Hold(new Vector2(0, 1), 0.02f);
		Assert.True(State(player._aniLeg, "legjump") && player._box[0].enabled);
		Assert.InRange(player.GetComponent<Rigidbody2D>().velocity.y, 8.5f, 9);
		Engine.Run(0.5f);
		Assert.True(player.transform.position.y > 0.5f);
		Engine.Run(1.5f);
		Assert.True(State(player._aniLeg, "legidle"));
		Assert.Equal(0, player.GetComponent<Rigidbody2D>().velocity.y);
	}

	[Fact]
	public void WalkingLeftFreezesTheCameraAndTheScreenHoldsThePlayer () {
		Map();
		// After 3 s of walking left the player is pinned 6.4 units left of the camera x and the
		// camera stays idle. Walking back right moves the camera only after more than 0.5 s.
		Hold(new Vector2(-1, 0), 0.1f);
		Assert.Equal(cameraControl._status.idle, cameraControl._stt);
		Hold(new Vector2(-1, 0), 3);
		Assert.Equal(cam.transform.position.x - 6.4f, player.transform.position.x, 2);
		Hold(new Vector2(1, 0), 0.5f);
		Assert.Equal(cameraControl._status.idle, cameraControl._stt);
		Hold(new Vector2(1, 0), 2);
		Assert.Equal(cameraControl._status.move, cameraControl._stt);
	}

	[Fact]
	public void NoInputWhileStunnedOrDead () {
		Map();
		// A stunning hit blocks input for the 0.5 s hold, so x stays 0. After a further 0.6 s
		// input works again. A 200-point hit then freezes x in Playerdie.
		player.hit(true, 10);
		Hold(new Vector2(1, 1), 0.5f);
		Assert.Equal(0, player.transform.position.x, 2);
		Assert.True(State(player._aniBody, "StartPlayer"));
		Engine.Run(0.6f);
		Hold(new Vector2(1, 0), 0.2f);
		Assert.True(player.transform.position.x > 0.5f);
		player.hit(false, 200);
		float x = player.transform.position.x;
		Hold(new Vector2(1, 0), 0.2f);
		player.gameObject.SendMessage("MoveOut");
		Assert.Equal(x, player.transform.position.x);
		Assert.True(State(player._aniBody, "Playerdie"));
	}

	[Fact]
	public void TouchAimsTheArmPicksTheBodySpriteAndAttacks () {
		Map();
		Vector3 hand = player._aniHand.transform.position;
		// Pressing 3 right and 1.5 up from the hand enters attack, faces the body right (yaw 180)
		// and aims the arm along atan2(1.5, 3), about 26.6 degrees, with body sprite 1.
		EasyTouch.Press(Scene.ScreenPoint(hand + new Vector3(3, 1.5f, 0)));
		Engine.Run(0.04f);
		Assert.Equal(AttackControl._status.attack, AttackControl.Instance._stt);
		Assert.Equal(180, player._aniBody.transform.localEulerAngles.y, 1);
		Vector3 aim = -player._aniHand.transform.right;
		Assert.Equal(Mathf.Atan2(1.5f, 3) * Mathf.Rad2Deg, Mathf.Atan2(aim.y, aim.x) * Mathf.Rad2Deg, 1);
		Assert.Same(player._imgBody[1], player._BodySprite.sprite);
		// points and sprites are paired by index: slightly up-left picks 0, down-left 2, near
		// straight up 3, near straight down 4. After these presses the body yaw is 0.
		Vector3[] points = { new Vector3(-3, 0.2f, 0), new Vector3(-2, -1.2f, 0), new Vector3(0.3f, 3, 0), new Vector3(-0.3f, -3, 0) };
		int[] sprites = { 0, 2, 3, 4 };
		for (int i = 0; i < points.Length; i++) {
			EasyTouch.Press(Scene.ScreenPoint(hand + points[i]));
			Engine.Run(0.04f);
			Assert.Same(player._imgBody[sprites[i]], player._BodySprite.sprite);
		}
		Assert.Equal(0, player._aniBody.transform.localEulerAngles.y, 1);
		// Lifting the touch zeroes the hand rotation and restores sprite 0.
		EasyTouch.Lift();
		Engine.Run(0.04f);
		Assert.Equal(Vector3.zero, player._aniHand.transform.localEulerAngles);
		Assert.Same(player._imgBody[0], player._BodySprite.sprite);
	}

	[Fact]
	public void KnifeAndKatanaHitAlongTheFacingRay () {
		Map(0, 1, 4, 6);
		Vector3 hand = player._aniHand.transform.position;
		// Targets with 3 hp sit 0.65 and 0.85 units toward the facing side and 0.5 units behind
		// the hand. The second Attack in the same frame adds no damage, so only near drops to 2.
		// After 0.22 s and doisung, the next weapon reaches both near and far but never the one
		// behind.
		EnemyControl near = Target<EnemyControl>("enemy", hand + new Vector3(-0.65f, 0, 0), 3);
		obsControl far = Target<obsControl>("obs", hand + new Vector3(-0.85f, 0, 0), 3);
		BayControl behind = Target<BayControl>("bay", hand + new Vector3(0.5f, 0, 0), 3);
		AttackControl.Instance.Attack();
		AttackControl.Instance.Attack();
		Assert.Equal((2f, 3f, 3f), (near.hp, far.hp, behind.hp));
		Assert.True(Playing("attackdao"));
		Engine.Run(0.22f);
		AttackControl.Instance.doisung();
		AttackControl.Instance.Attack();
		Assert.Equal((1f, 2f, 3f), (near.hp, far.hp, behind.hp));
	}

	[Fact]
	public void GunsFireBulletsTheWayTheArmPointsAndWakeEnemies () {
		// The newest entry in Engine.Objects is the fired bullet, moving at -10 on x. Each shot
		// also shows effire, plays lucden and raises _ThucTinhDe once. The gun reached by doisung
		// fires at -12.
		Map(2, 3, 4, 6);
		int woken = 0;
		AttackControl.Instance._ThucTinhDe += a => woken++;
		AttackControl.Instance.Attack();
		Transform bullet = Engine.Objects[Engine.Objects.Count - 1].transform;
		Assert.Equal("bullet(Clone)", bullet.name);
		Assert.Equal(-10, bullet.GetComponent<Rigidbody2D>().velocity.x, 0);
		Assert.Equal(1, Active("effire"));
		Assert.True(Playing("lucden"));
		Assert.Equal(1, woken);
		Engine.Run(0.26f);
		AttackControl.Instance.doisung();
		AttackControl.Instance.Attack();
		Assert.Equal(-12, Engine.Objects[Engine.Objects.Count - 1].GetComponent<Rigidbody2D>().velocity.x, 0);
		Assert.Equal(2, woken);
	}

	[Fact]
	public void AmmoWeaponsSpendAndFallBackWhenEmpty () {
		Map(4, 5, 6, 6);
		// With one round, two Attack calls in one frame spend it only once, leaving 0 and the text
		// "0 / 200". The next attack on an empty slot moves indexGun to 1, plays hetdan, shows
		// icon 5 and returns to idle.
		AttackControl.dan[0] = 1;
		AttackControl.Instance.Attack();
		AttackControl.Instance.Attack();
		Assert.Equal(0, AttackControl.dan[0]);
		Assert.Equal("0 / 200", AttackControl.Instance._changTextDanControl._lb.text);
		Engine.Run(0.12f);
		AttackControl.Instance.Attack();
		Assert.Equal(1, AttackControl.indexGun);
		Assert.True(Playing("hetdan"));
		Assert.True(AttackControl.Instance._changGunControl.sung[5].activeSelf);
		Assert.Equal(AttackControl._status.idle, AttackControl.Instance._stt);
		AttackControl.Instance.Attack();
		// One shot leaves 149 in dan[1]. After doisung, dan[2] drops to 39, and luudan appears
		// only 0.1 s after the shot.
		Assert.Equal(149, AttackControl.dan[1]);
		Engine.Run(0.2f);
		AttackControl.Instance.doisung();
		AttackControl.Instance.Attack();
		Assert.Equal(39, AttackControl.dan[2]);
		Assert.Equal(0, Active("luudan"));
		Engine.Run(0.1f);
		Assert.Equal(1, Active("luudan"));
		// changdane rebuilds the ammo text from the dan6 preference, giving "25 / 25".
		PlayerPrefs.SetInt("dan6", 25);
		AttackControl.Instance.changdane();
		Assert.Equal("25 / 25", AttackControl.Instance._changTextDanControl._lb.text);
	}

	[Fact]
	public void DoisungCyclesTheSlotsWithIconAndAmmoText () {
		Map();
		changGunImgControl icons = AttackControl.Instance._changGunControl;
		// From Map's default loadout, doisung yields Gun values 2, 4, 6 and back to 0, each
		// activating the matching icon. Slot 0 shows "∞ / ∞" and two more steps show "200 / 200".
		float[] types = { 2, 4, 6, 0 };
		for (int i = 0; i < 4; i++) {
			AttackControl.Instance.doisung();
			Assert.Equal(types[i], AttackControl.Instance.Gun[AttackControl.indexGun]);
			Assert.True(icons.sung[(int)types[i]].activeSelf);
		}
		Assert.Equal("∞ / ∞", AttackControl.Instance._changTextDanControl._lb.text);
		AttackControl.Instance.doisung();
		AttackControl.Instance.doisung();
		Assert.Equal("200 / 200", AttackControl.Instance._changTextDanControl._lb.text);
		// With the sprite renderer disabled, doisung leaves indexGun at 2. changdane with indexGun
		// 1 keeps dan[0] at 5.
		AttackControl.Instance.GetComponent<SpriteRenderer>().enabled = false;
		AttackControl.Instance.doisung();
		Assert.Equal(2, AttackControl.indexGun);
		AttackControl.indexGun = 1;
		AttackControl.dan[0] = 5;
		AttackControl.Instance.changdane();
		Assert.Equal(5, AttackControl.dan[0]);
	}

	/// <summary>
	/// Single throws unless exactly one active efnuoc clone exists, so each call also checks that
	/// only one splash is showing.
	/// </summary>
	static Vector3 Splash () {
		return Engine.Objects.Single(o => o.name == "efnuoc(Clone)" && o.activeSelf).transform.position;
	}

	/// <summary>
	/// The tag and camera component are set before activation.
	/// </summary>
	static GameObject Water (Vector3 pos) {
		GameObject go = Scene.Obj("water", pos);
		go.tag = "nuoc";
		Scene.Box(go, 4, 1, true);
		go.AddComponent<changPosCamera>().OnPos = -1;
		go.SetActive(true);
		return go;
	}

	[Fact]
	public void PlayerBulletsHitTargetsGroundAndWaterAndLeaveTheScreen () {
		Map();
		// Each bullet2 takes 2 hp from enemy, obs and bay alike (5 to 3). It is deactivated on
		// impact, leaving three efhit effects and the trungdan sound.
		EnemyControl enemy = Target<EnemyControl>("enemy", new Vector3(3, 0, 0), 5);
		obsControl obs = Target<obsControl>("obs", new Vector3(3, 1.2f, 0), 5);
		BayControl bay = Target<BayControl>("bay", new Vector3(3, 2.4f, 0), 5);
		Transform a = Shoot("bullet2", new Vector3(2, 0, 0), new Vector2(10, 0));
		Transform b = Shoot("bullet2", new Vector3(2, 1.2f, 0), new Vector2(10, 0));
		Transform c = Shoot("bullet2", new Vector3(2, 2.4f, 0), new Vector2(10, 0));
		Engine.Run(0.1f);
		Assert.Equal((3f, 3f, 3f), (enemy.hp, obs.hp, bay.hp));
		Assert.False(a.gameObject.activeSelf || b.gameObject.activeSelf || c.gameObject.activeSelf);
		Assert.Equal(3, Active("efhit"));
		Assert.True(Playing("trungdan"));
		Water(new Vector3(6, 2, 0));
		// The downward bullet from y=3 at 10 units/s meets the water near y=2: the splash reads
		// 2.4 at 0.06 s and 1.4 by 0.2 s. By 0.42 s the bullet is gone with one efground.
		Transform d = Shoot("bullet", new Vector3(6, 3, 0), new Vector2(0, -10));
		Engine.Run(0.06f);
		Assert.Equal(2.4f, Splash().y, 1);
		Engine.Run(0.14f);
		Assert.Equal(1.4f, Splash().y, 1);
		Engine.Run(0.22f);
		Assert.False(d.gameObject.activeSelf);
		Assert.Equal(1, Active("efground"));
		// The leftward bullet has travelled 3 units at 0.3 s and is still active. By 6 units it
		// has left the screen and is deactivated.
		Transform e = Shoot("bullet", new Vector3(0, 2, 0), new Vector2(-10, 0));
		Engine.Run(0.3f);
		Assert.True(e.gameObject.activeSelf);
		Engine.Run(0.3f);
		Assert.False(e.gameObject.activeSelf);
	}

	[Fact]
	public void HitsStunBlinkAndPassAndEnemiesKnockBack () {
		Map();
		SpriteRenderer body = player._aniBody.GetComponent<SpriteRenderer>();
		// A stunning 10-point hit sets the fill to 0.9, moves the player to layer 11, halves the
		// body alpha and hides the legs. Legs return after 1 s. Layer 9 and full alpha return
		// between 2.1 and 2.2 s.
		player.hit(true, 10);
		Assert.Equal(0.9f, player._imgHp.fillAmount, 3);
		Assert.Equal(11, player.gameObject.layer);
		Assert.Equal(0.5f, body.color.a);
		Assert.False(player._aniLeg.gameObject.activeSelf);
		Engine.Run(1);
		Assert.True(player._aniLeg.gameObject.activeSelf && State(player._aniBody, "bodyidle"));
		Engine.Run(1.1f);
		Assert.Equal(11, player.gameObject.layer);
		Engine.Run(0.1f);
		Assert.Equal((9, 1f), (player.gameObject.layer, body.color.a));
		// A non-stunning hit keeps the legs visible.
		player.hit(false, 5);
		Assert.True(player._aniLeg.gameObject.activeSelf);
		Engine.Run(1.2f);
		Assert.Equal(9, player.gameObject.layer);
		EnemyControl enemy = Target<EnemyControl>("enemy", player.transform.position + new Vector3(0.3f, 0, 0), 5);
		enemy.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
		Engine.Run(0.02f);
		// 79 follows if contact with the enemy removes 6 from the 85 left after the two hits. It
		// also pushes the player at -4 on x. The next frame costs nothing more.
		Assert.Equal(79, player._hp);
		Assert.Equal(-4, player.GetComponent<Rigidbody2D>().velocity.x);
		Engine.Run(0.02f);
		Assert.Equal(79, player._hp);
		Engine.Run(2);
		Vector3 rest = player.transform.position;
		Engine.Run(0.5f);
		Assert.Equal((0f, rest), (player.GetComponent<Rigidbody2D>().velocity.x, player.transform.position));
	}

	[Fact]
	public void PickupsHealScoreAndRefillThenDespawn () {
		Map();
		// Starting at 90 hp, +30 heals but caps at 100. Score pickups add 5 + 7 = 12. dan[0]
		// refills to 200 while indexGun is 2. Every picked item is despawned.
		player._hp = 90;
		GameObject[] items = { Item<itemhpControl>(), Item<itemmauControl>(), Item<itemScoreControl>(), Item<itemDiemControl>(), Item<itemdanControl>(), Item<itemBulletControl>() };
		items[0].GetComponent<itemhpControl>()._hp = 30;
		items[2].GetComponent<itemScoreControl>().score = 5;
		items[3].GetComponent<itemDiemControl>().score = 7;
		AttackControl.indexGun = 2;
		AttackControl.dan[0] = 3;
		foreach (GameObject item in items) {
			Shoot(item.name, player.transform.position, Vector2.zero);
		}
		Engine.Run(0.02f);
		Assert.Equal(100, player._hp);
		Assert.Equal(1, player._imgHp.fillAmount);
		Assert.Equal("12", player._lbScore.text);
		Assert.Equal(200, AttackControl.dan[0]);
		Assert.True(Playing("item"));
		foreach (GameObject item in items) {
			Assert.Equal(0, Active(item.name));
		}
		Transform far = Shoot(items[2].name, new Vector3(3, 0, 0), Vector2.zero);
		Engine.Run(0.02f);
		// Moving an untouched item 30 units away deactivates it.
		far.position = new Vector3(30, 0, 0);
		Engine.Run(0.02f);
		Assert.False(far.gameObject.activeSelf);
	}

	[Fact]
	public void DeathShowsGameOverAndTheVideoRevivesOnce () {
		Map();
		GameObject panel = player._gameOver;
		GameoverControl gameOver = panel.AddComponent<GameoverControl>();
		gameOver._video = Scene.Obj("video", Vector3.zero, panel.transform);
		panel.AddComponent<UIWidget>();
		TweenColor tween = panel.AddComponent<TweenColor>();
		tween.to = new Color(1, 1, 1, 0.5f);
		tween.duration = 0.5f;
		// A 100-point hit kills: the panel and video appear and the legs hide. A further hit while
		// dead does not replay Playerdie. The panel scale tweens from 2 to 1 within 0.6 s,
		// reaching alpha 0.5.
		player.hit(false, 100);
		Assert.True(panel.activeSelf && gameOver._video.activeSelf && !player._aniLeg.gameObject.activeSelf);
		Assert.True(Playing("Playerdie") && State(player._aniBody, "Playerdie"));
		audio.StopSound("Playerdie");
		player.hit(false, 10);
		Assert.False(Playing("Playerdie"));
		Assert.Equal(2, panel.transform.localScale.x);
		Engine.Run(0.6f);
		Assert.Equal(1, panel.transform.localScale.x, 3);
		Assert.Equal(0.5f, panel.GetComponent<UIWidget>().color.a, 3);
		Input.PressKey(KeyCode.Escape);
		Engine.Run(0.02f);
		Assert.Equal("Map1", Application.loadedLevelName);
		// A skipped ad keeps the panel. A finished ad revives the player at 100 hp with counths 1
		// on layer 11. A second death hides the video, so the revive is offered once.
		Advertisement.Initialize("game");
		Advertisement.outcome = ShowResult.Skipped;
		player.ShowAds();
		Assert.True(panel.activeSelf);
		Advertisement.outcome = ShowResult.Finished;
		player.ShowAds();
		Assert.Equal((100f, 1, 11, false), (player._hp, player.counths, player.gameObject.layer, panel.activeSelf));
		Engine.Run(1.1f);
		Assert.True(player._aniLeg.gameObject.activeSelf);
		player.hit(false, 100);
		Assert.False(gameOver._video.activeSelf);
		Engine.Reset();
		Map();
		// On a fresh map, ShowAds loads SelectWeapon instead.
		player.ShowAds();
		Assert.Equal("SelectWeapon", Application.loadedLevelName);
	}

	[Fact]
	public void ReplayMenuAndEscapeLoadTheirLevels () {
		Map();
		// RePlay reloads Map1 one frame later, so the old player compares equal to null.
		// BackToMenu loads SelectWeapon at once, swapping Map1 music for menu. Escape during play
		// also goes to SelectWeapon, whereas Escape on the game-over panel reloads Map1.
		player.RePlay();
		Engine.Run(0.02f);
		Assert.Equal("Map1", Application.loadedLevelName);
		Assert.True(player == null);
		Map();
		audio.OpenSound("Map1");
		player.BackToMenu();
		Assert.Equal("SelectWeapon", Application.loadedLevelName);
		Assert.True(Playing("menu") && !Playing("Map1"));
		Map();
		Input.PressKey(KeyCode.Escape);
		Engine.Run(0.02f);
		Assert.Equal("SelectWeapon", Application.loadedLevelName);
	}
}
