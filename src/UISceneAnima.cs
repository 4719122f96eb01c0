/*
 * Plays NGUI tweens of alpha, local position and scale on m_TargetObj each time runAnima is
 * called, after Start optionally jumps the target to preset starting values. Alpha and position
 * can alternate between a forward run and a return run on successive calls. Otherwise each
 * channel, and scale always, runs once and then switches itself off.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISceneAnima : MonoBehaviour
{
	public GameObject m_TargetObj;

	public bool m_isAlphaAnima;
	public bool m_isStartAlpha; 						//是否开始的时候就锁定透明度
	public float m_StartAlpha; 						//开始的时候透明度
	public float m_AlphaTime; 							//透明度渐变时间
	public float m_AlphaForm; 							//透明度开始
	public float m_AlphaTo; 							//透明度结束
	public bool m_isAlphaBackAnima; 					//透明度渐变后时候带回退动画
	public List<EventDelegate> onAlphaFinished = new List<EventDelegate> ();

	public bool m_isPositionAnima;
	public bool m_isStartPosition; 					//是否开始的时候就锁定位置
	public Vector3 m_StartPosition; 					//开始的时候位置
	public float m_PositionTime; 						//移动时间
	public Vector3 m_TargetPosition; 					//移动位置
	public bool m_isPositionBackAnima; 				//是否带回退动画
	public List<EventDelegate> onPositionFinished = new List<EventDelegate> ();

	public bool m_isScaleAnima;
	public bool m_isStartScale; 						//是否开始的时候就锁定缩放
	public Vector3 m_StartScale; 						//开始的时候缩放
	public float m_ScaleTime; 							//改变时间
	public Vector3 m_ScaleTo; 							//缩放
	public List<EventDelegate> onScaleFinished = new List<EventDelegate> ();

	private bool _isAlphaBackAnima;
	private bool _isPositionBackAnima;

	void Start ()
	{
		if (m_isStartAlpha) {
			m_isStartAlpha = false;
			// The near-zero duration makes the tween land on the start value almost at once.
			TweenAlpha.Begin (m_TargetObj, 0.00001f, m_StartAlpha);
		}
		if (m_isStartPosition) {
			m_isStartPosition = false;
			TweenPosition.Begin (m_TargetObj, 0.00001f, m_StartPosition);
		}
		if (m_isStartScale) {
			m_isStartScale = false;
			TweenScale.Begin (m_TargetObj, 0.00001f, m_StartScale);
		}
	}

	private void onAlphaClick ()
	{
		if (m_isAlphaAnima) {
			TweenAlpha TA;
			// _isAlphaBackAnima tells which way the next run goes: false fades to m_AlphaTo, true
			// fades back to m_AlphaForm.
			if (!_isAlphaBackAnima) {
				TA = TweenAlpha.Begin (m_TargetObj, m_AlphaTime, m_AlphaTo);
			} else {
				TA = TweenAlpha.Begin (m_TargetObj, m_AlphaTime, m_AlphaForm);
			}
			TA.onFinished = onAlphaFinished;
			// With back animation on, the direction flips on every run. Without it, m_isAlphaAnima
			// is cleared, so later runs skip alpha.
			if (m_isAlphaBackAnima) {
				if (_isAlphaBackAnima) {
					_isAlphaBackAnima = false;
				} else {
					_isAlphaBackAnima = true;
				}
			} else {
				m_isAlphaAnima = false;
			}
		}
	}

	private void onMoveClick ()
	{
		if (m_isPositionAnima) {
			TweenPosition TP;
			if (!_isPositionBackAnima) {
				// Each forward move records the current local position, so the next return move
				// goes back there. This overwrites any inspector value of m_StartPosition.
				m_StartPosition = m_TargetObj.transform.localPosition;
				TP = TweenPosition.Begin (m_TargetObj, m_PositionTime, m_TargetPosition);
			} else {
				TP = TweenPosition.Begin (m_TargetObj, m_PositionTime, m_StartPosition);
			}
			TP.onFinished = onPositionFinished;
			if (m_isPositionBackAnima) {
				if (_isPositionBackAnima) {
					_isPositionBackAnima = false;
				} else {
					_isPositionBackAnima = true;
				}
			} else {
				m_isPositionAnima = false;
			}
		}
	}

	private void onScaleClick ()
	{
		if (m_isScaleAnima) {
			// Scale has no return run and plays only once.
			TweenScale ts = TweenScale.Begin (m_TargetObj, m_ScaleTime, m_ScaleTo);
			ts.onFinished = onScaleFinished;
			m_isScaleAnima = false;
		}
	}

	public void runAnima ()
	{
		onAlphaClick ();
		onMoveClick ();
		onScaleClick ();
	}
}
