/*
 * Animates a chain of icons that slide out one after another and fold back in reverse. Each icon
 * holds a link to the icon before it (set by open) and the icon after it (set by setNext).
 * startOpen puts an icon on top of the previous icon, fades it in and slides it one texture width
 * to the right. When that slide finishes, the next icon starts. close slides an icon back onto the
 * previous icon, or onto its own start position, then hides it and closes the previous icon, so
 * closing runs from the last icon back to the first.
 */
using UnityEngine;
using System.Collections;

public class LibaolistIcoRun : MonoBehaviour
{


	/// <summary>
	/// Duration in seconds of each slide tween.
	/// </summary>
	private float time = 0.06f;
	/// <summary>
	/// Slide distance. -1 means it has not been measured yet; the first open replaces it with the
	/// texture's width.
	/// </summary>
	private float m_offset = -1;
	private TweenPosition tweenPosition, tweenPosition2;
	private float t_time;
	
	private LibaolistIcoRun m_next;
	private LibaolistIcoRun m_before;
	public AudioClip m_runAudio;
	private bool m_runType = false;
	/// <summary>
	/// Captured in Start. An icon with no previous icon slides out from this point and back to it.
	/// </summary>
	private Vector3 startPos;

	void Start()
	{
		startPos = transform.localPosition;
		// Starts fully transparent. Alpha is raised only when the open animation runs.
		TweenAlpha.Begin(gameObject, 0, 0);
	}

	/// <summary>
	/// 设置行动队列
	/// </summary>
	public void setNext( LibaolistIcoRun next)
	{
		m_next = next;
	}

	/// <summary>
	/// 行动队列打开
	/// </summary>
	/// <param name="before"> 上面一个</param>
	public void open(LibaolistIcoRun before)
	{

		m_before = before;
	}

	/// <summary>
	/// 开始动画
	/// </summary>
	public void startOpen()
	{

		StartCoroutine(this.runAnimation_open());
	}

	IEnumerator runAnimation_open()
	{
		if (m_before != null)
			transform.localPosition = new Vector3(m_before.transform.localPosition.x, m_before.transform.localPosition.y, m_before.transform.localPosition.z);
		else
			transform.localPosition = startPos;
		yield return new WaitForSeconds(0.01f);

		m_runType = true;
		if (m_runType)
		{
			if (m_offset == -1)
				m_offset = GetComponent<UITexture>().localSize.x;

			// The sound plays only while the stored audioMusic preference is 0.
			if(PlayerPrefs.GetInt("audioMusic") == 0)
				AudioSource.PlayClipAtPoint(m_runAudio, transform.position, 0.5f);

			TweenAlpha.Begin(this.gameObject, 0, 1);

			if (tweenPosition == null)
			{
				// Target is one width to the right of the previous icon. For example, a previous
				// icon at x=100 with width 80 gives x=180.
				if (m_before != null)
					tweenPosition = TweenPosition.Begin(this.gameObject, time, new Vector3(m_before.gameObject.transform.localPosition.x + m_offset,
					                                                               m_before.gameObject.transform.localPosition.y, m_before.gameObject.transform.localPosition.z));
				else
					tweenPosition = TweenPosition.Begin(this.gameObject, time, new Vector3(startPos.x + m_offset, startPos.y, startPos.z));
				// The open tween uses group 1 and the close tween uses group 2, so each is kept as
				// its own tween.
				tweenPosition.tweenGroup = 1;
				tweenPosition.AddOnFinished(openCallBack);
			}
			else
			{
				// Later opens replay the stored tween from its beginning to its first target, and
				// the finish callback is added again.
				tweenPosition.ResetToBeginning();
				tweenPosition.AddOnFinished(openCallBack);
				tweenPosition.PlayForward();
			}
		}
	}

	public void openCallBack()
	{
		// Chains the animation: the next icon starts only after this icon's slide completes.
		if (m_next != null)
			m_next.startOpen();
		tweenPosition.RemoveOnFinished(new EventDelegate(openCallBack));
	}

	public void close()
	{

		StartCoroutine(this.runAnimation_close());
	}

	IEnumerator runAnimation_close()
	{
		yield return new WaitForSeconds(0.01f);
		m_runType = false;

		if (!m_runType)
		{
			if(PlayerPrefs.GetInt("audioMusic") == 0)
				AudioSource.PlayClipAtPoint(m_runAudio, transform.position, 0.5f);

			if (tweenPosition2 == null)
			{
				if (m_before == null)
					tweenPosition2 = TweenPosition.Begin(this.gameObject, time, startPos);
				else
					tweenPosition2 = TweenPosition.Begin(this.gameObject, time, new Vector3(m_before.transform.localPosition.x, m_before.transform.localPosition.y, m_before.transform.localPosition.z));		
				tweenPosition2.tweenGroup = 2;
			}
			else
			{
				tweenPosition2.ResetToBeginning();
				tweenPosition2.PlayForward();
			}


			// The finish callback is added on every close, including replays of the stored tween.
			tweenPosition2.AddOnFinished(CloseCallBack);		
		}
	}

	public void CloseCallBack()
	{

		// Hides this icon at once (alpha 0 over 0 seconds), then passes the close to the previous
		// icon.
		TweenAlpha.Begin(this.gameObject, 0, 0);
		if (m_before != null)
			m_before.close();
		tweenPosition2.RemoveOnFinished(new EventDelegate(CloseCallBack));		
	}

}
