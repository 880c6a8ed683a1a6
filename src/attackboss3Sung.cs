/*
 * Fires repeated three-shot bursts once it first becomes visible. _attack starts a burst and
 * schedules callattack 1 s later, which calls _attack again, so a burst starts every second until
 * the object is destroyed. Update destroys it and activates destroyOBJ once _enemy's hp falls to 0
 * or below.
 */
using UnityEngine;
using System.Collections;


public class attackboss3Sung : MonoBehaviour {
     public	EnemyControl  _enemy;
    public GameObject Bullet;
    public Animator _ani;
	public GameObject effFire;

    public	GameObject destroyOBJ;
    public Transform _posAttack ;
	/// <summary>
	/// Keeps the firing loop from starting twice if the object leaves the screen and comes back.
	/// </summary>
	bool attacking;

	void OnBecameVisible () {
		if(!attacking){
			attacking=true;
			_attack();
		}
	}
    public void _attack(){
    	StartCoroutine("attack");
    	Invoke("callattack",1);
    }
    void Update () {
		if(_enemy.hp <=0){
	
            destroyOBJ.SetActive(true);
		 	Destroy(gameObject);
		}
    }
    void callattack () {
    	_attack();
    }
    /// <summary>
    /// Spawns three bullets from the "game" pool 0.1 s apart at _posAttack. Each faces opposite
    /// this transform's right but always moves at 6 units per second toward world left, and each
    /// comes with an effect from the "eff" pool and a shot sound.
    /// </summary>
    IEnumerator attack () {
    	
    		Transform _bullet = PathologicalGames.PoolManager.Pools["game"].Spawn(Bullet.name);
			_bullet.position = _posAttack.position;
			_bullet.right = -this.transform.right;
			_bullet.GetComponent<Rigidbody2D>().velocity = Vector3.left*6;
    	_ani.Play("attackboss3",0,0);
    	Transform eff = PathologicalGames.PoolManager.Pools["eff"].Spawn( effFire.name	);
			eff.position = _posAttack.position;
			eff.right = -this.transform.right;  
    	AudioControl.Instance.OpenSound("sungenemy1");
    	yield return new WaitForSeconds(0.1f);
    	_ani.Play("attackboss3",0,0);
    		Transform _bullet1 = PathologicalGames.PoolManager.Pools["game"].Spawn(Bullet.name);
			_bullet1.position = _posAttack.position;
			_bullet1.right = -this.transform.right;
			_bullet1.GetComponent<Rigidbody2D>().velocity = Vector3.left*6;
			Transform eff1 = PathologicalGames.PoolManager.Pools["eff"].Spawn( effFire.name	);
			eff1.position = _posAttack.position;
			eff1.right = -this.transform.right;
			AudioControl.Instance.OpenSound("sungenemy1");
    	yield return new WaitForSeconds(0.1f);
    	_ani.Play("attackboss3",0,0);
    		Transform _bullet2 = PathologicalGames.PoolManager.Pools["game"].Spawn(Bullet.name);
			_bullet2.position = _posAttack.position;
			_bullet2.right = -this.transform.right;
			_bullet2.GetComponent<Rigidbody2D>().velocity = Vector3.left*6;
			AudioControl.Instance.OpenSound("sungenemy1");
			Transform eff2 = PathologicalGames.PoolManager.Pools["eff"].Spawn( effFire.name	);
			eff2.position = _posAttack.position;
			eff2.right = -this.transform.right;
    }
}
