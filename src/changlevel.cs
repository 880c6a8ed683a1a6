/*
 * Player contact loads the scene named in level, sets the unlock pref to 1 and destroys this
 * object.
 */
using UnityEngine;

public class changlevel : MonoBehaviour {
	public string level;
	public string unlock = "unlock2";
	void OnCollisionEnter2D (Collision2D col) {
		if(col.gameObject.tag=="Player"){
			
			Application.LoadLevel(level);
			PlayerPrefs.SetInt(unlock,1);
			Destroy(this.gameObject);
		}
	}
}
