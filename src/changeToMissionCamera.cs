using UnityEngine;
public class changeToMissionCamera : MonoBehaviour {
	public GameObject hoi1;
	public float PosX = 105f;
	void OnBecameVisible()
	{
		// A fixed X of 105 is used here, and the PosX field is not read.
		cameraControl._stt = cameraControl._status.mission;
		cameraControl.PosX = 105f;
		if(hoi1!=null){
	    	hoi1.SetActive(true);
	    }
	}
}
