/*
 * Drives one enemy type through a loop of walking, attacking and idling. The loop runs on a status
 * enum and delayed Invoke calls: move starts a run, Update triggers attack, and BackToWait hands
 * control back to idle, which schedules the next move. The shared EnemyControl raises the death
 * flag, and Update reacts to it. The "dathung" variant first runs a short opening sequence tied to
 * a separate object before joining the loop.
 */
using UnityEngine;
using PathologicalGames;
public class Enemy4Control : MonoBehaviour {
    public Rigidbody2D _rig;
    public EnemyControl _enemy;
    public Animator _ani;
    public float speed;
	public GameObject _bullet;
	public bool _checkRunStart;
	/// <summary>
	/// Muzzle points, indexed the same way as _strs and _box.
	/// </summary>
	public Transform[] _origin;
	private Vector3 _posCheckOri;
	private Vector3 _target;
	/// <summary>
	/// Index 0 and 1 pair each animation type with the _box and _origin entry of the same index.
	/// </summary>
	private string[] _strs=new string[]{"nam","dung"};
	private int _checkAttack;
	public string _typeAni;
	private int attack_now;
	public BoxCollider2D[] _box;
	public bool dathung;
	public GameObject thung;
	private bool _visible;
	public enum _status{wait=0,idle,run,attack,die}
	private _status _stt;
	private void OnEnable(){
		_ani.Play("dung",0,0f);
		// A "dathung" enemy stays in the default wait status here, and its start is driven by
		// OnBecameVisible and da instead.
		if(!dathung){
			if(_checkRunStart==false){
				_ani.SetFloat("action",0);
				_stt=_status.wait;
			}
			else{
				RunStart();
			}
		}
	}
	/// <summary>
	/// Pushes the linked object into motion if one is set; otherwise it goes straight to idle.
	/// </summary>
	void dathug(){
		if(_stt!=_status.die){
			if(thung!=null){
				thung.GetComponent<ThungControl>().move=true;
				thung.GetComponent<Animator>().Play(thung.GetComponent<ThungControl>().aniName,0,0f);
			}
			else{
				idle();
			}
		}
	}
	void RunStart(){
		_ani.SetFloat("action",2);
		for(int i=0;i<2;i++){
			if(_typeAni==_strs[i]){
				_box[i].enabled=true;
			}
			else _box[i].enabled=false;
		}
		_stt=_status.run;
		// Local left along the facing, 3 to 4 units away, matching the direction Update translates
		// in.
		_target=transform.position-transform.right*Random.Range(3f,4f);
		_visible=true;
	}
	void callStart(){
		// The guard keeps this a one-shot start even though Update calls it every visible frame.
		if(_stt==_status.wait){
			_ani.Play(_typeAni,0,0f);
			for(int i=0;i<2;i++){
				if(_typeAni==_strs[i]){
					_box[i].enabled=true;
				}
				else _box[i].enabled=false;
			}
			_target=transform.position+Vector3.right*Random.Range(-1f,1f);
			_ani.SetFloat("action",2f);
			// The 0.5 s delay lets the start animation play before the first attack.
			Invoke("callattack",0.5f);
			_stt=_status.attack;
		}
	}
	void callattack(){
		if(_stt!=_status.idle)
		attack(0);
	}
	void OnDisable(){
		_visible=false;
	}
	void OnBecameVisible(){
		_visible=true;
		Invoke("da",0.8f);
	}
	void da(){
		if(dathung){
			_ani.SetFloat("action",4);
			Invoke("dathug",0.3f);
			// Puts the enemy into the normal loop after the opening sequence.
			Invoke("idle",1f);
		}
	}
	void OnBecameInvisible(){
		_visible=false;
		// Leaving the screen counts as death for the shared flag, and the object is destroyed at
		// once.
		_enemy._isdie=true;
		Destroy(this.gameObject);
	}
	void Update () {
		if(_visible){
			callStart();
			if(_stt==_status.run){
				// Translate works in local space, so with a 180 degree yaw this moves the enemy to
				// the world right, toward _target.
				transform.Translate(Vector3.left*3*Time.smoothDeltaTime);
				// For example, with _target.x = 7.0 and x = 7.05 the gap is 0.05 < 0.1, so the run
				// ends in an attack.
				if(Mathf.Abs(_target.x-transform.position.x)<0.1f){
					attack(0);
				}
				// The value 1, set randomly by move, makes the enemy break off its run when it
				// comes within 1 unit of the player.
				if(attack_now==1 && Vector3.Distance(transform.position,PlayerControl.Instance.transform.position)<1f){
					if(_stt==_status.run) attack(0);
					attack_now=0;
				}
				Ray2D ray=new Ray2D(new Vector2(transform.position.x,transform.position.y-0.1f),new Vector2(_target.x-transform.position.x,0));
				// Short probe ahead at foot height; a hit ends the run with an attack.
				RaycastHit2D hi=Physics2D.Raycast(ray.origin,ray.direction,0.5f,8448);
				if(hi.collider!=null ){
					if(_stt==_status.run) attack(0);
					attack_now=0;
					}
				else if(_typeAni=="dung"){
					 // Only the "dung" type probes slightly higher, and switches to the "ngoi"
					 // animation when something is there.
					 Ray2D rayk=new Ray2D(transform.position+Vector3.up*0.1f,new Vector2(_target.x-transform.position.x,0));
					RaycastHit2D hik=Physics2D.Raycast(rayk.origin,rayk.direction,0.5f,8448);
					if(hik.collider!=null){
						_ani.Play("ngoi",0,0f);
						}
					}
			}
				
			// The die status guard makes scoring and the death animation happen only once.
			if(_enemy._isdie && _stt!=_status.die){
				_stt=_status.die;
				PlayerControl.Instance.ChangScore(_enemy.score);
				_ani.SetFloat("action",1);
				_ani.Play(_typeAni,0,0f);
				LeanTween.cancel(this.gameObject);
				Invoke("Deactive",1f);
				// Moves the dying body to the "invi" layer.
				gameObject.layer=LayerMask.NameToLayer("invi");
			}			
		}
	}
	void Deactive(){
		Destroy(this.gameObject);
	}
	void idle(){
		// Only an attacking, visible enemy can go idle, so stray BackToWait calls after another
		// state change do nothing.
		if(_stt==_status.attack && _visible){
			// Picks a random type, 0 or 1 from the int overload, and enables the matching box.
			_typeAni=_strs[Random.Range(0,2)];
			for(int i=0;i<2;i++){
				if(_typeAni==_strs[i]){
					_box[i].enabled=true;
				}
				else _box[i].enabled=false;
			}
			_stt=_status.idle;
			_ani.SetFloat("action",0);
			_ani.Play(_typeAni,0,0f);
			Invoke("move",1f);
			}
	}
	void move(){
		if(_stt!=_status.run && _stt!=_status.die){
			attack_now=Random.Range(0,2);
			// The new target lies within 1 unit on either side. For example, x = 10 and target
			// 10.4 gives -0.4, which is not > 0, so the enemy turns 180 degrees and walks right.
			_target=transform.position+Vector3.right*Random.Range(-1f,1f);
			if(transform.position.x-_target.x>0){
				transform.eulerAngles=Vector3.zero;
			}
			else{
				transform.eulerAngles=new Vector3(0,180,0);
			}
			_stt=_status.run;
			_ani.SetFloat("action",2);
		}
	}
	/// <summary>
	/// The argument is overwritten before use and only selects the animator "action" value.
	/// </summary>
	void attack(float a){
		if(_stt!=_status.die){
			_stt=_status.attack;
			// Turns to face the player before the swing or shot.
			if(transform.position.x>PlayerControl.Instance.transform.position.x){
				transform.eulerAngles=Vector3.zero;
			}
			else{
				transform.eulerAngles=new Vector3(0,180,0);
			}
			LeanTween.cancel(this.gameObject);
			if(_typeAni=="dung"){
				// Within 0.7 units the "dung" type uses a melee strike (action 4) resolved 0.2 s
				// later. Otherwise it uses action 3 and a delayed call by the name "attack".
				if(Vector3.Distance(transform.position,PlayerControl.Instance.transform.position)<0.7f){
					a=4;
					Invoke("CallAttackDao",0.2f);
				}
				else{
					a=3;
					Invoke("attack",0.5f);
				}
				_ani.SetFloat("action",a);
				_posCheckOri=PlayerControl.Instance.transform.position;
				// After 0.8 s BackToWait returns the enemy to idle, which starts the next move.
				Invoke("BackToWait",0.8f);
			}
			else{
				_ani.SetFloat("action",3);
				Invoke("attack",0.5f);
				_posCheckOri=PlayerControl.Instance.transform.position;
				Invoke("BackToWait",0.8f);
			}
			_ani.Play(_typeAni,0,0f);
					}
	}
	void CallAttackDao(){
		if(_stt!=_status.die){
			Ray2D ray=new Ray2D(transform.position,-transform.right);
			// A 0.7 unit ray backing the melee animation; it damages the player only if it hits at
			// that moment.
			RaycastHit2D hi=Physics2D.Raycast(ray.origin,ray.direction,0.7f,512);
			if(hi.collider!=null){
				PlayerControl.Instance.hit(true,2f);
				AudioControl.Instance.OpenSound("attackdao");
				}
			}
		}
	void BackToWait(){
			if(_stt!=_status.die){
				idle();
				}
		}
	/// <summary>
	/// Fires one pooled bullet from the muzzle matching the current type, at speed 4 along the
	/// facing, then schedules BackToWait.
	/// </summary>
	void attack(){
			if(_stt!=_status.die){
				for(int i=0;i<2;i++){
					if(_typeAni==_strs[i]){
						Transform trs=PoolManager.Pools["game"].Spawn(_bullet.name);
						trs.position=_origin[i].position;
						trs.GetComponent<Rigidbody2D>().velocity=-transform.right*4;
						}
					}
				Invoke("BackToWait",0.6f);
					}
		}
}
