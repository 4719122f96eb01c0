/*
 * After a drag ends and at Start, springs a scroll view so the child nearest the panel center ends
 * up centered. On first use, Recenter finds the parent scroll view, hooks its drag-finished
 * events, and records its start position and SpringPanel target. It then picks the nearest active
 * child, adjusted for momentum and an optional swipe threshold, and CenterOn springs the panel
 * there. onCenter reports the result, and CenterAgain re-centers when the spring target has moved
 * more than 5 units below its recorded y.
 */
using UnityEngine;

public class RankingCenterOnItem : MonoBehaviour
{
	/// <summary>
	/// Swipe distance past which a drag moves to the neighbouring child even when the nearest child
	/// is still the centered one. A value of 0 turns this off, and OnValidate keeps it
	/// non-negative.
	/// </summary>
	public float nextPageThreshold = 0f;
	public SpringPanel.OnFinished onFinished;
	public OnCenterCallback onCenter;
	private UIScrollView mScrollView;
	private GameObject mCenteredObject;
	/// <summary>
	/// Offset that is subtracted from every spring target. It stays zero until the first centering
	/// sets it.
	/// </summary>
	private Vector3 mSubVec = Vector3.zero;
	private Vector3 mStartVec;
	public OnDragFinishedCallBack onDragCallBack;
	private SpringPanel mSpringPanel;
	/// <summary>
	/// SpringPanel target recorded on the first Recenter. CenterAgain compares the current target
	/// against it.
	/// </summary>
	private Vector3 mSpringPanelVec;
	/// <summary>
	/// One-time spring strength set by the public CenterOn. 0 means springStrength is used.
	/// </summary>
	private float m_fSpringStrength;
	public float springStrength = 8f;

	
	/// <summary>
	/// Currently centered object.
	/// </summary>

	public GameObject centeredObject { get { return mCenteredObject; } }

	/// <summary>
	/// Recenter the draggable list on the center-most child.
	/// </summary>

	void Start () { Recenter(); }

	/// <summary>
	/// Ensure that we're still registered as a listener.
	/// </summary>

	void OnDragFinished ()
	{
		if (enabled)
		{
			Recenter();
			if(onDragCallBack != null)
			{
				onDragCallBack();
			}
		}
	}

	void OnValidate ()
	{
		nextPageThreshold = Mathf.Abs(nextPageThreshold);
	}

	/// <summary>
	/// Recenter the draggable list on the center-most child.
	/// </summary>

	public void Recenter ()
	{
		if (mScrollView == null)
		{
			mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);

			if (mScrollView == null)
			{
				Debug.LogWarning(GetType() + " requires " + typeof(UIScrollView) + " on a parent object in order to work", this);
				enabled = false;
				return;
			}
			else
			{
				// The handlers are assigned rather than added, so any earlier drag-finished
				// handler on the scroll view or its bars is replaced.
				if (mScrollView) mScrollView.onDragFinished = OnDragFinished;

				if (mScrollView.horizontalScrollBar != null)
					mScrollView.horizontalScrollBar.onDragFinished = OnDragFinished;

				if (mScrollView.verticalScrollBar != null)
					mScrollView.verticalScrollBar.onDragFinished = OnDragFinished;
			}
			// Start position and spring target are captured only once, when the scroll view is
			// first found.
			mStartVec = mScrollView.transform.localPosition;
			mSpringPanel = mScrollView.GetComponent<SpringPanel>();
			mSpringPanelVec = mSpringPanel.target;
		}
		if (mScrollView.panel == null) return;

		// Calculate the panel's center in world coordinates
		Transform trans = transform;

		if (trans.childCount == 0)
			return;

		Vector3[] corners = mScrollView.panel.worldCorners;
		// Midpoint of the bottom-left and top-right world corners, which is the panel's center.
		Vector3 panelCenter = (corners[2] + corners[0]) * 0.5f;

		// The picking point is shifted by the spring-dampened remaining momentum, scaled by 0.01,
		// so the choice takes into account where the list is still moving.
		Vector3 momentum = mScrollView.currentMomentum * mScrollView.momentumAmount;
		Vector3 offset = NGUIMath.SpringDampen(ref momentum, 9f, 2f);
		Vector3 pickingPoint = panelCenter - offset * 0.01f;

		float min = float.MaxValue;
		Transform closest = null;
		int index = 0;

		// Determine the closest child
		for (int i = 0, imax = trans.childCount; i < imax; ++i)
		{
			Transform t = trans.GetChild(i);

			if (!t.gameObject.activeInHierarchy)
				continue;

			// Squared distance is enough to compare children and avoids a square root. Inactive
			// children are skipped.
			float sqrDist = Vector3.SqrMagnitude(t.position - pickingPoint);

			if (sqrDist < min)
			{
				min = sqrDist;
				closest = t;
				index = i;
			}
		}
		//加入下一页判断
		if (nextPageThreshold > 0f && UICamera.currentTouch != null && mCenteredObject != null && mCenteredObject.transform == trans.GetChild(index))
		{

			// Reached only when a threshold is set, a touch is active and the nearest child is
			// already the centered one. For example, with threshold 50, a horizontal totalDelta.x
			// of 80 picks the child before it and -80 picks the child after it. Nothing changes at
			// either end of the list.
			Vector2 totalDelta = UICamera.currentTouch.totalDelta;
			float totalMove = 0f;
			switch (mScrollView.movement)
			{
			case UIScrollView.Movement.Horizontal:
				totalMove = totalDelta.x;
				break;
			case UIScrollView.Movement.Vertical:
				totalMove = totalDelta.y;
				break;
			// Free movement uses the drag's length, which is never negative, so only the
			// previous-child branch can be taken.
			default:
				totalMove = totalDelta.magnitude;
				break;
			}

			if (totalMove > nextPageThreshold)
			{
				if (index > 0)
				{
					closest = trans.GetChild(index - 1);
				}
			}
			else if (totalMove < -nextPageThreshold)
			{
				if (index < trans.childCount - 1)
				{
					closest = trans.GetChild(index + 1);
				}
			}
		}

		// Center the panel over the closest object
		CenterOn(closest, panelCenter);
	}

	private void CenterOn (Transform target, Vector3 panelCenter)
	{
		// A null target, or a missing scroll view or panel, clears mCenteredObject, and onCenter
		// is still invoked with null.
		if (target != null && mScrollView != null && mScrollView.panel != null)
		{
			Transform panelTrans = mScrollView.panel.cachedTransform;
			mCenteredObject = target.gameObject;

			// Figure out the difference between the chosen child and the panel's center in local coordinates
			Vector3 cp = panelTrans.InverseTransformPoint(target.position);
			Vector3 cc = panelTrans.InverseTransformPoint(panelCenter);
			// The chosen child's distance from the panel center, in the panel's local space.
			Vector3 localOffset = cp - cc;

			// Offset shouldn't occur if blocked
			if (!mScrollView.canMoveHorizontally) localOffset.x = 0f;
			if (!mScrollView.canMoveVertically) localOffset.y = 0f;
			// Z is zeroed, so centering never moves depth.
			localOffset.z = 0f;

			// Computed on the first centering from the start position and that first target. It is
			// recomputed while it stays zero.
			if(mSubVec == Vector3.zero)
			{
				mSubVec = mStartVec - (panelTrans.localPosition - localOffset);
			}

			// Spring the panel to this calculated position
			float springStrengthUse = m_fSpringStrength == 0 ? springStrength : m_fSpringStrength;
			// The spring goes to the panel's position minus the offset and mSubVec. The caller's
			// onFinished is attached to the new spring.
			SpringPanel.Begin(mScrollView.panel.cachedGameObject,
			                  panelTrans.localPosition - localOffset - mSubVec, springStrengthUse).onFinished = onFinished;
			// Reset, so a custom strength applies to one centering only.
			m_fSpringStrength = 0;
		}
		else mCenteredObject = null;


		if (onCenter != null)
			onCenter.Invoke(mCenteredObject);
	}

	/// <summary>
	/// Center the panel on the object
	/// </summary>
	public void CenterOn (Transform target, float fSpringStrength = 0)
	{
		// Does nothing until Recenter has found the scroll view and its panel.
		if (mScrollView != null && mScrollView.panel != null)
		{
			m_fSpringStrength = fSpringStrength;
			Vector3[] corners = mScrollView.panel.worldCorners;
			Vector3 panelCenter = (corners[2] + corners[0]) * 0.5f;
			CenterOn(target, panelCenter);
		}
	}

	/// <summary>
	/// Name of the centered object.
	/// </summary>

	public string CenterObjectName()
	{
		// Returns an empty string when nothing is centered.
		if(mCenteredObject != null)
		{
			return mCenteredObject.name;
		}
		return string.Empty;
	}

	public delegate void OnCenterCallback (GameObject centeredObject);
	public delegate bool OnDragFinishedCallBack ();

	/// <summary>
	/// 再次滚动到当前页
	/// </summary>
	public bool CenterAgain (Transform targetTransform)
	{
		// Re-centers and returns false when the spring target's y is more than 5 below the
		// recorded y, for example recorded 0 and current -12. Otherwise returns true.
		if (mSpringPanel.target.y < mSpringPanelVec.y - 5)
		{
			CenterOn (targetTransform);
			return false;
		}
		return true;
	}
}
