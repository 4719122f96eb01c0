/*
 * Slides in a banner announcing attribute gains, holds it, then slides it back while fading it
 * out. setStatus picks one of two panels by nType, fills its titles and texts from GoodsList
 * textures, and starts the slide tween and the TweenCallBack coroutine. Each setStatus increments
 * _IEnumerator and hands the new value to its coroutine. The coroutine checks that value before
 * every step, so an older coroutine stops acting once a newer call begins. ClearAnima disables
 * pending tweens, moves the panel back to its start point and hides it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class UpdateAnimation : MonoBehaviour {

    public GameObject m_Type_1;
    public GameObject m_Type_2;

    public UITexture m_Type_1_tittle;
    public UITexture m_Type_1_write;
    public UILabel m_Type_1_label;

    public UITexture m_Type_1_write2;
    public UILabel m_Type_1_label2;

    public UITexture m_Type_2_tittle_1;
    public UITexture m_Type_2_tittle_2;
    
    public UITexture m_Type_2_write_1;
    public UITexture m_Type_2_write2_1;
    public UITexture m_Type_2_write_2;
    public UITexture m_Type_2_write2_2;

    public UILabel m_Type_2_label_1;
    public UILabel m_Type_2_label_2;

    public UILabel m_Type_2_label2_1;
    public UILabel m_Type_2_label2_2;
/*************************************************************/
    private GameObject m_Type;
    private Vector3 m_startTypePos = Vector3.zero;
    /// <summary>
    /// Generation counter; it is raised by each setStatus and captured by that call's coroutine.
    /// </summary>
    private int _IEnumerator = 0;
    /// <summary>
    /// Tweens made for the current banner, kept so that ClearAnima can disable them and the
    /// coroutine can destroy them at the end.
    /// </summary>
    List<UITweener> Tweeners = new List<UITweener>();
	
    /// <summary>
    /// nType 1 or 2 uses the two-attribute panel with both str_1 and str_2; any other value uses
    /// the single panel with str_1 only.
    /// </summary>
    public void setStatus(int nType, string str_1 = "+1.0%", string str_2 = "+1.0%")
	{		
		++_IEnumerator;
		// Hides any banner still showing from an earlier call before the new one is filled in.
		ClearAnima();
		if( 1 == nType || 2 == nType )
		{
              m_Type = m_Type_2;
              m_Type_2_write2_1.gameObject.SetActive(false);
              m_Type_2_write_1.gameObject.SetActive(true);
              m_Type_2_write_1.mainTexture = GoodsList.getInstance.m_attrWriteList[0];
              m_Type_2_label_2.gameObject.SetActive(false);
              m_Type_2_label_1.gameObject.SetActive(true);
              m_Type_2_label_1.text = str_1;
              m_Type_2_write_2.gameObject.SetActive(false);
              m_Type_2_write2_2.gameObject.SetActive(true);
              m_Type_2_write2_2.mainTexture = GoodsList.getInstance.m_attrWriteList[1];
              m_Type_2_label2_1.gameObject.SetActive(false);
              m_Type_2_label2_2.gameObject.SetActive(true);
              m_Type_2_label2_2.text = str_2;

              // Titles come from consecutive entries: nType 1 uses m_attrList[0] and [1], and
              // nType 2 uses [1] and [2].
              m_Type_2_tittle_1.mainTexture = GoodsList.getInstance.m_attrList[nType-1];
              m_Type_2_tittle_2.mainTexture = GoodsList.getInstance.m_attrList[nType];

		}
		else
		{
             m_Type = m_Type_1;
             // Positive codes are shifted down by 2 to index the texture lists: 3 becomes 1 and 6
             // becomes 4, and both use the second write texture and label. 0 and negative values
             // are unchanged.
             if (nType > 0) { nType = nType - 2; }
             if (nType == 1 || nType == 4) {
                 m_Type_1_write.gameObject.SetActive(false);
                 m_Type_1_write2.gameObject.SetActive(true);
                 m_Type_1_write2.mainTexture = GoodsList.getInstance.m_attrWriteList[nType];
                 m_Type_1_label.gameObject.SetActive(false);
                 m_Type_1_label2.gameObject.SetActive(true);
                 m_Type_1_label2.text = str_1;
             } else {
                 m_Type_1_write2.gameObject.SetActive(false);
                 m_Type_1_write.gameObject.SetActive(true);
                 m_Type_1_write.mainTexture = GoodsList.getInstance.m_attrWriteList[nType];
                 m_Type_1_label2.gameObject.SetActive(false);
                 m_Type_1_label.gameObject.SetActive(true);
                 m_Type_1_label.text = str_1;
             }
             m_Type_1_tittle.mainTexture = GoodsList.getInstance.m_attrList[nType];
		}

        // The start point is captured once, while it is still zero, from whichever panel shows
        // first; both panels then slide from and back to that same point.
        if (m_startTypePos.x == 0 && m_startTypePos.y == 0)
        {
            m_startTypePos = m_Type.transform.localPosition;
        }
        UIWidget widget = m_Type.GetComponent<UIWidget>();
        m_Type.SetActive(true);

        Tweeners.Add(TweenColor.Begin(m_Type, 0.0f, Color.white));
        // Slides left by 1.3 times the widget width over 0.5 s; for example, a width of 200 moves
        // the panel 260 units.
        Tweeners.Add(TweenPosition.Begin(m_Type, 0.5f, m_startTypePos - new Vector3(widget.localSize.x * 1.3f, 0, 0)));
        StartCoroutine(TweenCallBack(_IEnumerator));
	}

	/// <summary>
	/// Steps: after 0.2 s the color dims to gray over 0.4 s. After a further 3 s the panel slides
	/// back and fades to zero alpha. After 0.5 s more it is hidden and its tweens destroyed. A step
	/// is skipped once _IEnumerator differs from the captured value.
	/// </summary>
	IEnumerator TweenCallBack( int _nIEnumerator )
	{
        int nIEnumerator = _nIEnumerator;
		if( nIEnumerator == _IEnumerator )
			yield return new WaitForSeconds(0.2f);

		if( nIEnumerator == _IEnumerator )
        {
			Tweeners.Add(TweenColor.Begin(m_Type, 0.4f, new Color(0.4f, 0.4f, 0.4f)));
        }

		if( nIEnumerator == _IEnumerator )
			yield return new WaitForSeconds(3.0f);

		if( nIEnumerator == _IEnumerator )
		{
            Tweeners.Add(TweenPosition.Begin(m_Type, 0.5f, m_startTypePos));
            Tweeners.Add(TweenAlpha.Begin(m_Type, 0.4f, 0.0f));
		}

		if( nIEnumerator == _IEnumerator )
			yield return new WaitForSeconds(0.5f);

		if( nIEnumerator == _IEnumerator )
		{
			m_Type.SetActive(false);
			m_Type = null;

            // Tween components are destroyed here, whereas ClearAnima only disables them.
            foreach (UITweener tweener in Tweeners)
			{
				Destroy(tweener);
			}
			Tweeners.Clear();
		}
	}

    /// <summary>
    /// Does nothing when no banner is active; UpdateControl.clearAnima calls it from outside this
    /// class.
    /// </summary>
    public void ClearAnima()
    {
        if( m_Type != null)
		{
			foreach (UITweener tweener in Tweeners)
			{
				tweener.enabled = false;
			}
			Tweeners.Clear();

			m_Type.transform.localPosition = m_startTypePos;
			m_Type.SetActive(false);
			m_Type = null;
		}
    }
}
