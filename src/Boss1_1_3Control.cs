/*
 * Runs a stationary shooter that starts a firing coroutine the first time it becomes visible. Fire
 * loops until EnemyControl._isdie, waiting 1–3 s between shots, and each shot spawns a muzzle
 * effect and a pooled bullet at PosAttack. Update watches hp and, once, plays the die animation,
 * spawns an effect, awards score and destroys the object after 1.5 s.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class Boss1_1_3Control : MonoBehaviour {
	public EnemyControl _enemy;
	public Animator _ani;
	public Transform PosAttack;
	
	public Animator animator;
	
	bool die;
	bool firing;
	
	public GameObject _eff;
	
	public GameObject _bullet;

	public GameObject _effnor;
	void OnBecameVisible(){
		// Only the first visibility event starts the Fire loop.
		if (!firing) {
			firing = true;
			StartCoroutine (Fire ());
		}
	}
	void Update(){
		if (_enemy.hp <= 0 && !die) {
			animator.Play("die",0,0);
			gameObject.layer = LayerMask.NameToLayer("invi");
			Transform t = PoolManager.Pools ["eff"].Spawn (_effnor .name);
			t.position = transform.position;
			Destroy(gameObject,1.5f);
			PlayerControl.Instance.ChangScore(_enemy.score);
			transform.parent = null;
			die = true;
		}
	}
	IEnumerator Fire(){
		while (!_enemy._isdie) {
				yield return new WaitForSeconds (Random.Range(1f,3f));
				// Checked again after the wait, so no shot is fired if the enemy died during the
				// delay.
				if (!_enemy._isdie) {
					_ani.Play ("attack1", 0, 0);
					AudioControl.Instance.OpenSound ("tankfire");
					Transform _e = PoolManager.Pools ["eff"].Spawn (_eff.name);
					_e.position = PosAttack.position;
					Transform _b = PoolManager.Pools ["game"].Spawn (_bullet.name);
					_b.position = PosAttack.position;
					// The bullet always travels left at 4 units/s, whatever the enemy's rotation.
					_b.GetComponent<Rigidbody2D> ().velocity = Vector3.left * 4;
			}
		}
	}
}
