/*
 * Pickup that returns itself to the "game" pool when it leaves the screen, or when the player
 * touches it, which also calls AttackControl.changdane and plays the item sound.
 */
using UnityEngine;
using PathologicalGames;
public class itemBulletControl : MonoBehaviour {
  void OnBecameInvisible(){
   // Despawns only while active, so an object already inactive is not returned again.
   if(gameObject.activeInHierarchy){
PoolManager.Pools["game"].Despawn(transform);
}
  }
    void OnCollisionEnter2D(Collision2D col){
       if (col.gameObject.tag == "Player")
        {
          AttackControl.Instance.changdane();
  AudioControl.Instance.OpenSound("item");
  if(gameObject.activeInHierarchy){
PoolManager.Pools["game"].Despawn(transform);
}
        }
    }
}
