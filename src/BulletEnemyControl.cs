/*
 * Handles an enemy bullet that despawns when it leaves view or hits ground or the player, spawning
 * eff[0] or eff[1] from the "eff" pool at its position and direction. On the player it calls
 * PlayerControl.hit with attacknga and _dame. Water contact only spawns splash effects.
 */
using UnityEngine;
using PathologicalGames;

public class BulletEnemyControl : MonoBehaviour {

	public bool attacknga;

	public float _dame;
	
	public GameObject[] eff;

	public Rigidbody2D _rig;

	public string sound;

	void OnBecameInvisible(){
		if( gameObject.activeInHierarchy )
			PoolManager.Pools ["game"].Despawn (transform);
	}
	
	void OnTriggerEnter2D(Collider2D col){
		if( col.gameObject.tag == "ground"){
			PoolManager.Pools ["game"].Despawn (transform);
			Transform t = PoolManager.Pools ["eff"].Spawn (eff[0].name);
			t.position = transform.position;
			t.right = transform.right;
			// The sound plays only when a name is set.
			if( sound != null){
				AudioControl.Instance.OpenSound(sound);
			}
		}
		if (col.gameObject.tag == "Player") {
			PoolManager.Pools ["game"].Despawn (transform);
			Transform t = PoolManager.Pools ["eff"].Spawn (eff[1].name);
			t.position = transform.position;
			t.right = transform.right;
			// attacknga is passed through unchanged as the first argument of PlayerControl.hit.
			col.gameObject.GetComponent<PlayerControl>().hit(attacknga, _dame);
			if( sound != null){
				AudioControl.Instance.OpenSound(sound);
			}
		}
		if (col.gameObject.tag == "nuoc") {
			// Entry splashes only while the bullet is falling; exit splashes always.
			if(_rig.velocity.y < 0){
				Transform t = PoolManager.Pools ["eff"].Spawn ("efnuoc");
				t.position = transform.position;
			}
		}
	}
	void OnTriggerExit2D(Collider2D col){
		if (col.gameObject.tag == "nuoc") {
				Transform t = PoolManager.Pools ["eff"].Spawn ("efnuoc");
				t.position = transform.position;
		}
	}
}
