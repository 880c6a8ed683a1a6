/*
 * Runs a boss that picks a random x position from _pos, runs toward it, slides the last stretch
 * and then fires a burst of 2 or 3 pooled bullets before picking a new position. Update moves the
 * boss in the run and slide states and hands control to Attack once it is within 0.2 units. Attack
 * then reschedules itself through Invoke every 0.5 s and schedules Fire 0.1 s after each shot.
 * Attack and Update share _stt, indexPos and countAttack. Death is read from EnemyControl.hp and
 * handled once, in Update.
 */
using UnityEngine;
using PathologicalGames;

public class Boss1_1_2Control : MonoBehaviour {

	public enum _status{idle,slide,run,attack,die};

	public Animator _ani;

	public GameObject _bullet;

	public float[] _pos;

	public Transform _posAtaack;

	int indexPos;

	int countAttack ;

	public EnemyControl _enemy;

	_status _stt;
	// Use this for initialization
	void OnEnable () {
		_stt = _status.run;
		// Integer Random.Range excludes its upper bound, so every element of _pos can be chosen;
		// _pos must not be empty.
		indexPos = Random.Range(0,_pos.Length);
		_ani.Play("run",0,0);
		AudioControl.Instance.OpenSound("nguarun");
	}
	void Update(){
		if( _enemy.hp <= 0){
			//death
			if( transform.parent != null){
				transform.parent = null;
				_ani.Play("die",0,0);
				gameObject.layer = LayerMask.NameToLayer("invi");
				Destroy(gameObject,2);
				PlayerControl.Instance.ChangScore(_enemy.score);
				AudioControl.Instance.StopSound("nguarun");
			}
		}
		else
		{
			if (_stt == _status.run) {
				transform.position = Vector3.MoveTowards(transform.position,new Vector3(_pos[indexPos],transform.position.y,transform.position.z),Time.smoothDeltaTime*4);
				// The 2-unit threshold only switches the animation and sound. Movement continues
				// at the same speed until the 0.2-unit check in the slide state.
				if( Mathf.Abs(transform.position.x - _pos[indexPos]) <= 2){
					_stt = _status.slide;
					_ani.Play("slide",0,0);
					// Integer range 2..4 gives a burst of 2 or 3 shots.
					countAttack = Random.Range(2,4);
					AudioControl.Instance.StopSound("nguarun");
					AudioControl.Instance.OpenSound("nguatruot");
				}
			}
			else if( _stt == _status.slide){
				transform.position = Vector3.MoveTowards(transform.position,new Vector3(_pos[indexPos],transform.position.y,transform.position.z),Time.smoothDeltaTime*4);
				if( Mathf.Abs(transform.position.x - _pos[indexPos]) <= 0.2f){
					_stt = _status.attack;
					Attack();
				}
			}
		}
	}
	void Attack(){
		if (_enemy.hp <= 0)
			return;
		if (_stt == _status.attack) {
			if (countAttack > 0) {
				// Turns to face the player: y rotation 180 when the player is to the right.
				if (transform.position.x < PlayerControl.Instance.transform.position.x) {
						transform.eulerAngles = new Vector3 (0, 180, 0);
				} else {
						transform.eulerAngles = Vector3.zero;
				}
				_ani.Play ("attack", 0, 0);
				countAttack--;
				Invoke ("Fire", 0.1f);
				// Attack calls itself through Invoke. With countAttack 3, shots start at 0, 0.5
				// and 1.0 s, and at 1.5 s the else branch sends the boss back to running.
				Invoke ("Attack", 0.5f);
			} else {
					_stt = _status.run;
					_ani.Play ("run", 0, 0);
					AudioControl.Instance.OpenSound("nguarun");
					indexPos = Random.Range (0, _pos.Length);
					if( _pos[indexPos] > transform.position.x){
						transform.eulerAngles = new Vector3(0,180,0);
					}
					else
					{
						transform.eulerAngles = Vector3.zero;
					}
			}
		}

	}
	void Fire(){
		if (_enemy.hp <= 0)
			return;
		Transform t = PoolManager.Pools ["game"].Spawn (_bullet.name);
		t.position = _posAtaack.position;
		// With y rotation 0, right.x is 1 and the bullet moves left at 4 units/s. With y rotation
		// 180, right.x is -1 and it moves right.
		t.GetComponent<Rigidbody2D> ().velocity = new Vector2 (-4 * Mathf.Sign (transform.right.x), 0);
		AudioControl.Instance.OpenSound ("nguaban");
	}
}
