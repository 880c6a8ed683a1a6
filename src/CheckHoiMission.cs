/*
 * Once every child is gone, switches the camera to the move state and removes this object.
 */
using UnityEngine;

public class CheckHoiMission : MonoBehaviour {

	void Update () {
		if( transform.childCount <= 0){
			cameraControl._stt = cameraControl._status.move;
			Destroy(gameObject);
		}
	}
}
