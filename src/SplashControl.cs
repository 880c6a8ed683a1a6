using UnityEngine;


public class SplashControl : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// The splash stays on screen for 1.5 seconds.
		Invoke ("NextLevel", 1.5f);
	}
	void NextLevel()
	{
		Application.LoadLevel ("Start");
	}
}
