/*
 * Shows interstitial ads at three points keyed by param strings. play_game is loaded and shown at
 * once. back_to_menu and game_over are loaded first behind a loading object, and shown only after
 * HandleAdLoaded sets their flag. SDK events come back through InterstitialAdControl and are
 * routed by param. Errors or dismissals for back_to_menu return to the demo scene; for game_over
 * they show the test popup and preload another ad. Start must run before any public method, since
 * it creates the ad control.
 */
using UnityEngine;
using SDK.Api;

public class GamePlay : MonoBehaviour {

	public GameObject loadingTH2;
	public GameObject loadingTH3;

	private InterstitialAdControl interAdControl;
	private bool isLoadedBackToMenu;
	private bool isLoadedGameOver;

	public void loadAndShowAdsTH1() {
		interAdControl.loadAndShowAds ("play_game");
	}

	public void loadAdsTH2() {
		interAdControl.loadAds ("back_to_menu");
		loadingTH2.SetActive(true);
	}

	public void showAdsTH2 () {
		// The flag is cleared on show, so each loaded ad is shown once; with no ad loaded, the
		// menu scene loads directly.
		if (isLoadedBackToMenu) {
			interAdControl.showAds ("back_to_menu");
			isLoadedBackToMenu = false;
		} else {
			Application.LoadLevel("demo");
		}
	}

	public void loadAdsTH3() {
		interAdControl.loadAds ("game_over");
		loadingTH3.SetActive(true);
	}

	public void showAdsTH3 () {
		if (isLoadedGameOver) {
			interAdControl.showAds ("game_over");
			isLoadedGameOver = false;
		} else {
			interAdControl.showTest("Show popup Game Over");
			interAdControl.loadAds ("game_over");
		}
	}

	void Start () {
		this.interAdControl = new InterstitialAdControl ();
		// Registers the native callback before this class subscribes to the events below.
		this.interAdControl.setAdListener ();
		this.interAdControl.AdLoaded += this.HandleAdLoaded;
		this.interAdControl.AdError += this.HandleAdError;
		this.interAdControl.AdDismissed += this.HandleAdDismissed;
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel("demo");
		}
	}

	public void HandleAdLoaded (object sender, AdListenerEventAgr args) {
		if (args.param == "back_to_menu") {
			isLoadedBackToMenu = true;
			loadingTH2.SetActive(false);
		}
		else if (args.param == "game_over") {
			isLoadedGameOver = true;
			loadingTH3.SetActive(false);
		}
		interAdControl.showTest ("HandleAdLoaded event received with param = " + args.param);
	}

	public void HandleAdError (object sender, AdListenerEventAgr args) {
		if (args.param == "back_to_menu") {
			Application.LoadLevel("demo");
		} 
		else if (args.param == "game_over") {
			interAdControl.showTest("Show popup Game Over");
			interAdControl.loadAds ("game_over");
		}
		interAdControl.showTest ("HandleAdFailed event received with param = " + args.param);
	}

	public void HandleAdDismissed (object sender, AdListenerEventAgr args) {
		if (args.param == "back_to_menu") {
			Application.LoadLevel("demo");
		}
		else if (args.param == "game_over") {
			interAdControl.showTest("Show popup Game Over");
			interAdControl.loadAds ("game_over");
		}
		interAdControl.showTest ("HandleAdDismissed event received with param = " + args.param);
	}
}
