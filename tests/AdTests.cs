/*
 * Ad-flow tests: SDKManager, DemoScript and GamePlay objects are made, passed to On and advanced
 * with Engine.Run. The checks read com.chikad.Action.started, the text from Log and
 * Application.loadedLevelName, both right after a call and a frame later.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class AdTests : GameTest {
	[Fact]
	public void SDKManagerStartsTheSDKAndIsKeptAcrossLoads () {
		SDKManager manager = Make<SDKManager>();
		manager.appID = "app42";
		On(manager);
		Engine.Run(0.02f);
		Assert.Equal(new[] { "app42" }, com.chikad.Action.started);
		// LoadLevel only marks the load, and the frame after it removes objects not kept with
		// DontDestroyOnLoad. A destroyed Object compares equal to null, so manager != null shows
		// the manager survived.
		Application.LoadLevel("game");
		Engine.Run(0.02f);
		Assert.True(manager != null && SDKManager.instance == manager);
	}

	[Fact]
	public void DemoStartsTheSDKOnTheFirstVisitOnly () {
		DemoScript demo = On(Make<DemoScript>());
		Engine.Run(0.02f);
		On(Make<DemoScript>());
		Engine.Run(0.02f);
		Assert.Equal(1, com.chikad.Action.started.Count(id => id == "test_sdk"));
		demo.gamePlayOnclick();
		Assert.Equal("game", Application.loadedLevelName);
		Assert.True(EscapeQuits());
	}

	GamePlay Game () {
		GamePlay game = Make<GamePlay>();
		game.loadingTH2 = Scene.Obj("loading2", Vector3.zero);
		game.loadingTH3 = Scene.Obj("loading3", Vector3.zero);
		On(game);
		Engine.Run(0.02f);
		return game;
	}

	[Fact]
	public void GamePlayLoadsShowsAndAnswersEachPlacement () {
		SDKManager manager = Make<SDKManager>();
		manager.appID = "app";
		On(manager);
		GamePlay game = Game();
		Assert.Contains("HandleAdDismissed event received with param = play_game", Log(0.02f, game.loadAndShowAdsTH1));
		string log = Log(0.02f, game.showAdsTH3);
		Assert.Contains("Show popup Game Over", log);
		Assert.Contains("HandleAdLoaded event received with param = game_over", log);
		log = Log(0.04f, game.showAdsTH3);
		Assert.Contains("HandleAdDismissed event received with param = game_over", log);
		Assert.Contains("Show popup Game Over", log);
		Assert.Contains("HandleAdLoaded event received with param = game_over", log);
		game.loadAdsTH2();
		Assert.True(game.loadingTH2.activeSelf);
		Engine.Run(0.02f);
		Assert.False(game.loadingTH2.activeSelf);
		// The stub's LoadLevel sets loadedLevelName at once. So "" now and "demo" after one frame
		// mean the change happens during that frame, not inside showAdsTH2. In the test with no
		// SDKManager the same call changes it at once.
		game.showAdsTH2();
		Assert.Equal("", Application.loadedLevelName);
		Engine.Run(0.02f);
		Assert.Equal("demo", Application.loadedLevelName);
	}

	[Fact]
	public void WithTheSDKNeverStartedLoadsFailAndTheGameMovesOn () {
		GamePlay game = Game();
		game.showAdsTH2();
		Assert.Equal("demo", Application.loadedLevelName);
		Engine.Reset();
		game = Game();
		game.loadAdsTH2();
		Engine.Run(0.02f);
		Assert.Equal("demo", Application.loadedLevelName);
		Engine.Reset();
		game = Game();
		game.loadAdsTH3();
		Assert.Contains("HandleAdFailed event received with param = game_over", Log(0.02f, () => { }));
		Assert.True(game.loadingTH3.activeSelf);
		Input.PressKey(KeyCode.Escape);
		Engine.Run(0.02f);
		Assert.Equal("demo", Application.loadedLevelName);
	}
}
