using UnityEngine;
public class checmission1Map2 : MonoBehaviour {
	public obsControl _obs;
	public GameObject eff;
	public GameObject tank;
	public GameObject Hoi1;
	public float PosX = 94f;

		
	void	OnBecameVisible ()
	{
		cameraControl._stt = cameraControl._status.mission;
		cameraControl.PosX = PosX;
	}
	void Update() 
	{
		// Once the hp is 1 or less, the tank is revealed and the obstacle is hit for 6, once.
		if(_obs.hp <= 1){
			tank.SetActive(true);
			if(Hoi1!=null){
	    	Hoi1.SetActive(true);
	    }
			_obs.hit(6);
			enabled = false;
		}
	}
}
