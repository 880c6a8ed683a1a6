/*
 * Destroys this object once it has no children left, then activates HoiConti if one is set.
 */
using UnityEngine;

public class CheckHoiDesTroy : MonoBehaviour {
	public GameObject HoiConti;
	void Update () {
		if( transform.childCount <= 0){
			Destroy(gameObject);
			if( HoiConti != null){
				HoiConti.SetActive(true);
			}
		}
	}
}
