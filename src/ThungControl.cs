/*
 * An obstacle that, once visible with _visible set, plays its animation and is pushed left at 2
 * units per second, and that destroys itself when it leaves view. Touching the player while moving
 * spawns a pooled effect, deals dame with knockback, plays _bay's destroy sound if one is set, and
 * removes the obstacle.
 */
using UnityEngine;

public class ThungControl : MonoBehaviour {

	public bool move;
	public bool _visible;
	public Rigidbody2D _rig;
	public BayControl _bay;

	public string aniName = "thunglan";
	public Animator _ani;
	public GameObject _effDestroy;
	public float dame;
	void OnBecameVisible () {
		if (_visible) {
			move = true;
			_ani.Play(aniName,0,0);
		}
	}
	void OnBecameInvisible () {
		Destroy(gameObject);
	}
	void Update () {
		if (move) {
			_rig.velocity = new Vector2(-2,_rig.velocity.y);
		}
	}
	void OnCollisionEnter2D (Collision2D col) {
		if(col.gameObject.tag=="Player" && move){
			Transform _ef = PathologicalGames.PoolManager.Pools ["eff"].Spawn (_effDestroy.name);
			_ef.position = this.transform.position;
			_ef.right = this.transform.right;
			PlayerControl.Instance.hit(true,dame);
			if(_bay._callsound != null){
				_bay._callsound.call();
			}
			Destroy(gameObject);
		}
	}
	void OnCollisionStay2D (Collision2D col) {
		if(col.gameObject.tag=="ground" ){
			// Turns the right vector up to 0.1 per contact step toward the ground's, so the
			// obstacle tilts to match slopes.
			this.transform.right = Vector3.MoveTowards(this.transform.right,col.transform.right,0.1f);
		}
	}
}
