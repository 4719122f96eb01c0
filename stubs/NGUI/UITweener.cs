// Stand-in for NGUI's EventDelegate and tweens (UITweener, TweenAlpha/Position/Scale/Rotation/Color/Height): values run over game time, then the finish callbacks.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Wraps only a plain delegate, without NGUI's parameters or oneShot flag, so Execute on a list
/// here never drops one-shot entries as NGUI's does.
/// </summary>
public class EventDelegate
{
	public delegate void Callback();
	Callback mCallback;

	public EventDelegate(Callback call) { mCallback = call; }

	public MonoBehaviour target => mCallback?.Target as MonoBehaviour;
	public string methodName => mCallback?.Method.Name;

	// A prefab's delegate in an Instantiate clone calls the same method on the clone of its target.
	internal EventDelegate For(object clone) => new EventDelegate((Callback)System.Delegate.CreateDelegate(typeof(Callback), clone, mCallback.Method));

	public void Execute() { if (mCallback != null) mCallback(); }

	public override bool Equals(object obj) { return obj is EventDelegate d && Equals(d.mCallback, mCallback); }
	public override int GetHashCode() { return mCallback == null ? 0 : mCallback.GetHashCode(); }

	// Calls a copy of the list, so callbacks may change it while it runs.
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray()) d.Execute();
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate d = new EventDelegate(callback);
		if (!list.Contains(d)) list.Add(d);
		return d;
	}

	public static void Set(List<EventDelegate> list, Callback callback)
	{
		list.Clear();
		list.Add(new EventDelegate(callback));
	}
}

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public enum Style { Once, Loop, PingPong }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float delay = 0f;
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public int tweenGroup = 0;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mStarted;
	float mWait, mFactor, mDir = 1f;

	protected void Update()
	{
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!mStarted) { mStarted = true; mWait = delay; }
		if (mWait > 0f) { mWait -= dt; if (mWait > 0f) return; dt = -mWait; }
		mFactor += duration > 0f ? mDir * dt / duration : mDir;
		if (style == Style.Loop && (mFactor > 1f || mFactor < 0f)) mFactor -= Mathf.Floor(mFactor);
		else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
			mDir = -mDir;
		}
		if (style == Style.Once && (mFactor >= 1f || mFactor <= 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else Sample(mFactor, false);
	}

	public void Sample(float factor, bool isFinished)
	{
		float f = Mathf.Clamp01(factor);
		// Quadratic and smoothstep curves, with no animation curve after them; NGUI eases these
		// methods with sine curves and then applies its animationCurve.
		if (method == Method.EaseIn) f = f * f;
		else if (method == Method.EaseOut) f = 1f - (1f - f) * (1f - f);
		else if (method == Method.EaseInOut) f = f * f * (3f - 2f * f);
		OnUpdate(f, isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }
	public void Play(bool forward) { mDir = forward ? 1f : -1f; enabled = true; }

	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDir < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, del); }
	public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }
	public void RemoveOnFinished(EventDelegate del) { onFinished.Remove(del); }

	// Reuses the object's tween of this type (its onFinished list kept) and starts it from the beginning.
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.mFactor = 0f;
		comp.mDir = 1f;
		comp.duration = duration;
		comp.style = Style.Once;
		comp.enabled = true;
		return comp;
	}

	// A zero duration lands on the end value at once, without the finish callbacks.
	protected static T End<T>(T comp) where T : UITweener
	{
		if (comp.duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	float mAlpha = 1f;
	// The object's own rect, else the first one below it; without any, the value is only held.
	UIRect Rect() { UIRect r = GetComponent<UIRect>(); return r != null ? r : GetComponentInChildren<UIRect>(); }
	public float value
	{
		get { UIRect r = Rect(); return r != null ? r.alpha : mAlpha; }
		set { UIRect r = Rect(); if (r != null) r.alpha = value; else mAlpha = value; }
	}
	protected override void OnUpdate(float f, bool isFinished) { value = Mathf.Lerp(from, to, f); }
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha c = Begin<TweenAlpha>(go, duration);
		c.from = c.value; c.to = alpha;
		return End(c);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }
	protected override void OnUpdate(float f, bool isFinished) { value = from * (1f - f) + to * f; }
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition c = Begin<TweenPosition>(go, duration);
		c.from = c.value; c.to = pos;
		return End(c);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }
	protected override void OnUpdate(float f, bool isFinished) { value = from * (1f - f) + to * f; }
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale c = Begin<TweenScale>(go, duration);
		c.from = c.value; c.to = scale;
		return End(c);
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	public Quaternion value { get { return transform.localRotation; } set { transform.localRotation = value; } }
	protected override void OnUpdate(float f, bool isFinished) { value = Quaternion.Euler(from * (1f - f) + to * f); }
	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation c = Begin<TweenRotation>(go, duration);
		c.from = c.value.eulerAngles; c.to = rot.eulerAngles;
		return End(c);
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;
	Color mColor = Color.white;
	public Color value
	{
		// Only a UIWidget on this object takes the colour, else it is held in mColor; NGUI's
		// TweenColor also drives a light, a sprite renderer or a material.
		get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.color : mColor; }
		set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.color = value; else mColor = value; }
	}
	protected override void OnUpdate(float f, bool isFinished) { value = Color.Lerp(from, to, f); }
	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor c = Begin<TweenColor>(go, duration);
		c.from = c.value; c.to = color;
		return End(c);
	}
}

public class TweenHeight : UITweener
{
	public int from = 100, to = 100;
	// NGUI repositions a parent table with this; the game has no UITable.
	public bool updateTable = false;
	UIWidget mWidget;
	public int value
	{
		get { if (mWidget == null) mWidget = GetComponent<UIWidget>(); return mWidget.height; }
		set { if (mWidget == null) mWidget = GetComponent<UIWidget>(); mWidget.height = value; }
	}
	protected override void OnUpdate(float f, bool isFinished) { value = Mathf.RoundToInt(Mathf.Lerp(from, to, f)); }
	public static TweenHeight Begin(UIWidget widget, float duration, int height)
	{
		TweenHeight c = Begin<TweenHeight>(widget.gameObject, duration);
		c.mWidget = widget;
		c.from = widget.height; c.to = height;
		return End(c);
	}
}
