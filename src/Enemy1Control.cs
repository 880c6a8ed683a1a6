/*
 * Runs an infantry enemy that waits in a ngoi, nam or dung pose (_typeAni) until woken, then
 * cycles attack → idle → run → attack. It is woken when the player comes within 4.5 units, when
 * AttackControl's _ThucTinhDe event fires while it is visible, or at once if _checkRunStart is
 * set. attack chooses a melee raycast (AttackDao) within 1.5 units of the player and a bullet from
 * an _origin point (attack1) otherwise. BackToWait, idle and move then chain through Invoke into
 * the next run. _checkAttack records the event subscription so the start, disable, invisible and
 * Deactive paths unsubscribe.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class Enemy1Control : MonoBehaviour {
	public enum _status{wait, idle,run,attack,die};

	public Rigidbody2D _rig;

	public EnemyControl _enemy;

	public Animator _ani;

	public bool _attack;

	//type = 0 -> attack
	//type = 1 -> random attack
	public float typeAttack;

	public  float speed;

	public GameObject _bullet;

	public float typeAniStart;

	public bool _checkRunStart;

	public Transform[] _origin;

	int indexOrigin;

	Vector3 _posCheckOri;

	Vector3 _target;

	/// <summary>
	/// Order matches _box: _box[i] is the collider for pose _strs[i], so _box needs at least three
	/// entries.
	/// </summary>
	string[] _strs = {"ngoi","nam","dung"};

	public string _typeAni;

	int attack_now;

	/// <summary>
	/// Set to 1 only once WakeUp has been added to _ThucTinhDe.
	/// </summary>
	int _checkAttack;

	public BoxCollider2D[] _box;

	public _status _stt;

	bool _visible;

	// Use this for initialization
	void OnEnable () {
		_ani.Play ("dung", 0, 0);
		if( ! _checkRunStart){
			_ani.SetFloat ("action", 0);
			_ani.SetFloat ("typeidle", typeAniStart);
			_stt = _status.wait;
			StartCoroutine( callWakeUp());
		}
		else
		{
			RunStart();
		}
	}
	void RunStart(){
		_ani.SetFloat ("action", 1);
		_ani.SetFloat ("typeidle", typeAniStart);
		// Enables only the collider whose pose matches _typeAni.
		for( int i = 0 ; i < 3 ; i++){
			if( _typeAni == _strs[i]){
				_box[i].enabled = true;
			}
			else
			{
				_box[i].enabled = false;
			}
		}
		_stt = _status.run;
		_ani.SetFloat ("action", 1);
		// The target lies 2–3 units along local left, the same way Translate(Vector3.left) moves
		// the enemy in FixedUpdate.
		_target = transform.position - transform.right*Random.Range(2f,3f); 
		_visible = true;
		_attack = true;
	}
	IEnumerator callWakeUp(){
		// Waits one frame; if _attack was set meanwhile, no subscription is made.
		yield return null;
		if( ! _attack){
			AttackControl.Instance._ThucTinhDe += WakeUp;
			_checkAttack = 1;
		}
	}
	/// <summary>
	/// The argument is ignored; the event only wakes an enemy that is visible.
	/// </summary>
	void WakeUp(float atsm){
		if( _visible)
			_attack = true;
	}
	void callStart(){
		// FixedUpdate calls this every step while _attack is set, but it acts only from wait, and
		// switching to attack makes later calls do nothing.
		if (_stt == _status.wait) {
			_ani.Play (_typeAni, 0, 0);
			for( int i = 0 ; i < 3 ; i++){
				if( _typeAni == _strs[i]){
					_box[i].enabled = true;
				}
				else
				{
					_box[i].enabled = false;
				}
			}
			AudioControl.Instance.OpenSound("enemyso");
			_ani.SetFloat ("action", 4);
			Invoke ("callattack", 0.5f);
			_stt = _status.attack;
			if( _checkAttack == 1){
				AttackControl.Instance._ThucTinhDe -= WakeUp;
			}
		}
	}
	void callattack(){
		// Skipped if the enemy has already gone idle before the 0.5 s delay ends.
		if (_stt != _status.idle) {
			attack (0);
		}
	}
	void OnDisable(){
		_visible = false;
		if (_checkAttack == 1) {
			AttackControl.Instance._ThucTinhDe -= WakeUp;
		}
	}
	void OnBecameVisible(){
		_visible = true;
	}
	void OnBecameInvisible(){
		_visible = false;
		if (_checkAttack == 1) {
			AttackControl.Instance._ThucTinhDe -= WakeUp;
		}
		// Leaving view removes the enemy outright, not just pauses it.
		Destroy(gameObject);
	}
	void FixedUpdate () {
		if (_visible) {
			if( _attack){
					callStart();
					if( _stt == _status.run){

						// attack_now (0 or 1, set in move) lets a run end early when the player is
						// within 1 unit.
						if(  attack_now == 1 &&  Vector3.Distance(transform.position,PlayerControl.Instance.transform.position) < 1){

							attack(0);
							attack_now = 0;
						}
						Ray2D rayLeft = new Ray2D(new Vector2(transform.position.x,transform.position.y - 0.1f),new Vector2(_target.x-transform.position.x,0));
						// A 0.5-unit horizontal ray toward the target, just below centre, against
						// mask 8448. Any hit stops the run and attacks.
						RaycastHit2D hit = Physics2D.Raycast(rayLeft.origin, rayLeft.direction, 0.5f, 8448);
						if( hit.collider != null){
							attack(0);
							attack_now = 0;
						}
						else if( _typeAni == "dung"){
							
							// For a standing enemy, a second ray just above centre switches to the
							// crouch animation when blocked.
							RaycastHit2D hit1 = Physics2D.Raycast(transform.position+ Vector3.up*0.1f, new Vector2(_target.x-transform.position.x,0), 0.5f, 8448);
							if( hit1.collider != null){
								_ani.Play("ngoi",0,0);
							}
						}
						transform.Translate(Vector3.left*3*Time.smoothDeltaTime);
						// Arrival within 0.1 units of the target ends the run with an attack.
						if( Mathf.Abs( _target.x - transform.position.x ) < 0.1f){
							attack(typeAttack);
						}
					}
			}
			else
			{
				// Until woken, the enemy wakes when the player comes within 4.5 units.
				if( Vector3.Distance(transform.position,PlayerControl.Instance.transform.position) < 4.5f){
					_attack = true;
				}
			}
			// Death is handled once and only while visible: score, die animation, tweens
			// cancelled, invisible layer, then Deactive after 1 s.
			if( _enemy._isdie && _stt != _status.die){
				PlayerControl.Instance.ChangScore(_enemy.score);
				_stt = _status.die;
				_ani.SetFloat("action",3);
				_ani.Play (_typeAni, 0, 0);
				LeanTween.cancel (gameObject);
				Invoke("Deactive",1);
				// Integer range 1..5 gives enemydie1 to enemydie4.
				AudioControl.Instance.OpenSound("enemydie"+Random.Range(1,5));
				gameObject.layer = LayerMask.NameToLayer("invi");
			}
		}
	}
	void Deactive(){
		Destroy(gameObject);
		if( _checkAttack == 1){
			AttackControl.Instance._ThucTinhDe -= WakeUp;
		}
	}
	void idle(){
		if (_stt == _status.attack && _visible) {
			_ani.Play (_typeAni, 0, 0);
			for( int i = 0 ; i < 3 ; i++){
				if( _typeAni == _strs[i]){
					_box[i].enabled = true;
				}
				else
				{
					_box[i].enabled = false;
				}
			}
			_stt = _status.idle;
			_ani.SetFloat ("action", 0);
			_ani.SetFloat ("typeidle", 5);
			// The enemy stays idle for 1 s before move starts the next run.
			Invoke ("move", 1);
		}
	}
	void move(){
		if (_stt != _status.run && _stt != _status.die) {
			attack_now = Random.Range (0, 2);
			// typeAttack 0 aims within ±1 unit of the player's x; otherwise the enemy wanders ±1
			// unit from where it stands.
			if (typeAttack == 0) {
				_target = PlayerControl.Instance.transform.position + Vector3.right * Random.Range (-1f, 1f);
			} else {
				_target = transform.position + Vector3.right * Random.Range (-1f, 1f);
			}
			// Rotation 0 faces left, used when the target is to the left; rotation 180 faces
			// right.
			if (transform.position.x - _target.x > 0) {
				transform.eulerAngles = Vector3.zero;
			} else {
				transform.eulerAngles = new Vector3 (0, 180, 0);
			}
			_stt = _status.run;
			_ani.SetFloat ("action", 1);
		}
	}
	void attack(float a){
		if( _stt != _status.die){
			_stt = _status.attack;
			if( transform.position.x > PlayerControl.Instance.transform.position.x){
				transform.eulerAngles = Vector3.zero;
			}
			else
			{
				transform.eulerAngles = new Vector3(0,180,0);
			}
			// The argument is replaced by distance: within 1.5 units gives melee (0), anything
			// farther gives a shot (1).
			if( Vector3.Distance(transform.position,PlayerControl.Instance.transform.position) < 1.5f){
				a = 0;
			}
			else
			{
				a = 1;
			}
			_ani.SetFloat("typeattack",a);
			switch( (int)_ani.GetFloat("typeattack")){
			case 0:
				LeanTween.cancel(gameObject);
				if( _typeAni != "dung"){
					_ani.SetFloat("action",2);
					Invoke("BackToWait",0.8f);
					AttackDao(0,0.2f);
				}
				else
				{
					_ani.SetFloat("action",2);
					// A standing enemy aims: tinhgoc's index 0–3 drives the animation and selects
					// the _origin point.
					int angle = tinhgoc(PlayerControl.Instance.transform.position);
						_ani.SetFloat("angleattack",angle);
					AttackDao(angle,0.2f);
					Invoke("BackToWait",0.8f);
				}
				break;
			case 1:
				LeanTween.cancel(gameObject);
				if( _typeAni != "dung"){
					_ani.SetFloat("action",2);
					if( _typeAni == "nam"){
						// Prone shots use origin 5 and crouched shots origin 4; callattack1 treats
						// both as horizontal.
						attack1(5,0,transform.position);
					}
					else
					{
						attack1(4,0,transform.position);
					}
					Invoke("BackToWait",0.8f);
				}
				else{
					_ani.SetFloat("action",2);
					int angle = tinhgoc(PlayerControl.Instance.transform.position);
						_ani.SetFloat("angleattack",angle);
						attack1(angle,0.3f,transform.position);
					Invoke("BackToWait",0.8f);
				}
				break;
			}
			_ani.Play (_typeAni, 0, 0);
		}
	}
	/// <summary>
	/// Maps the player's angle from the enemy to an aim index, symmetric about vertical. For
	/// example, 90° gives 3, 60° or 120° gives 2, 30° or 150° gives 1, and 0°, 180° or any downward
	/// angle gives 0. A zero input returns 0.
	/// </summary>
	int tinhgoc(Vector3 touchPoint){
		if( touchPoint != Vector3.zero){
			Vector3 aimDir = touchPoint - transform.position;

			float ang = Mathf.Atan2(aimDir.y,aimDir.x) * Mathf.Rad2Deg;
			if( ang > 80 && ang < 110){
				return 3;
			}
			else if( (ang > 45 &&  ang <= 80) || (ang >= 110 && ang < 145)){
				return 2;
			}
			else if( (ang > 15 && ang <= 45) || (ang >= 145 && ang < 165)){
				return 1;
			}
			return 0;
		}
		return 0;
	}
	void BackToWait(){
		if( _stt != _status.die){
			// Integer range gives 0 or 1, which decides how move picks the next target.
			typeAttack = Random.Range(0,2);
			idle();
		}
	}


	void attack1(int a,float timdelay, Vector3 pos){
		if( _stt != _status.die){
			// The index and position are stored in fields, so a second call before the Invoke
			// fires overwrites them.
			indexOrigin = a;
			_posCheckOri = pos;
			Invoke("callattack1",timdelay);
		}
	}

	void AttackDao(int a,float timdelay){
		if( _stt != _status.die){
			indexOrigin = a;
			Invoke("CallAttackDao",timdelay);
		}
	}
	void CallAttackDao(){
		if( _stt != _status.die){
			// Indices 0, 4 and 5 all test along _origin[0] with 0.9 range; the others use their
			// own origin and range 1. A hit on mask 512 deals 2 damage.
			if( indexOrigin == 0 || indexOrigin == 4 || indexOrigin == 5){
				RaycastHit2D ray1 = Physics2D.Raycast(transform.position,_origin[0].position - transform.position,0.9f, 512);
				if( ray1.collider != null){
					PlayerControl.Instance.hit(false,2);
					AudioControl.Instance.OpenSound("attackdao");
				}
			}
			else{
				RaycastHit2D ray1 = Physics2D.Raycast(transform.position,_origin[indexOrigin].position - transform.position,1, 512);
				if( ray1.collider != null){
					PlayerControl.Instance.hit(false,2);
					AudioControl.Instance.OpenSound("attackdao");
				}
			}
		}
	}
	void callattack1(){
		if( _stt != _status.die){
			Transform t = PoolManager.Pools ["game"].Spawn (_bullet.name);
			t.position = _origin [indexOrigin].position;
			AudioControl.Instance.OpenSound("sungenemy1");
			if( indexOrigin == 0 || indexOrigin == 4 || indexOrigin == 5){
				// A horizontal shot at speed 2, sent toward whichever side of the enemy the origin
				// lies.
				t.GetComponent<Rigidbody2D> ().velocity = Vector3.right * Mathf.Sign ((- _posCheckOri + _origin[indexOrigin].position).x)*2;
			}
			else{
				switch( indexOrigin){
				// Cases 1–3 tilt the bullet to 25°, 60° or 90° and mirror x by the origin's side,
				// at speed 2. For example, case 2 with the origin left of the enemy gives about
				// (-1, 1.73).
				case 1:
					t.eulerAngles = new Vector3(0,0,25);
					t.GetComponent<Rigidbody2D> ().velocity = new Vector2((t.right.x * Mathf.Sign ((- _posCheckOri + _origin[indexOrigin].position).x)),t.right.y)*2;
					break;
				case 2:
					t.eulerAngles = new Vector3(0,0,60);
					t.GetComponent<Rigidbody2D> ().velocity = new Vector2((t.right.x * Mathf.Sign ((- _posCheckOri + _origin[indexOrigin].position).x)),t.right.y)*2;
					break;
				case 3:
					t.eulerAngles = new Vector3(0,0,90);
					t.GetComponent<Rigidbody2D> ().velocity = new Vector2((t.right.x * Mathf.Sign ((- _posCheckOri + _origin[indexOrigin].position).x)),t.right.y)*2;
					break;
				}
			}
		}
	}
}
