/*
 * Runs one scripted session of the game frame by frame and prints a line after each step. Main
 * seeds the random generator, builds the sound object, the weapon menu and Map1, then walks the
 * player right and holds touches on the soldier. The builders fill the static fields that the
 * touch steps and Report read, so the builders must run before either.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: plays the host's part. It builds the objects of the first scene, the weapon menu and
/// Map1 in code, drives the frame loop and the player's input, and prints what the game did.
/// </summary>
public static class Program {
	static AudioControl audio;
	static PlayerControl player;
	static Enemy1Control soldier;

	public static void Main () {
		// A fixed seed gives the same random sequence on every run.
		UnityEngine.Random.InitState(1);
		audio = Scene.Audio("menu", "Map1", "buuton", "changsung", "dao", "lucden", "lucbac", "uzi", "enemydie1", "enemydie2", "enemydie3", "enemydie4", "enemyso", "sungenemy1", "item");
		WeaponMenu();
		Map1();
		Report("Map1 loaded");
		for (int i = 0; i < 50; i++) {
			// Fifty frames of 0.02 s: one second, with a Move message of (1, 0) sent before each
			// frame.
			player.gameObject.SendMessage("Move", new Vector2(1, 0));
			Engine.Run(0.02f);
		}
		player.gameObject.SendMessage("MoveOut");
		Report("the joystick walked right");
		Hold(soldier.transform.position, 0.4f);
		Report("the finger holds on the soldier, the knife swings");
		AttackControl.Instance.doisung();
		Report("doisung switched weapon");
		for (int i = 0; i < 10 && soldier != null; i++) {
			Hold(soldier.transform.position, 0.2f);
			Report("the finger holds on the soldier, the gun fires");
		}
		Engine.Run(1.2f);
		Report("after the fight");
		Console.WriteLine("final score: " + player._lbScore.text);
	}

	static void Hold (Vector3 target, float seconds) {
		// After Lift one more frame runs, because EasyTouch raises its touch-up in the first frame
		// after the release; without that frame the release would fall into the next step.
		EasyTouch.Press(Scene.ScreenPoint(target));
		Engine.Run(seconds);
		EasyTouch.Lift();
		Engine.Run(0.02f);
	}

	static void WeaponMenu () {
		GameObject menu = Scene.Obj("Main Camera", Vector3.zero);
		cameraWeaponControl weapons = menu.AddComponent<cameraWeaponControl>();
		GameObject level = Scene.Obj("level1", Vector3.zero);
		lockLevelControl lockLevel = level.AddComponent<lockLevelControl>();
		lockLevel._sprChil = level.AddComponent<UISprite>();
		lockLevel._box = level.AddComponent<BoxCollider>();
		lockLevel.index = 1;
		menu.SetActive(true);
		level.SetActive(true);
		// One frame runs first, so Start has been called on the new behaviours before Click and
		// Play.
		Engine.Run(0.02f);
		lockLevel.Click();
		weapons.Play();
		Report("weapon menu, level 1 clicked, Play");
		Engine.Run(0.02f);
	}

	static void Map1 () {
		// The pools must exist first: every prefab that Player and Soldier build is added to a
		// pool that is looked up by name.
		Scene.Pools();
		Scene.Ground(10, -1.5f, 40, 1);
		player = Scene.Player(new Vector3(0, -0.39f, 0));
		Scene.Camera(player.gameObject, 2);
		soldier = Scene.Soldier(new Vector3(6, -0.39f, 0));
		Scene.Obj("EasyTouch", Vector3.zero).AddComponent<EasyTouch>().gameObject.SetActive(true);
		Engine.Run(0.02f);
	}

	/// <summary>
	/// A line of what the game did; the short sounds that started are heard out and stopped, as a
	/// device would.
	/// </summary>
	static void Report (string step) {
		string sounds = string.Join(" ", audio._sounds.Where(s => s.isPlaying).Select(s => s.name));
		string line = step + ": level " + Application.loadedLevelName;
		if (player != null) {
			string state = soldier == null ? "gone" : soldier._stt + (soldier._enemy._isdie ? " (dead)" : "") + " hp " + soldier._enemy.hp;
			line += ", player x " + player.transform.position.x.ToString("0.00") + ", hp " + player._hp + ", score " + player._lbScore.text
				+ ", weapon " + AttackControl.Instance.Gun[AttackControl.indexGun] + " ammo " + AttackControl.Instance._changTextDanControl._lb.text + ", soldier " + state;
		}
		Console.WriteLine(line + ", sounds " + sounds);
		// Every sound but the Map1 music is stopped, so the next line lists only sounds started
		// since this one.
		foreach (AudioSource s in audio._sounds.Where(s => s.name != "Map1")) {
			s.Stop();
		}
	}
}
