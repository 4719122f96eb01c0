/*
 * Plays a scale tween that opens a list strip and reports through getIsEnd whether the current
 * open or close has finished. SclOpen plays it forward and waits for runAnimationIsEnd2; SclClose
 * plays it back and waits for runAnimationIsEnd, which also hides the parent.
 */
using UnityEngine;

public class LibaoListTiao : MonoBehaviour {

	private TweenScale tweenScale_open;
	public int m_count;
	private float openTime = 0.07f;
	private bool m_isEnd = true;
	private Vector3 openVec = Vector3.one;

	public void SclOpen(int count)
	{
		m_count = count;

		// Nothing to show, so it is marked finished at once and callers are not blocked.
		if (count <= 0)
		{
			m_isEnd = true;
			return;
		}

		m_isEnd = false;

		transform.parent.gameObject.SetActive(true);

		if (tweenScale_open == null)
		{
			// Duration is openTime times count, e.g. 4 gives 0.28 seconds; later opens replay this
			// same tween, so the first count fixes the length.
			tweenScale_open = TweenScale.Begin (gameObject,openTime*count,openVec);
			tweenScale_open.method = UITweener.Method.EaseInOut;
		}
		else
		{
			tweenScale_open.PlayForward();
		}

		tweenScale_open.SetOnFinished(runAnimationIsEnd2);
	}

	public void SclClose()
	{
		if(tweenScale_open != null)
		{
			m_isEnd = false;
			tweenScale_open.PlayReverse();
			tweenScale_open.SetOnFinished(runAnimationIsEnd);
			
		}
	}

	void runAnimationIsEnd()
	{
		m_isEnd = true;	
		transform.parent.gameObject.SetActive(false);
		tweenScale_open.RemoveOnFinished (new EventDelegate (runAnimationIsEnd));
	}

	void runAnimationIsEnd2()
	{
		m_isEnd = true;
		tweenScale_open.RemoveOnFinished (new EventDelegate (runAnimationIsEnd2));
	}

	public bool getIsEnd()
	{
		return m_isEnd;
	}
}
