/*
 * Scene object that exposes itself as instance, survives scene loads, and starts the SDK with the
 * appID set in the inspector.
 */
using UnityEngine;
using SDK.Api;

public class SDKManager : MonoBehaviour {

	public static SDKManager instance;

	public string appID;

	private SDKControl sdkControl;

	void Awake() {
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Start () {
		sdkControl = new SDKControl ();
		sdkControl.startSDK (appID);
	}
		
	void Update () {
		
	}
}
