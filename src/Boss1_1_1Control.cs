/*
 * While its EnemyControl lives, the boss eases toward the player's x and drops a pooled bomb every
 * 30 frames. Once _isdie is set, it lets the camera move, spawns the death effect, enables Misss2,
 * awards score and destroys itself.
 */
using UnityEngine;
using PathologicalGames;
public class Boss1_1_1Control : MonoBehaviour
{


	public EnemyControl _enemy;
	public		GameObject 	_bullet;
	public GameObject Efdie;
	public GameObject Misss2;
	int frameCount = 0;
	void OnEnable()
	{
		AudioControl.Instance.OpenSound("maybaybay");
	}
	void Update ()
	{
		if(!_enemy._isdie)
		{
			// Lerp at 2×smoothDeltaTime eases toward the player's x while keeping its own y.
			this.transform.position = Vector3.Lerp (transform.position,new Vector3 (PlayerControl.Instance.transform.position.x,transform.position.y,0) ,Time.smoothDeltaTime*2);
			frameCount++;
			if(frameCount==30)
			{
				Transform bom = PoolManager.Pools["game"].Spawn(_bullet.name);
				bom.position = transform.position;
				frameCount=0;
				AudioControl.Instance.OpenSound("maybaythabom");
			}

		}
		else
		{
			cameraControl._stt=cameraControl._status.move;
			Instantiate(Efdie,transform.position,Quaternion.identity);
			Misss2.SetActive(true);
			PlayerControl.Instance.ChangScore(_enemy.score);
			Destroy(gameObject);
			AudioControl.Instance.OpenSound("otono");
			AudioControl.Instance.StopSound("maybaybay");
		}
	}
}
