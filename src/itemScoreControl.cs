/*
 * Pickup that returns to the "game" pool when off screen, or when the player touches it, which
 * also plays the item sound and adds score to the player.
 */
using UnityEngine;
using PathologicalGames;
public class itemScoreControl : MonoBehaviour {
public float score;
  void OnBecameInvisible(){
   // Despawns only while active, so an inactive object is not returned to the pool twice.
   if(gameObject.activeInHierarchy){
PoolManager.Pools["game"].Despawn(transform);
}
  }
    void OnCollisionEnter2D(Collision2D col){
       if (col.gameObject.tag == "Player")
        {
        AudioControl.Instance.OpenSound("item");
        PlayerControl.Instance.ChangScore(score);
  if(gameObject.activeInHierarchy){
PoolManager.Pools["game"].Despawn(transform);
}
        }
    }
}
