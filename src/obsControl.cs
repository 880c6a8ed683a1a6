/*
 * Destructible obstacle: hit lowers hp and flashes the sprites red for 0.05 s on every hit. The
 * hit that first takes hp to zero or below plays effects, disables the colliders and may drop a
 * random pickup. It also adds score and destroys the object after delayTime. A "thungdie" obstacle
 * also bursts, dealing 5 damage to enemies, obstacles and bay objects within 1 unit, so nearby
 * obstacles can set each other off.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
public class obsControl : MonoBehaviour {
public callSoundObs _soundObs;
public float hp;
public Animator _ani;
public GameObject eff;
public string _aniName;
public BoxCollider2D[] _box;
public SpriteRenderer[] ren;
public GameObject effno;
public GameObject[] item;
public float delayTime=1f;
public float _score=1f;
	public void hit(float dame){
		hp-=dame;
		// True only on the hit that crosses from positive to zero or below: with hp 3 and dame 5,
		// hp becomes -2 and -2+5 is 3, so it dies; a second hit leaves -7 and -2, so it does not
		// run again.
		if(hp<=0 && hp+dame>0){
		if(effno!=null){
		Transform ef=PoolManager.Pools["eff"].Spawn(effno.name);
		ef.position=transform.position;
		}
			if(_ani!=null){
	        _ani.Play(_aniName,0,0f);
			}
			Transform ef1=PoolManager.Pools["eff"].Spawn(eff.name);
			ef1.position=transform.position;
			// Colliders are disabled before no() runs, so the overlap query does not return this
			// obstacle and hit it again.
			for(int a=0;a<_box.Length;a++){
					_box[a].enabled=false;
			}
             if(_aniName=="thungdie"){
             no();
             }
             if(item.Length>0){
             PoolManager.Pools["game"].Spawn(item[Random.Range(0,item.Length)]).position=transform.position;
             }
             PlayerControl.Instance.ChangScore(_score);
			Destroy(gameObject,delayTime);
            if(_soundObs!=null){
            _soundObs.call();
            }
		}
		StartCoroutine(hiteff());
	}
	void no(){
						// Takes every collider on mask 50432 within 1 unit and deals a fixed 5
						// damage through the hit handler that matches its tag.
						Collider2D[] objectsInRange = Physics2D.OverlapCircleAll(transform.position, 1,50432);
						foreach (Collider2D col in objectsInRange)
						{
								if (col.tag == "enemy")
								{
									col.gameObject.GetComponent<EnemyControl>().hit(5f);
								}
								else if(col.tag == "obs")
								{
									col.gameObject.GetComponent<obsControl>().hit(5f);
								
								}
								else if (col.tag == "bay")
								{
									col.gameObject.GetComponent<BayControl>().hit(5f);
								
								}
					
						}
}
	IEnumerator hiteff(){
		for(int a=0;a<ren.Length;a++){
		ren[a].color=Color.red;
		}
		yield return new WaitForSeconds(0.05f);
			for(int a=0;a<ren.Length;a++){
		ren[a].color=Color.white;
		}

	}
}
