using UnityEngine;
using System.Collections;
using PathologicalGames;
public class BayControl : MonoBehaviour
{
	public float hp;
	public float dame;
	public GameObject _effhit;
	public GameObject _effDestroy;
	public SpriteRenderer[] ren;
	public GameObject[] item;
	public float score=1;
	public callSoundObs _callsound;
	/// <summary>
	/// Each hit flashes the sprites red for 0.05 s; at zero HP it blasts nearby objects, drops an
	/// item and adds score. A dead one takes no more hits.
	/// </summary>
	public void hit (float _dame)
	{	
		if(hp<=0) return;
		hp-=_dame;
		if(ren.Length>0)
		StartCoroutine(	hiteff());
		if(hp<=0)
		{
			Transform boom=PoolManager.Pools["eff"].Spawn(_effDestroy.name);
			boom.position=transform.position+new Vector3(Random.Range(-0.4f,0.4f),Random.Range(-0.4f,0.4f));
			// Destroy takes effect at the end of the frame, so no() and the item spawn below still
			// use this position.
			Destroy(gameObject);
			// Its own collider is off before the blast, so the blast cannot hit it again.
			GetComponent<Collider2D>().enabled=false;
			no();
			// item must not be empty, or Random.Range gives 0 and indexing fails.
			PoolManager.Pools["game"].Spawn (item[Random.Range (0,item.Length)]).position = transform.position;
			PlayerControl.Instance.ChangScore(score);
		}
		else
		{Transform e=PoolManager.Pools["eff"].Spawn(_effhit.name);
			e.position=transform.position;
		}
	}
	void no ()
	{
		// Deals 5 to everything tagged within radius 1, including other BayControl objects, so
		// blasts can chain.
		Collider2D[] objcol=Physics2D.OverlapCircleAll (transform.position,1,50432);
		foreach (var o in objcol) {
			if(o.tag=="enemy")
			{
				o.GetComponent<EnemyControl>().hit(5);
			}
			else if(o.tag=="obs")
			{
				o.GetComponent<obsControl>().hit(5);
			}
			else if(o.tag=="bay")
			{
				o.GetComponent<BayControl>().hit(5);
			}
			}
		if(_callsound!=null)
			{
			_callsound.call();
			}
	}
	/// <summary>
	/// If the object is destroyed within 0.05 s, the colour is never reset.
	/// </summary>
	IEnumerator hiteff()
	{
		for(int i=0;i<ren.Length;i++)
		ren[i].color=Color.red;
		yield return new WaitForSeconds(0.05f);
		for(int i=0;i<ren.Length;i++)
		ren[i].color=Color.white;
	}
}
