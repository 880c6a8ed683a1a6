/*
 * Each frame, shows _spr when sound is enabled and _spr2 otherwise. SetActive is called only when
 * the pair is out of step.
 */
using UnityEngine;

public class changimgsounfControl : MonoBehaviour {
	public GameObject _spr;
	public GameObject	_spr2;

	void Update()
	{
		if(AudioControl.enableSound){
			if(!_spr.activeInHierarchy	|| _spr2.activeInHierarchy){
				_spr.SetActive(true);
				_spr2.SetActive(false);
			}
		}else{
			if(_spr.activeInHierarchy	|| !_spr2.activeInHierarchy){
				_spr.SetActive(false	);
				_spr2.SetActive(true);
			}
		}
	}
}
