/*
 * Checks the menu scripts on a bare engine, without Map. Each test activates one script, calls its
 * button handlers or presses Escape, runs short frames, and reads the loaded level, PlayerPrefs,
 * sound states and widget fields. GameTest's constructor clears PlayerPrefs and turns sound on
 * before every test, so each starts from default settings.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MenuTests : GameTest {
	[Fact]
	public void SoundButtonTurnsSoundOffAndOn () {
		// The toggle stops what is playing, and while sound is off OpenSound starts nothing;
		// toggling again starts the menu music.
		MainCameraControl menu = On(Make<MainCameraControl>());
		audio.OpenSound("uzi");
		menu.SooundButton();
		Assert.False(Playing("uzi"));
		audio.OpenSound("menu");
		Assert.False(Playing("menu"));
		menu.SooundButton();
		Assert.True(Playing("menu"));
		// Unknown sound names are accepted, and the test fails only if either call throws.
		audio.OpenSound("no such sound");
		audio.StopSound("no such sound");
	}

	[Fact]
	public void SplashLoadsStartAfterOneAndAHalfSeconds () {
		On(Make<SplashControl>());
		// No level is loaded at 1.46 s, as the empty name shows, and Start is loaded by 1.52 s.
		Engine.Run(1.46f);
		Assert.Equal("", Application.loadedLevelName);
		Engine.Run(0.06f);
		Assert.Equal("Start", Application.loadedLevelName);
	}

	[Fact]
	public void SplashManagerStartsAdsAndLoadsItsNextLevel () {
		SplashManager splash = Make<SplashManager>();
		// With an empty nextLevel, ads become ready but no level loads.
		splash.nextLevel = "";
		On(splash);
		Engine.Run(0.2f);
		Assert.True(Advertisement.IsReady());
		Assert.Equal("", Application.loadedLevelName);
		splash = Make<SplashManager>();
		splash.nextLevel = "Start";
		On(splash);
		// With Start set, the load comes between 0.06 and 0.12 s.
		Engine.Run(0.06f);
		Assert.Equal("", Application.loadedLevelName);
		Engine.Run(0.06f);
		Assert.Equal("Start", Application.loadedLevelName);
	}

	[Fact]
	public void MainMenuButtonsAndEscape () {
		MainCameraControl menu = On(Make<MainCameraControl>());
		// Rate writes a store page address to the console, which Log captures.
		Assert.Contains("play.google.com/store/apps/details", Log(0, menu.Rate));
		menu.Sounf();
		Assert.True(Playing("buuton"));
		Assert.True(EscapeQuits());
		menu.Play();
		Assert.Equal("SelectWeapon", Application.loadedLevelName);
	}

	[Fact]
	public void SoundIconFollowsTheSetting () {
		changimgsounfControl icon = Make<changimgsounfControl>();
		icon._spr = Scene.Obj("on", Vector3.zero);
		icon._spr2 = Scene.Obj("off", Vector3.zero);
		On(icon);
		Engine.Run(0.02f);
		Assert.True(icon._spr.activeSelf && !icon._spr2.activeSelf);
		AudioControl.enableSound = false;
		Engine.Run(0.02f);
		Assert.True(!icon._spr.activeSelf && icon._spr2.activeSelf);
	}

	[Fact]
	public void WeaponMenuResetsSlotsAmmoAndLevel () {
		// The menu's first frame overwrites the stored ammo of 3 and the chosen level. Slots
		// become 0, 2, 4, 6, ammo becomes 200, 150 and 40, and Play then loads Map1 rather than
		// Map2.
		PlayerPrefs.SetInt("dan4", 3);
		cameraWeaponControl._levelName = "Map2";
		cameraWeaponControl menu = On(Make<cameraWeaponControl>());
		Engine.Run(0.02f);
		Assert.Equal(new float[] { 0, 2, 4, 6 }, cameraWeaponControl._gunOri);
		Assert.Equal(new[] { 200, 150, 40 }, new[] { PlayerPrefs.GetInt("dan4"), PlayerPrefs.GetInt("dan5"), PlayerPrefs.GetInt("dan6") });
		// Escape and back both load Start.
		Input.PressKey(KeyCode.Escape);
		Engine.Run(0.02f);
		Assert.Equal("Start", Application.loadedLevelName);
		menu.Play();
		Assert.Equal("Map1", Application.loadedLevelName);
		Assert.True(Playing("buuton"));
		menu.back();
		Assert.Equal("Start", Application.loadedLevelName);
	}

	[Fact]
	public void LoadoutPutsTheWeaponInItsSlotAndShowsOneTab () {
		On(Make<cameraWeaponControl>());
		Engine.Run(0.02f);
		clickWeaponControl click = Make<clickWeaponControl>();
		click._thisSpr = click.gameObject.AddComponent<UISprite>();
		click._thisSpr.spriteName = "ak";
		click._thisSpr.width = 120;
		click._thisSpr.height = 40;
		click._imgSpr = click.gameObject.AddComponent<UISprite>();
		// Clicking puts value 5 into slot 2 of the loadout and copies the clicked sprite's name
		// and size to _imgSpr.
		click.index = 2;
		click.value = 5;
		On(click).click();
		Assert.Equal(new float[] { 0, 2, 5, 6 }, cameraWeaponControl._gunOri);
		Assert.Equal(("ak", 120, 40), (click._imgSpr.spriteName, click._imgSpr.width, click._imgSpr.height));
		Assert.True(Playing("changsung"));
		openTabWeapon tabs = Make<openTabWeapon>();
		tabs.widgetMang = new[] { Scene.Obj("tab0", Vector3.zero), Scene.Obj("tab1", Vector3.zero) };
		tabs._lb = new[] { tabs.gameObject.AddComponent<UILabel>(), tabs.gameObject.AddComponent<UILabel>() };
		// Clicking tab 1 shows it and hides tab 0; the chosen label turns grey and the other
		// white.
		tabs.index = 1;
		On(tabs).click();
		Assert.True(!tabs.widgetMang[0].activeSelf && tabs.widgetMang[1].activeSelf);
		Assert.Equal((Color.white, Color.grey), (tabs._lb[0].color, tabs._lb[1].color));
	}

	/// <summary>
	/// A level button with a sprite and a box, activated; its lock follows the unlock key for its
	/// index in PlayerPrefs, as the third button shows.
	/// </summary>
	lockLevelControl Level (int index) {
		lockLevelControl level = Make<lockLevelControl>();
		level._sprChil = level.gameObject.AddComponent<UISprite>();
		level._box = level.gameObject.AddComponent<BoxCollider>();
		level.index = index;
		return On(level);
	}

	[Fact]
	public void LevelsLockUntilUnlockedAndClickChoosesTheMap () {
		cameraWeaponControl menu = On(Make<cameraWeaponControl>());
		// Level 1 is open without a key, level 2 has no unlock2 and stays locked with its box off,
		// and unlock3 opens level 3.
		lockLevelControl first = Level(1), second = Level(2);
		PlayerPrefs.SetInt("unlock3", 1);
		lockLevelControl third = Level(3);
		Engine.Run(0.02f);
		Assert.True(first._box.enabled);
		Assert.Equal(("266", false), (second._sprChil.spriteName, second._box.enabled));
		Assert.Equal(("263", true), (third._sprChil.spriteName, third._box.enabled));
		// Clicking level 3 makes the menu's Play load Map3.
		third.Click();
		menu.Play();
		Assert.Equal("Map3", Application.loadedLevelName);
	}
}
