// Stand-in for NGUI's SpringPanel, TypewriterEffect and UISpriteAnimation: they run over game time, then call their finish callbacks.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();
	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	// Moves the panel toward target; its clip offset moves back so the clipped area stays put.
	void Update()
	{
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, 1f - Mathf.Exp(-strength * Time.unscaledDeltaTime));
		if ((after - target).sqrMagnitude < 0.01f) after = target;
		transform.localPosition = after;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.clipOffset -= new Vector2(after.x - before.x, after.y - before.y);
		if (after == target)
		{
			enabled = false;
			if (onFinished != null) onFinished();
		}
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}

public class TypewriterEffect : MonoBehaviour
{
	public delegate void CallBack();
	public int charsPerSecond = 20;
	// Called once the whole text shows (the game's addition to NGUI).
	public CallBack m_callBack;

	UILabel mLabel;
	string mFullText;
	float mShown;
	bool mReset = true, mActive;

	void OnEnable() { mReset = true; }

	// The label's text is read again on the next frame and typed from the first character.
	public void ResetToBeginning() { mReset = true; }

	void Update()
	{
		if (mLabel == null) mLabel = GetComponent<UILabel>();
		if (mLabel == null) return;
		if (mReset) { mReset = false; mFullText = mLabel.text ?? ""; mShown = 0f; mActive = true; }
		if (!mActive) return;
		mShown += charsPerSecond * Time.unscaledDeltaTime;
		int n = Mathf.Min(mFullText.Length, (int)mShown);
		mLabel.text = mFullText.Substring(0, n);
		if (n >= mFullText.Length)
		{
			mActive = false;
			if (m_callBack != null) m_callBack();
		}
	}
}

public class UISpriteAnimation : MonoBehaviour
{
	// With no atlas art there is no sprite list: a clip is taken as this many frames.
	public int frames = 8;
	public int framesPerSecond { get; set; } = 30;
	public string namePrefix { get; set; } = "";
	// Clips play once unless set to loop, so flows waiting on isPlaying go on.
	public bool loop { get; set; } = false;
	// The game's addition to NGUI: snap the sprite to its pixel size; nothing to snap here.
	public bool Snap = true;

	bool mActive = true;
	int mIndex;
	float mDelta;

	public bool isPlaying { get { return mActive; } }

	public void Play() { mActive = true; }

	void Update()
	{
		if (!mActive || framesPerSecond <= 0) return;
		mDelta += Time.unscaledDeltaTime;
		float rate = 1f / framesPerSecond;
		while (mActive && mDelta >= rate)
		{
			mDelta -= rate;
			if (++mIndex >= frames)
			{
				mIndex = 0;
				mActive = loop;
			}
			UISprite s = GetComponent<UISprite>();
			if (s != null) s.spriteName = namePrefix + mIndex;
		}
	}
}
