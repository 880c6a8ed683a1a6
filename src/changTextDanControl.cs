/*
 * Indices below 4 show infinite ammo. From 4 up, index 5 for example reads AttackControl.dan[1] as
 * the count and the pref "dan5" as the limit, which defaults to 100.
 */
using UnityEngine;

public class changTextDanControl : MonoBehaviour {

	public UILabel _lb;
	public void changtext (float index) {
		if(index<4f){
			_lb.text = "∞ / ∞" ;
		}else{
		_lb.text = ""+ AttackControl.dan[(int)index -4] + " / "+PlayerPrefs.GetInt("dan"+index,100);
		}
	}
}
