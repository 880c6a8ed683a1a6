/*
 * When seen, switches the camera to mission mode, which follows only up to x PosX, and activates
 * hoi1 if it is set.
 */
using UnityEngine;
public class changeToMissionCamera : MonoBehaviour {
	public GameObject hoi1;
	public float PosX = 105f;
	void OnBecameVisible()
	{
		cameraControl._stt = cameraControl._status.mission;
		cameraControl.PosX = PosX;
		if(hoi1!=null){
	    	hoi1.SetActive(true);
	    }
	}
}
