/*
 * Locks the camera into a mission stop at x = 65 while enemies under this object are alive. It
 * wakes the boss and the hoi object when the camera arrives. When no children remain, it releases
 * the camera back to moving and removes itself.
 */
using UnityEngine;
public class Miss2Map1 : MonoBehaviour {
	public GameObject Boss;
	public GameObject hoi;
	void OnEnable () {
		cameraControl.PosX=65f;
		cameraControl._stt=cameraControl._status.mission;
	}
	void Update () {
		// The 0.1 tolerance waits until the camera has practically reached 65. The active check
		// turns the boss on only once.
		if(Mathf.Abs(Camera.main.transform.position.x-65)<=0.1f){
			if(Boss!=null && !Boss.activeInHierarchy){
				Boss.SetActive(true);
				hoi.SetActive(true);
				}
			
			}
		// childCount counts only direct children.
		if(transform.childCount<=0){
			cameraControl._stt=cameraControl._status.move;
			Destroy(this.gameObject);
			}
	}
}
