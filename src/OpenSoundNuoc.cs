/*
 * Plays the "nuoc" sound each time this object is enabled.
 */
using UnityEngine;

public class OpenSoundNuoc : MonoBehaviour {
	void OnEnable () {
		AudioControl.Instance.OpenSound("nuoc");
	}
}
