/*
 * Runs a 2D enemy through the wait, attack, idle, run and die states in _stt. _typeAni picks one
 * of three poses, which sets the active hitbox in _box and the muzzle in _origin. The enemy starts
 * waiting until the _ThucTinhDe event or a nearby player sets _attack; with _checkRunStart it
 * starts already running. Update acts only while the enemy is on screen. An attack faces the
 * player, fires a pooled bomControl shot, and returns through BackToWait, idle and move.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
public class enemy2Control : MonoBehaviour {
public Rigidbody2D _rig;
public EnemyControl _enemy;
public Animator _ani;
public bool _attack;
public float typeAttack;
public float speed;
public GameObject _bullet;
public float typeAniStart;
public bool _checkRunStart;
public Transform[] _origin;
Vector3 _posCheckOri;
Vector3 _target;
int _checkAttack;
public string _typeAni;
/// <summary>
/// Positions 0 to 2 here index _box and _origin, so both arrays need at least three entries.
/// </summary>
string[] _strs={"ngoi","nam","dung"};
int attack_now;
public BoxCollider2D[] _box;


bool _visible;
public enum _status{
wait,
idle,
run,
attack,
die
}
_status _stt;
void OnEnable(){
_ani.Play("dung",0,0f);
if(!_checkRunStart){
_ani.SetFloat("action",0f);
_ani.SetFloat("typeidle",typeAniStart);
_stt=_status.wait;
StartCoroutine(callWakeUp());
}else{
RunStart();
}
}
void RunStart(){
		_ani.SetFloat("action",1f);
		_ani.SetFloat("typeidle",typeAniStart);
		for(int a=0;a<3;a++){
			if(_typeAni==_strs[a]){
				_box[a].enabled=true;
			}else{
				_box[a].enabled=false;
			}
		}
_stt=_status.run;
_ani.SetFloat("action",1);
_target=transform.position - transform.right * Random.Range(3f,4);
_visible=true;
_attack=true;
}
IEnumerator callWakeUp(){
// Waits one frame before checking _attack; the handler is added only if the enemy is still not
// attacking, and _checkAttack records that it must be removed later.
yield return null;
if(!_attack){
AttackControl.Instance._ThucTinhDe += WakeUp;
_checkAttack=1;
}
}
void WakeUp (float atsm) {
if(_visible){
_attack=true;
}
}
void callStart(){
// Runs once per enable: it leaves wait for attack, and nothing sets wait again, so later Update
// calls skip it.
if(_stt==_status.wait){
_ani.Play(_typeAni,0,0f);
for(int a=0;a<3;a++){
			if(_typeAni==_strs[a]){
				_box[a].enabled=true;
			}else{
				_box[a].enabled=false;
			}
		}
 _ani.SetFloat("action",4f);
AudioControl.Instance.OpenSound("enemyso");
Invoke("callattack",0.5f);
_stt=_status.attack;
	if(_checkAttack==1){
AttackControl.Instance._ThucTinhDe -= WakeUp;
	}
}
}
void callattack(){
if(_stt!=_status.idle){
attack(0f);
}
}
void OnDisable(){
_visible=false;
if(_checkAttack==1){
AttackControl.Instance._ThucTinhDe -= WakeUp;
}}
void OnBecameVisible(){
_visible=true;
}
void  OnBecameInvisible(){
_visible=false;
_enemy._isdie=true;
Destroy(gameObject);
if(_checkAttack==1){
AttackControl.Instance._ThucTinhDe -= WakeUp;
}}
void Update(){
if(_visible){
if(_attack){
callStart();
	if(_stt==_status.run){
		transform.Translate(Vector3.left*3*Time.smoothDeltaTime);
		if(Mathf.Abs(_target.x-transform.position.x)<0.1f){
			attack(0f);
		}
	if(attack_now==1){
			if(Vector3.Distance(transform.position,PlayerControl.Instance.transform.position)<1f){
			attack(0f);
			attack_now=0;
			}
		}
			// A 0.5-unit ray just below centre, aimed toward the target, starts an attack when it
			// hits mask 8448; if it misses, a "dung" enemy casts just above centre and plays
			// "ngoi" when that ray hits.
			Ray2D ray1=new Ray2D( new Vector2(transform.position.x,transform.position.y-0.1f),new Vector2(_target.x-transform.position.x,0));
			RaycastHit2D hit=Physics2D.Raycast(ray1.origin,ray1.direction,0.5f,8448);
				if(hit.collider!=null){
				attack(0f);
				attack_now=0;
				}else{
					if(_typeAni=="dung"){
						Ray2D ray11=new Ray2D( transform.position+Vector3.up*0.1f,new Vector2(_target.x-transform.position.x,0));
						RaycastHit2D hit1=Physics2D.Raycast(ray11.origin,ray11.direction,0.5f,8448);
						if(hit1.collider!=null){
						_ani.Play("ngoi",0,0f);
						}
					}
				}

	}

	}else{
			if(Vector3.Distance(transform.position,PlayerControl.Instance.transform.position)<4){
				_attack=true;
			}
	}
	// Runs only while visible, and only once, because every later state change checks for die; the
	// Random.Range(1,5) suffix picks sound 1 to 4.
	if(_enemy._isdie&&_stt!=_status.die){
		_stt=_status.die;
		_ani.SetFloat("action",3);
		PlayerControl.Instance.ChangScore(_enemy.score);
		_ani.Play(_typeAni,0,0f);
	LeanTween.cancel(gameObject);
	Invoke("Deactive",1f);
	AudioControl.Instance.OpenSound("enemydie"+Random.Range(1,5));
	gameObject.layer=LayerMask.NameToLayer("invi");
	}
	
}
}
void Deactive(){
	Destroy(gameObject);
	if(_checkAttack==1){
		AttackControl.Instance._ThucTinhDe -= WakeUp;
	}
}
void idle(){
		if(_stt==_status.attack&&_visible){
		_ani.Play(_typeAni,0,0f);
		for(int a=0;a<3;a++){
			if(_typeAni==_strs[a]){
				_box[a].enabled=true;
			}else{
				_box[a].enabled=false;
			}
		}
		_stt=_status.idle;
		_ani.SetFloat("action",0);
		_ani.SetFloat("typeidle",5);
		Invoke("move",1);
		}
}
void move(){
	if(_stt!=_status.run&&_stt!=_status.die){
		attack_now=Random.Range(0,2);
		_target=transform.position+Vector3.right*Random.Range(-1f,1f);
		// Yaw 0 when the target is to the left, 180 when it is to the right, so the local-left
		// Translate in Update heads toward the target.
		if(transform.position.x-_target.x>0){
			transform.eulerAngles=Vector3.zero;
		}else{
			transform.eulerAngles=new Vector3(0,180,0);
		}
		_stt=_status.run;
		_ani.SetFloat("action",1);
	}
}
/// <summary>
/// The argument is overwritten: typeattack becomes 0 within 1.5 units of the player and 1 beyond.
/// </summary>
void attack(float a){
	if(_stt!=_status.die){
	_stt=_status.attack;
		if(transform.position.x>PlayerControl.Instance.transform.position.x){
			transform.eulerAngles=Vector3.zero;
		}else{
			transform.eulerAngles=new Vector3(0,180,0);
		}
	if(Vector3.Distance(transform.position,PlayerControl.Instance.transform.position)<1.5f){
	a=0;
	}else{
	a=1;
	}
	_ani.SetFloat("typeattack",a);

// Timeline from t=0: the shot fires at 0.3 s and queues BackToWait for 0.9 s, but the BackToWait
// queued here runs at 0.8 s and switches to idle, so the later call only rerolls typeAttack.
LeanTween.cancel(gameObject);
if(_typeAni!="dung"){
		_ani.SetFloat("action",2);
		Invoke("attack",0.3F);
		_posCheckOri=PlayerControl.Instance.transform.position;
		Invoke("BackToWait",0.8f);
}else{
		_ani.SetFloat("action",2);
		Invoke("attack",0.3F);
		_posCheckOri=PlayerControl.Instance.transform.position;
		Invoke("BackToWait",0.8f);
}
			_ani.Play(_typeAni,0,0f);
	}
}
void BackToWait(){
if(_stt!=_status.die){
typeAttack=Random.Range(0,2);
	idle();
}
}
void attack(){
	if(_stt!=_status.die){
		for(int a=0;a<3;a++){
			if(_typeAni==_strs[a]){
			Transform it= PoolManager.Pools["game"].Spawn(_bullet.name);
			it.position=_origin[a].position;
			it.GetComponent<bomControl>().call(_origin[a].position,_posCheckOri);
			}
		}
	Invoke("BackToWait",0.6f);
	}
}
}
