// Stand-in for the NGUI widgets that src/ uses (UIWidget, UILabel, UISprite, TweenColor): plain
// MonoBehaviours holding what the scripts set, and a colour tween over game time.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width, height;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public float fillAmount = 1;
}

public class TweenColor : MonoBehaviour
{
	public Color from = Color.white, to = Color.white;
	public float duration = 1;
	float elapsed = -1;

	// Tweens the widget's colour from from to to over duration.
	public void PlayForward() { elapsed = 0; }

	void Update()
	{
		UIWidget w = GetComponent<UIWidget>();
		if (elapsed < 0 || w == null) return;
		elapsed += Time.deltaTime;
		w.color = Color.Lerp(from, to, Mathf.Clamp(elapsed / duration, 0, 1));
		if (elapsed >= duration) elapsed = -1;
	}
}
