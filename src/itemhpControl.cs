/*
 * Health pickup that returns to the "game" pool when off screen or when the player touches it. On
 * touch it adds _hp to the player, caps health at 100 and refreshes it.
 */
using UnityEngine;
using PathologicalGames;
public class itemhpControl : MonoBehaviour {
public float _hp=1f;
  void OnBecameInvisible(){
   if(gameObject.activeInHierarchy){
PoolManager.Pools["game"].Despawn(transform);
}
  }
    void OnCollisionEnter2D(Collision2D col){
       if (col.gameObject.tag == "Player")
        {
        PlayerControl.Instance._hp+=_hp;
        // Cap example: health 95 plus _hp 10 gives 105, which is set back to 100 before ChangHp
        // runs.
        if(PlayerControl.Instance._hp>100f){
        PlayerControl.Instance._hp=100f;
        }
PlayerControl.Instance.ChangHp();
  AudioControl.Instance.OpenSound("item");
  if(gameObject.activeInHierarchy){
PoolManager.Pools["game"].Despawn(transform);
}
        }
    }
}
