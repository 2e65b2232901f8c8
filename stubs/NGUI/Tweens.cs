// Stand-in for NGUI's tweens. They run on unscaled time, so a paused game's panels still open; a
// Once tween that reaches its end disables itself and calls its finished callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong
	}

	static UITweener current;
	public Style style = Style.Once;
	public float duration = 1f;
	public float delay;
	public AnimationCurve animationCurve = new AnimationCurve(0f, 0f, 1f, 1f);
	List<Action> onFinished = new List<Action>();
	float factor;
	float startTime;
	int direction = 1;
	bool scheduled;

	public void AddOnFinished(Action callback)
	{
		onFinished.Add(callback);
	}

	public void Play()
	{
		Play(true);
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	public void Play(bool forward)
	{
		direction = forward ? 1 : -1;
		if (!enabled)
		{
			enabled = true;
			scheduled = false;
		}
		Update();
	}

	public void ResetToBeginning()
	{
		scheduled = false;
		factor = direction < 0 ? 1f : 0f;
		Sample();
	}

	void Update()
	{
		if (!scheduled)
		{
			scheduled = true;
			startTime = World.realTime + delay;
		}
		if (World.realTime < startTime)
			return;
		factor += direction * (duration > 0f ? World.frameTime / duration : 1f);
		if (style == Style.Loop && factor > 1f)
			factor -= Mathf.Floor(factor);
		else if (style == Style.PingPong && (factor > 1f || factor < 0f))
		{
			factor = factor > 1f ? 2f - factor : -factor;
			direction = -direction;
		}
		// A zero duration adds 1 to the factor per update here, and exactly 1 is not past the end,
		// so such a tween ends on its second update; NGUI's tweener ends a Once tween of zero
		// duration on its first.
		bool finished = style == Style.Once && (factor > 1f || factor < 0f);
		if (finished)
			factor = factor > 1f ? 1f : 0f;
		Sample();
		if (finished)
		{
			enabled = false;
			Finish();
		}
	}

	void Sample()
	{
		// Only the curve shapes the factor here; NGUI's tweener also applies its easing method
		// before the curve.
		OnUpdate(animationCurve != null ? animationCurve.Evaluate(factor) : factor);
	}

	// A callback that plays this tween again does not call back into it while it is finishing.
	void Finish()
	{
		if (ReferenceEquals(current, this))
			return;
		UITweener before = current;
		List<Action> callbacks = onFinished;
		current = this;
		onFinished = new List<Action>();
		try
		{
			foreach (Action callback in callbacks)
				callback();
		}
		finally
		{
			callbacks.AddRange(onFinished);
			onFinished = callbacks;
			current = before;
		}
	}

	protected abstract void OnUpdate(float f);
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float f)
	{
		transform.localScale = from * (1f - f) + to * f;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float f)
	{
		transform.localPosition = from * (1f - f) + to * f;
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Quaternion value
	{
		get { return transform.localRotation; }
		set { transform.localRotation = value; }
	}

	protected override void OnUpdate(float f)
	{
		Vector3 angles = from * (1f - f) + to * f;
		value = Quaternion.Euler(angles.x, angles.y, angles.z);
	}
}

public class TweenAlpha : UITweener
{
	internal float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float f)
	{
		UIWidget widget = GetComponent<UIWidget>();
		SpriteRenderer sprite = GetComponent<SpriteRenderer>();
		float alpha = from * (1f - f) + to * f;
		if (!ReferenceEquals(widget, null))
			widget.alpha = alpha;
		if (!ReferenceEquals(sprite, null))
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, alpha);
	}
}

public class TweenOrthoSize : UITweener
{
	internal float from = 1f;
	internal float to = 1f;

	protected override void OnUpdate(float f)
	{
		GetComponent<Camera>().orthographicSize = from * (1f - f) + to * f;
	}
}
