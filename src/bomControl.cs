using UnityEngine;

public class bomControl : MonoBehaviour {
	public Rigidbody2D _rig;
	public void call (Vector3 pos,Vector3 PlayerPos) {
		_rig.gravityScale = 0.4f;
		
		// x is a third of the horizontal gap, paired with a horizontal speed of 3.
		float x = (PlayerPos.x - pos.x)/3;
		// Solves for the launch speed needed to hit the player. g is 9.81 times the 0.4 gravity
		// scale, and the formula is vy = (dy + g·x²/2) / |x|.
		float y = ((PlayerPos.y - pos.y) + (9.81f * 0.4f * x*x)/2) / Mathf.Abs(x);
		// Out-of-range results are limited to 10 either way.
		if(Mathf.Abs(y)>=10){
			y = Mathf.Sign(y)*10;
		}

		_rig.angularVelocity = Random.Range(90,1800);
		
		_rig.velocity = new Vector2(3 * Mathf.Sign(x),y);
		
		
	}
}
