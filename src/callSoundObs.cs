/*
 * Plays the idle sound while visible and stops it when off screen. call plays the destroy sound
 * and stops the idle sound. Only null names are skipped.
 */
using UnityEngine;

public class callSoundObs : MonoBehaviour {

	public string _nameSounfIdle;
	public string _nameSoundDestroy;
	void OnBecameVisible () {
		if(_nameSounfIdle!=null){
			AudioControl.Instance.OpenSound(_nameSounfIdle);
		}
	}
	public void call () {
		if(_nameSoundDestroy!=null){
			AudioControl.Instance.OpenSound(_nameSoundDestroy);
			if(_nameSounfIdle!=null){
				AudioControl.Instance.StopSound(_nameSounfIdle);
			}
		}
	}
	void OnBecameInvisible () {
		if(_nameSounfIdle!=null){
			AudioControl.Instance.StopSound(_nameSounfIdle);
		}
	}
}
