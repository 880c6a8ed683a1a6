/*
 * Enemy projectile from the "game" pool: each enable resets its sprite, physics and layer.
 * Touching the player moves it to layer "invi" and hits the player. Touching ground swaps the
 * sprite, freezes the body and despawns it after 1.5 s.
 */
using UnityEngine;
using PathologicalGames;
public class giaocontrol : MonoBehaviour {
public Sprite[] _spr;
public SpriteRenderer _ren;
public Rigidbody2D _rig;
private void OnEnable(){
_ren.sprite=_spr[0];
_rig.isKinematic=false;
gameObject.layer=LayerMask.NameToLayer("bulletEnemy");
}
void OnTriggerEnter2D(Collider2D col){
if(col.gameObject.tag=="Player"){
gameObject.layer=LayerMask.NameToLayer("invi");
 AudioControl.Instance.OpenSound("bulletsamurai");
 PlayerControl.Instance.hit(true,4f);
}
if(col.gameObject.tag=="ground"){
gameObject.layer=LayerMask.NameToLayer("invi");
_ren.sprite=_spr[1];
_rig.isKinematic=true;
Invoke("despawn",1.5f);
 AudioControl.Instance.OpenSound("bulletsamurai");
}
}
void despawn(){
// Skips despawning when the object is already inactive, such as after being returned to the pool.
if(gameObject.activeInHierarchy){
PoolManager.Pools["game"].Despawn(transform);
}
}
}
