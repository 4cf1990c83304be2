// Stand-in for the NGUI plug-in's UITweener and TweenScale, written from their caller in this game
// (ButtonScale): a tween of an object's local scale over a duration, linear or eased in and out.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseInOut,
	}

	public Method method = Method.Linear;
	public float duration = 1;
	protected float elapsed;

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = elapsed >= duration ? 1 : elapsed / duration;
		if(method == Method.EaseInOut) {
			t = t * t * (3 - 2 * t);
		}
		OnUpdate(t);
		if(elapsed >= duration) enabled = false;
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenScale : UITweener
{
	public Vector3 from;
	public Vector3 to;

	/// <summary>
	/// Tweens go's scale from where it is to scale over duration, reusing the object's tween.
	/// </summary>
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = go.GetComponent<TweenScale>();
		if(tween == null) tween = go.AddComponent<TweenScale>();
		tween.from = go.transform.localScale;
		tween.to = scale;
		tween.duration = duration;
		tween.elapsed = 0;
		tween.enabled = true;
		return tween;
	}

	protected override void OnUpdate(float factor)
	{
		transform.localScale = from + (to - from) * factor;
	}
}
