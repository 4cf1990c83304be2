/*
 * Shrinks a UI target while it is pressed and tweens it back to its resting scale on release or
 * when the pointer leaves, easing in and out over duration seconds.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonScale : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
	public Transform tweenTarget;
	public Vector3 hover = new Vector3(1.0f, 1.0f, 1.0f);
	public Vector3 pressed = new Vector3(0.95f, 0.95f, 0.95f);
	public float duration = 0.2f;
	Vector3 mScale;
	bool mStarted;

	/// <summary>
	/// The resting scale is read once; each handler calls Start itself if an event comes before
	/// Unity does, so mScale is never left at zero.
	/// </summary>
	void Start ()
	{
		if (!mStarted)
		{
			mStarted = true;
			if (tweenTarget == null) tweenTarget = transform;
			mScale = tweenTarget.localScale;
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (enabled)
		{
			if (!mStarted) Start();
			// Vector3.Scale multiplies per axis, so a resting scale of (2, 2, 1) with the default
			// pressed value tweens to (1.9, 1.9, 0.95).
			TweenScale tc = TweenScale.Begin(tweenTarget.gameObject, duration, Vector3.Scale(mScale, pressed));
			tc.method = UITweener.Method.EaseInOut;
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (enabled)
		{
			if (!mStarted) Start();
			TweenScale tc = TweenScale.Begin(tweenTarget.gameObject, duration, mScale);
			tc.method = UITweener.Method.EaseInOut;
		}
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		if (enabled)
		{
		}
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		if (enabled)
		{
			if (!mStarted) Start();
			TweenScale tc = TweenScale.Begin(tweenTarget.gameObject, duration, mScale);
			tc.method = UITweener.Method.EaseInOut;
		}
	}
}
