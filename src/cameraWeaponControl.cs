/*
 * Weapon-select scene logic. Start sets the level to Map1, writes ammo prefs dan4 to dan6 as 200,
 * 150 and 40, and fills _gunOri with 0, 2, 4 and 6. Play loads that level, and Escape or back
 * loads Start.
 */
using UnityEngine;
using System.Collections.Generic;
public class cameraWeaponControl : MonoBehaviour {


    public static List<float> _gunOri;
    public static string _levelName;
    void Start () {
    	
    	_levelName = "Map1";
    	PlayerPrefs.SetInt("dan4",200);
    	PlayerPrefs.SetInt("dan5",150);
    	PlayerPrefs.SetInt("dan6",40);

		_gunOri = new List<float>();
		for (int i = 0; i < 4; i++) {
			_gunOri.Add(2*i);
			
		}
	}
	public void Play () {
		Application.LoadLevel(_levelName);
		AudioControl.Instance.OpenSound("buuton");
	}
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.LoadLevel("Start");
		}
	}
	public void back () {
		Application.LoadLevel("Start");
		AudioControl.Instance.OpenSound("buuton");
	}
}
