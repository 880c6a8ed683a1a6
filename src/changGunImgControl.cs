/*
 * Activates only the entry whose index equals the float index. A fractional index such as 1.5
 * matches none and hides them all.
 */
using UnityEngine;

public class changGunImgControl : MonoBehaviour {
	public GameObject[] sung;
	public void changsung (float index) {
		for (int i = 0; i < sung.Length; i++) {
			if(i==index){
				sung[i].SetActive(true);
			}else{
				sung[i].SetActive(false);
			}
			
		}
	}
}
