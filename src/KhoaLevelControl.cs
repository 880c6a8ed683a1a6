/*
 * Shows a level button as locked or unlocked from a saved "unlock" flag. On click it records the
 * chosen map name for the weapon-select flow.
 */
using UnityEngine;
public class KhoaLevelControl : MonoBehaviour {
	public UISprite _sprChil;
	public int index;
	public BoxCollider _box;
	void Start () {
		// Level 1 keeps whatever sprite and collider state it already has.
		if(index!=1){
		// PlayerPrefs returns 0 for a missing key, so a level that was never saved shows as locked
		// with its collider off.
		if(PlayerPrefs.GetInt("unlock"+index)==0){
			_sprChil.spriteName="266";
			_box.enabled=false;
			}
		else{
			_sprChil.spriteName="263";
			_box.enabled=true;
			}
			}
		}
	public void Click () {
		// For example, index 3 stores "Map3".
		cameraWeaponControl._levelName="Map"+index;
		AudioControl.Instance.OpenSound("buuton");
		}
}
