/*
 * Explosive projectile that bursts when it touches an object tagged enemy, bay, obs, ground or
 * groundcan. A burst damages nearby targets by dame, spawns an effect from the "eff" pool,
 * destroys the projectile and plays a sound. Entering "nuoc" while falling, or leaving it, spawns
 * a splash effect.
 */
using UnityEngine;
using PathologicalGames;
public class luuControl : MonoBehaviour {
public float dame;
public GameObject eff;
public Rigidbody2D _rig;
void no(){
						// Takes every collider on mask 50432 within 1 unit and calls the hit
						// handler of the component that matches its tag; other tags are ignored.
						Collider2D[] objectsInRange = Physics2D.OverlapCircleAll(transform.position, 1,50432);
						foreach (Collider2D col in objectsInRange)
						{
								if (col.tag == "enemy")
								{
									col.gameObject.GetComponent<EnemyControl>().hit(dame);
								
								}
								else if(col.tag == "obs")
								{
									col.gameObject.GetComponent<obsControl>().hit(dame);
								
								}
								else if (col.tag == "bay")
								{
									col.gameObject.GetComponent<BayControl>().hit(dame);
								
								}
					
						}
}
			void OnTriggerEnter2D(Collider2D col){
	if(col.gameObject.tag=="enemy"||col.gameObject.tag=="bay"||col.gameObject.tag=="obs"||col.gameObject.tag=="ground"||col.gameObject.tag=="groundcan"){
		no();
		PoolManager.Pools["eff"].Spawn(eff.name).position=transform.position;
		Destroy(gameObject);
		AudioControl.Instance.OpenSound("luuno");
	}
	if(col.gameObject.tag=="nuoc"){
	// Only a projectile moving downward splashes on entry.
	if(_rig.velocity.y<0){
	Transform eff=PoolManager.Pools["eff"].Spawn("efnuoc");
	eff.position=transform.position;
	}
	}
}
void OnTriggerExit2D(Collider2D col){
if(col.gameObject.tag=="nuoc"){
	Transform eff=PoolManager.Pools["eff"].Spawn("efnuoc");
	eff.position=transform.position;
}
}
}
