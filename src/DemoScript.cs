/*
 * Menu script that starts the SDK once per app run using the static counter, quits on Escape, and
 * loads the game scene from a button.
 */
using UnityEngine;
using SDK.Api;

public class DemoScript : MonoBehaviour {
	
	static SDKControl sdkControl = null;
	static int countPlay=0;
	
	void Start () {
		if (countPlay == 0) {
			sdkControl = new SDKControl ();
			sdkControl.startSDK ("test_sdk");
			countPlay++;
		}
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit();
		}
	}
	
	public void gamePlayOnclick () {
		Application.LoadLevel ("game");
	}
}
