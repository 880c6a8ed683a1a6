/*
 * Once _enemy's hp is 0 or less, activates quai and sets the camera to mission mode with a stop at
 * x 58. OnCreat makes this happen once.
 */
using UnityEngine;
public class checkboss1Map1 : MonoBehaviour {

	 public obsControl _enemy;

	bool OnCreat;
	 public GameObject quai;
	 public Vector3 pos;
	 void Update () {
	 	if(_enemy.hp <= 0 && OnCreat == false){
	 		
            quai.SetActive(true);
            cameraControl._stt = cameraControl._status.mission;
			cameraControl.PosX = 58;
            OnCreat = true;
          }

	 }
}
