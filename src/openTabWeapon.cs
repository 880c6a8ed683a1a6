/*
 * Shows only the panel at index and hides the others, greys its label and sets the rest white,
 * then plays the button sound.
 */
using UnityEngine;

public class openTabWeapon : MonoBehaviour {
public GameObject[] widgetMang;
public UILabel[] _lb;
public int index;
public void click(){
// _lb is read at every index of widgetMang, so it needs at least as many entries.
for(int a=0;a<widgetMang.Length;a++){
	if(a==index){
		widgetMang[a].SetActive(true);
		_lb[a].color=Color.grey;
	}else{
		widgetMang[a].SetActive(false);
		_lb[a].color=Color.white;
	}
}
AudioControl.Instance.OpenSound("buuton");
}
}
