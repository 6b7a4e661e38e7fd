// Stands in for NGUI's UITweener, TweenPosition, TweenScale, TweenAlpha, TweenRotation and UIPlayTween: linear tweens, Once or PingPong, on real time.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float delay = 0f;
	public float duration = 1f;
	public enum Style { Once, PingPong }
	public Style style = Style.Once;
	float mFactor, mStartTime;
	bool mStarted, mForward = true;

	public float tweenFactor { get { return mFactor; } set { mFactor = Mathf.Clamp01(value); } }

	protected abstract void OnUpdate(float factor, bool isFinished);

	// As NGUI's default (ignoreTimeScale): tweens run on real time, so a paused game (timeScale 0) still animates its menus.
	void Update()
	{
		float now = Time.realtimeSinceStartup, delta = Time.unscaledDeltaTime;
		if (!mStarted) { mStarted = true; mStartTime = now + delay; }
		if (now < mStartTime) return;
		mFactor += (duration > 0f ? 1f / duration : 1000f) * (mForward ? delta : -delta);
		// A ping-pong tween turns at either end and runs until it is switched off.
		if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f)) { mFactor = Mathf.Clamp01(mFactor); mForward = !mForward; }
		if (duration == 0f || mFactor > 1f || mFactor < 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			OnUpdate(mFactor, true);
			enabled = false;
		}
		else OnUpdate(mFactor, false);
	}

	public void Play(bool forward)
	{
		mForward = forward;
		enabled = true;
		Update();
	}

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mForward ? 0f : 1f;
		OnUpdate(mFactor, false);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float f, bool isFinished) { transform.localPosition = from * (1f - f) + to * f; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void OnUpdate(float f, bool isFinished) { transform.localScale = from * (1f - f) + to * f; }
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float f, bool isFinished)
	{
		Vector3 v = from * (1f - f) + to * f;
		transform.localRotation = Quaternion.Euler(v.x, v.y, v.z);
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	protected override void OnUpdate(float f, bool isFinished)
	{
		UIRect rect = GetComponent<UIRect>();
		if (rect != null) rect.alpha = Mathf.Lerp(from, to, f);
	}
}

public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;

	public void Play(bool forward)
	{
		GameObject go = tweenTarget == null ? gameObject : tweenTarget;
		if (!go.activeInHierarchy) return;
		foreach (UITweener tw in go.GetComponents<UITweener>()) tw.Play(forward);
	}
}
