// Stand-in for NGUI: UITweener and TweenRotation (values moved in Update over duration).
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public static UITweener current;

	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor;
	float mDirection = 1f;
	float mDelayLeft;
	bool mStarted;

	void Update()
	{
		if (!mStarted) { mStarted = true; mDelayLeft = delay; }
		float delta = Time.deltaTime;
		if (mDelayLeft > 0f) { mDelayLeft -= delta; return; }

		mFactor += (duration > 0f ? delta / duration : 1f) * mDirection;
		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
			else if (mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 1f - (mFactor - Mathf.Floor(mFactor)); mDirection = -mDirection; }
			else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= Mathf.Floor(mFactor); mDirection = -mDirection; }
		}

		if (style == Style.Once && (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			OnUpdate(mFactor, true);
			enabled = false;
			UITweener prev = current;
			current = this;
			try { EventDelegate.Execute(onFinished); }
			finally { current = prev; }
		}
		else OnUpdate(mFactor, false);
	}

	/// <summary>Plays from the current point towards the end.</summary>
	public void PlayForward()
	{
		mDirection = 1f;
		if (!mStarted) { mStarted = true; mDelayLeft = delay; }
		enabled = true;
	}

	/// <summary>Back to the start of the current direction, with the delay to wait again.</summary>
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDirection < 0f ? 1f : 0f;
		OnUpdate(mFactor, false);
	}

	/// <summary>
	/// The factor arrives here as it stands; NGUI's UITweener first passes it through its easing
	/// method and animation curve.
	/// </summary>
	protected abstract void OnUpdate(float factor, bool isFinished);
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor));
	}
}
