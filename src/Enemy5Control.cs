/*
 * Controls a boss-like enemy that is inactive on an "invi" layer until it is first seen. It then
 * plays an intro, idles and picks attacks in a repeating cycle. FixedUpdate applies slide movement
 * and the melee probe, and also watches the shared death flag. Landing on ground after a jump
 * returns the enemy to idle.
 */
using UnityEngine;
using PathologicalGames;
public class Enemy5Control : MonoBehaviour {
	public EnemyControl _enemy;
	public Rigidbody2D _rig;
	public GameObject Bullet;
	public Animator _ani;
	int typeAttack;
	int typeFire;
	float speed;
	public Transform[] _Origin;
	/// <summary>
	/// True while the enemy slides horizontally during an attack.
	/// </summary>
	bool attacktruot;
	public enum Status{start=0,idle,attack,die}
	Status _stt;
	void Start () {
		_stt=Status.start;
		gameObject.layer=LayerMask.NameToLayer("invi");
	}
	void OnBecameVisible(){
		if(_stt==Status.start){
			_ani.Play("start",0,0f);
			// 4.8 s gives the "start" animation time to finish before the enemy becomes hittable
			// in idle.
			Invoke("idle",4.8f);
		}
	}
	void FixedUpdate () {
		if(_enemy._isdie && _stt!=Status.die){
			_stt=Status.die;
			gameObject.layer=LayerMask.NameToLayer("invi");
			attacktruot=false;
			_ani.Play("die",0,0f);
			// Unparents the body so it stays in place while the die animation plays for the 3 s
			// before destruction.
			transform.parent=null;
			Destroy(gameObject,3);
			PlayerControl.Instance.ChangScore(_enemy.score);
		}
		else{
		if(_stt!=Status.die){
			if(attacktruot==true){
				// A negative speed moves the body along its local left, toward the direction it
				// faces.
				transform.Translate(Vector3.right*speed*Time.smoothDeltaTime);
				// Slide type 0 checks for a melee hit on every physics step of the slide.
				if(typeAttack==0)CallAttackDao();
			}
		
		}
		// Keeps the body within 6.4 units of the camera. For example, with the camera at x = 20
		// the range is 13.6 to 26.4.
		_rig.position=new Vector3(Mathf.Clamp(_rig.position.x,Camera.main.transform.position.x-6.4f,Camera.main.transform.position.x+6.4f),transform.position.y,0);
		}
	}
	void idle(){
		if(_stt!=Status.die){
			// The enemy only becomes hittable from the first idle, leaving the "invi" layer set in
			// Start.
			gameObject.layer=LayerMask.NameToLayer("Enemy");
			if(transform.position.x-PlayerControl.Instance.transform.position.x>0){
				transform.eulerAngles=new Vector3(0,0,0);
			}
			else transform.eulerAngles=new Vector3(0,180,0);
			_stt=Status.idle;
			attacktruot=false;
			_ani.Play("idle",0,0f);
			Invoke("Attack",0.5f);
		}
	}
	void Attack(){
		if(_stt!=Status.die){
			_stt=Status.attack;
			attacktruot=false;
			if(transform.position.x-PlayerControl.Instance.transform.position.x>0){
				transform.eulerAngles=new Vector3(0,0,0);
			}
			else transform.eulerAngles=new Vector3(0,180,0);
			// Within 2 units the enemy always slides to melee. Farther away it picks 0, 1 or 2 at
			// random.
			if(Vector3.Distance(transform.position,PlayerControl.Instance.transform.position)<=2){
				typeAttack=0;
			}
			else	typeAttack=Random.Range(0,3);
			if(typeAttack==0){
				attacktruot=true;
				AudioControl.Instance.OpenSound("samurailuot");
				speed=-6;
				// Slide type 0 chains into another Attack after 0.7 s, so it keeps re-evaluating
				// the distance while it is close.
				Invoke("Attack",0.7f);
			}
			else if(typeAttack==2){
				// Type 2 jumps and slides. OnCollisionEnter2D with ground then calls idle to close
				// the cycle.
				_rig.velocity=new Vector2(0,5);
				speed=-4;
				attacktruot=true;
			}
			_ani.SetFloat("action",typeAttack);
			_ani.Play("Attack",0,0f);
		}
	}
	void CallAttackDao(){
			Ray2D ray=new Ray2D(transform.position,-transform.right);
			RaycastHit2D hi=Physics2D.Raycast(ray.origin,ray.direction,0.7f,512);
			if(hi.collider!=null){
				PlayerControl.Instance.hit(true,2f);
				AudioControl.Instance.OpenSound("attackdao");
				}
	}
	/// <summary>
	/// Fires either one bullet from _Origin[1] or three from _Origin[0..2], each at speed 10 along
	/// its origin's right.
	/// </summary>
	void attackban(){
		if(_stt!=Status.die){
			typeFire=Random.Range(0,2);
			if(typeFire==0){
				Transform trs=PoolManager.Pools["game"].Spawn(Bullet.name);
				trs.position=_Origin[1].position;
				trs.right=_Origin[1].right;
				trs.GetComponent<Rigidbody2D>().velocity=trs.right*10;
				AudioControl.Instance.OpenSound("bulletsamurai");
			}
			else{
				for(int i=0;i<3;i++){
					Transform trs=PoolManager.Pools["game"].Spawn(Bullet.name);
					trs.position=_Origin[i].position;
					trs.right=_Origin[i].right;
					trs.GetComponent<Rigidbody2D>().velocity=trs.right*10;
				}
				AudioControl.Instance.OpenSound("bulletsamurai");
			}
			
		}
	}
	void OnCollisionEnter2D(Collision2D col){
		if(col.gameObject.tag=="ground" && _stt!=Status.die && _stt!=Status.start){
			idle();
		}
	}
}
