/*
 * On click, copies this sprite's size and name onto the preview sprite, stores value in
 * cameraWeaponControl._gunOri at index, and plays a sound.
 */
using UnityEngine;

public class clickWeaponControl : MonoBehaviour {
public UISprite _thisSpr;
public UISprite _imgSpr;
public int index;
public float value;
	public void click(){
			_imgSpr.width=_thisSpr.width;
			_imgSpr.height= _thisSpr.height;
		_imgSpr.spriteName=_thisSpr.spriteName;
		cameraWeaponControl._gunOri[index]=value;
		AudioControl.Instance.OpenSound("changsung");

	}
}
