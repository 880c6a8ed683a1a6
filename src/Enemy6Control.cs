/*
 * Runs an ambush enemy that stays hidden and still until the player comes near. It then jumps in,
 * runs off in a random direction once it lands, and dies through the shared EnemyControl flag. It
 * also destroys itself when it leaves the screen.
 */
using UnityEngine;
using PathologicalGames;

public class Enemy6Control : MonoBehaviour {
	public EnemyControl _enemy;
	public Rigidbody2D _rig;
	public Animator _ani;
	public SpriteRenderer _spr;
	public GameObject Bullet;
	public Transform _trs;
	bool _move;
	bool die;
	void OnBecameInvisible(){
		Destroy(this.gameObject);
	}
	/// <summary>
	/// Reveals the enemy by turning on the sprite, animator and physics, then makes it hittable.
	/// </summary>
	void Attack(){
		_ani.enabled=true;
		_ani.Play("attack",0,0f);
		_spr.enabled=true;
		_rig.isKinematic=false;
		_rig.velocity=Vector3.up*3;
		gameObject.layer=LayerMask.NameToLayer("Enemy");
		// Random.Range with ints excludes the top value, so the sound name ends in 1 or 2.
		AudioControl.Instance.OpenSound("playerJump0"+Random.Range(1,3));

	}
	/// <summary>
	/// Throws a pooled projectile from _trs at speed 10 toward the local left.
	/// </summary>
	public void phigiao(){
		Transform trs=PoolManager.Pools["game"].Spawn(Bullet.name);
		AudioControl.Instance.OpenSound("samuraichem");
			trs.position=_trs.position;
			trs.right=-transform.right;
			trs.GetComponent<Rigidbody2D>().velocity=trs.right*10;
				
	}
	public void move(){
		if(Random.Range(0,2)==0)transform.eulerAngles=Vector3.zero;
			else transform.eulerAngles=new Vector3(0,180,0);
		_move=true;
		_ani.Play("run",0,0f);
	}
	void OnCollisionEnter2D(Collision2D col){
		// The first ground contact after the jump starts the run; later contacts are ignored once
		// _move is set.
		if(col.gameObject.tag=="ground" && _move==false && !die){
			move();
		}
	}
	void Update () {
		if(!die){
			if(_move==true){
				transform.Translate(Vector3.left*Time.smoothDeltaTime*2);
			}
			else{
				// Triggers when the player is less than 4 units to the left of the enemy or
				// anywhere to its right. For example, enemy x = 30 and player x = 27 gives 26 <
				// 27. The sprite check stops a second trigger.
				if(transform.position.x-4<PlayerControl.Instance.transform.position.x && _spr.enabled==false){
					Attack();
				}
			}
		}
		if(_enemy._isdie && !die){
			die=true;
			gameObject.layer=LayerMask.NameToLayer("invi");
			_ani.Play("die",0,0f);
			_move=false;
			Destroy(this.gameObject,1.5f);
			PlayerControl.Instance.ChangScore(_enemy.score);
		}
	}
}
