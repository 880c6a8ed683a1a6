/*
 * On each enable, plays the color tween forward and shrinks the object from double size to normal
 * over 0.6 s with an overshooting ease.
 */
using UnityEngine;

public class ketthuccontrol : MonoBehaviour {
void OnEnable(){
GetComponent<TweenColor>().PlayForward();
transform.localScale=new Vector3(2,2,2);
LeanTween.scale(gameObject,new Vector3(1,1,1),0.6f).setEase(LeanTweenType.easeOutBack);
}
}
