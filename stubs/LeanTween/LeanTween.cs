// Stand-in for LeanTween: scale tweens over game time with their ease. Only the members that src/
// calls.
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeOutBack }

public class LTDescr
{
	internal GameObject target;
	internal Vector3 from, to;
	internal float time, elapsed;
	internal LeanTweenType ease;

	public LTDescr setEase(LeanTweenType easeType)
	{
		ease = easeType;
		return this;
	}

	internal float Eased(float t)
	{
		if (ease != LeanTweenType.easeOutBack) return t;
		const float s = 1.70158f;
		t -= 1;
		return t * t * ((s + 1) * t + s) + 1;
	}
}

public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		LTDescr d = new LTDescr { target = gameObject, from = gameObject.transform.localScale, to = to, time = time };
		if (!Engine.onFrame.Contains(Tick)) Engine.onFrame.Add(Tick);
		tweens.Add(d);
		return d;
	}

	public static void cancel(GameObject gameObject) { tweens.RemoveAll(d => d.target == gameObject); }

	static void Tick()
	{
		tweens.RemoveAll(d => d.target == null);
		foreach (LTDescr d in tweens.ToArray())
		{
			d.elapsed += Time.deltaTime;
			float t = d.elapsed >= d.time ? 1 : d.Eased(d.elapsed / d.time);
			d.target.transform.localScale = d.from + (d.to - d.from) * t;
			if (d.elapsed >= d.time) tweens.Remove(d);
		}
	}
}
