/*
 * On every enable, restarts the optional animation from its start and returns the object to the
 * "eff" pool after TimeDelay seconds.
 */
using UnityEngine;
using PathologicalGames;
public class deactiveOBJ : MonoBehaviour {
public Animator _ani;
public float TimeDelay=0.1f;
public string _aniName="nuoceff";
private void OnEnable(){
if(_ani!=null){
_ani.Play(_aniName,0,0f);

}
Invoke("Deactive",TimeDelay);
}
private void Deactive(){
PoolManager.Pools["eff"].Despawn(transform);
}}
