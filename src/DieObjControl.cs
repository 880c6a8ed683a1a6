/*
 * On enable, shows Kethuc and, two seconds later, loads SelectWeapon and restores timeScale to 1.
 */
using UnityEngine;

public class DieObjControl : MonoBehaviour {
	public GameObject Kethuc;
	void OnEnable(){
		Invoke("backToWeapon",2);
		Kethuc.SetActive(true);
	}
	void backToWeapon(){
		Application.LoadLevel("SelectWeapon");
		Time.timeScale = 1;
	}
}
