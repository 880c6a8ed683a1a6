/*
 * Moves vertically toward the static PosY and horizontally toward 2 units ahead of the player,
 * both at 7 units per second. This happens only while the camera's x is between 0 and maxx and the
 * player's x is 0 or more. In the move state it always follows. In the mission state it follows
 * only while its x is below PosX, and in the idle state it does not follow horizontally.
 */
using UnityEngine;

public class cameraControl : MonoBehaviour {
	public GameObject Player;
	public static float PosY;
	public static float PosX;
	public enum _status {
		idle,
		move,mission
	}
	public static _status _stt;
	public float maxx = 108;
	void Start () {
		_stt = _status.move;
		PosY = 0;
	}
	void Update () {
		if(transform.position.x>=0 ){
			if(transform.position.x <= maxx){
		
				if(Player.transform.position.x>=0){
					if(!Mathf.Approximately(transform.position.y,PosY)){
						
						transform.position = Vector3.MoveTowards(transform.position,
							new Vector3(transform.position.x,PosY,transform.position.z),
							Time.smoothDeltaTime * 7
							);
					}
					if(_stt==_status.move){

						transform.position = Vector3.MoveTowards(transform.position,
							new Vector3(Player.transform.position.x + 2,transform.position.y,transform.position.z),
							Time.smoothDeltaTime * 7
						);
						}else if(_stt == _status.mission){
							if(transform.position.x < PosX	){
								transform.position = Vector3.MoveTowards(transform.position,
									new Vector3(Player.transform.position.x + 2,transform.position.y,transform.position.z),
									Time.smoothDeltaTime * 7
							);
							}
						}
				}
			}
		}
		
	}
}
