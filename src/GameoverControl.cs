/*
 * Animates the game-over panel in with a color tween and a scale from 2 down to 1 over 0.6 s. It
 * shows _video only when the player's counths is zero.
 */
using UnityEngine;

public class GameoverControl : MonoBehaviour {
	public GameObject _video;
	void OnEnable(){
		GetComponent<TweenColor>().PlayForward();
		transform.localScale=new Vector3(2,2,2);
		LeanTween.scale(gameObject,new Vector3(1,1,1),0.6f).setEase(LeanTweenType.easeOutBack);
		if(PlayerControl.Instance.counths==0){
			_video.SetActive(true);
		}
		else{
		_video.SetActive(false);
			}
		}
}
