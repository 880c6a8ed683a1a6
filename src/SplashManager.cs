/*
 * Splash step that loads nextLevel after 0.1 s when a level name is set, and initializes Unity Ads
 * where the platform supports them.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class SplashManager : MonoBehaviour {

	public string nextLevel;

	void Start () {
		if (nextLevel != string.Empty)
			Invoke ("NextLevel", 0.1f);
		if (Advertisement.isSupported) {
			Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");
		}
	}

	private void NextLevel () {
		Application.LoadLevel (nextLevel);
	}
}
