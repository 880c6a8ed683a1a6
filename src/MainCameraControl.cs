/*
 * Handles main-menu buttons: starting the game, opening the store page, a click sound, and
 * toggling sound on and off. The Escape key quits the application.
 */
using UnityEngine;
public class MainCameraControl : MonoBehaviour {
	public void Play(){
		Application.LoadLevel("SelectWeapon");
		}
	public void Rate(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_PACKAGE_ID");
		}
	public void Sounf(){
		AudioControl.Instance.OpenSound("buuton");
		}
	public void SooundButton(){
		// Turning sound off stops everything that is playing; turning it on immediately plays the
		// menu sound.
		if(AudioControl.enableSound==true){
			AudioControl.enableSound=false;
			AudioControl.Instance.StopAllSound();
		}
		else{
			AudioControl.enableSound=true;
			AudioControl.Instance.OpenSound("menu");
		}
	}
	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
		}
	}
}
