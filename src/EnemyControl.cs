/*
 * Holds the health and damage values shared by each enemy script. When hit, it spawns a hit
 * effect, lowers hp, and sets _isdie when hp reaches zero, and the per-type controllers poll that
 * flag. It also briefly tints the sprites red.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
public class EnemyControl : MonoBehaviour {
	public GameObject effhit;
	public SpriteRenderer[] ren;
	public bool _isdie;
	public float dame;
	public float hp;
	public float score=1;
	public void hit(float _dame){
		Transform trs=PoolManager.Pools["eff"].Spawn(effhit.name);
		// Jitters the effect up to 0.2 units in x and y around the enemy.
		trs.position=transform.position+new Vector3(Random.Range(-0.2f,0.2f),Random.Range(-0.2f,0.2f),0);
		hp-=_dame;
		// For example, hp 3 hit for 2 leaves 1. A second hit leaves -1, which sets the flag.
		if(hp<=0){
			_isdie=true;
		}
		StartCoroutine(hiteff());
	}
	IEnumerator hiteff(){
		for(int i=0;i<ren.Length;i++){
			ren[i].color=Color.red;
		}
		yield return new WaitForSeconds(0.05f);
		for(int i=0;i<ren.Length;i++){
			ren[i].color=Color.white;
		}
	}
}
