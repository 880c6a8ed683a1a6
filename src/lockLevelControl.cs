/*
 * Shows a level button as locked or unlocked from PlayerPrefs, and on click stores "Map"+index as
 * the chosen level name.
 */
using UnityEngine;

public class lockLevelControl : MonoBehaviour {
public UISprite _sprChil;
public int index;
public BoxCollider _box;
void Start(){
// Level 1 is skipped, so its sprite and collider keep their scene settings.
if(index!=1){
// A missing key reads as 0, so a level stays locked until its key is saved as nonzero.
if(PlayerPrefs.GetInt("unlock"+index)==0){
_sprChil.spriteName="266";
_box.enabled=false;
}else{
_sprChil.spriteName="263";
_box.enabled=true;
}
}
}
public void Click(){
cameraWeaponControl._levelName="Map"+index;
AudioControl.Instance.OpenSound("buuton");
}
}
