/*
 * Handles a player bullet that goes back to the "game" pool when it leaves view or hits a tagged
 * collider, spawning an impact effect from the "eff" pool and playing a random sound from
 * _nameAudio. Ground tags use eff[0]. The enemy, obs and bay tags use eff[1] and pass dame to that
 * target's hit method. Water ("nuoc") only spawns a splash and lets the bullet pass.
 */
using UnityEngine;
using PathologicalGames;

public class BulletControl : MonoBehaviour {

	public GameObject[] eff;

	public float dame = 1;

	public Rigidbody2D _rig;

	public string[] _nameAudio;


	void OnBecameInvisible(){
		// Skips objects that are already inactive, such as a bullet despawned by a trigger before
		// it left view.
		if( gameObject.activeInHierarchy)
		PoolManager.Pools ["game"].Despawn (transform);
	}

	void OnTriggerEnter2D(Collider2D col){
		if( col.gameObject.tag == "ground" || col.gameObject.tag == "groundcan"){
			PoolManager.Pools ["game"].Despawn (transform);
			// eff needs at least two entries: index 0 for ground, index 1 for the other hits.
			Transform t = PoolManager.Pools ["eff"].Spawn (eff[0].name);
			t.position = transform.position;
			// Copying right makes the impact effect face the way the bullet was travelling.
			t.right = transform.right;
			AudioControl.Instance.OpenSound( _nameAudio [Random.Range (0, _nameAudio.Length)]);
		}
		if (col.gameObject.tag == "enemy") {
			PoolManager.Pools ["game"].Despawn (transform);
			Transform t = PoolManager.Pools ["eff"].Spawn (eff[1].name);
			t.position = transform.position;
			t.right = transform.right;
			AudioControl.Instance.OpenSound( _nameAudio [Random.Range (0, _nameAudio.Length)]);
			// The enemy-tagged object must carry an EnemyControl, or GetComponent returns null
			// here.
			col.gameObject.GetComponent<EnemyControl>().hit(dame);
		}
		if (col.gameObject.tag == "obs") {
			PoolManager.Pools ["game"].Despawn (transform);
			Transform t = PoolManager.Pools ["eff"].Spawn (eff[1].name);
			t.position = transform.position;
			t.right = transform.right;
			AudioControl.Instance.OpenSound( _nameAudio [Random.Range (0, _nameAudio.Length)]);
			col.GetComponent<obsControl>().hit(dame);
		}
		if (col.gameObject.tag == "bay") {
			PoolManager.Pools ["game"].Despawn (transform);
			Transform t = PoolManager.Pools ["eff"].Spawn (eff[1].name);
			t.position = transform.position;
			t.right = transform.right;
			AudioControl.Instance.OpenSound( _nameAudio [Random.Range (0, _nameAudio.Length)]);
			col.GetComponent<BayControl>().hit(dame);
		}
		if (col.gameObject.tag == "nuoc") {
			// A splash is spawned on entry only while the bullet is falling; on exit a splash is
			// always spawned.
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
