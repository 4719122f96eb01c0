/*
 * Toggles a slide-out list of reward icons and keeps a numbered badge of items waiting to be
 * claimed. click flips the arrow and opens or closes the list, but only once the list manager
 * reports its animation done. UpdateLiBaoStatus visits the visible sections in a fixed order, adds
 * each one's pending items to the running total m_showNum, gives each icon its share plus a
 * highlight flag from bShowEffect, then shows the total on m_dian; notices are counted apart and
 * stay out of it.
 */
using UnityEngine;

public class LibaoListOpenIco : MonoBehaviour {
	private bool m_isOpen;
	public LibaoListIcoManage m_listManage;
	public GameObject m_dian;
	private UILabel m_num;
	public Transform m_icoTransform;
	public RankIcon m_rankIcon;
	public EveryDayIcon m_everyDayIcon;
	public InvitelIcon m_invitelIcon;
	public SevenDayActive m_sevenDayIcon;
  public LibaoIco m_LibaoIcon;


  public NoticeIcon m_NoticIcon;

	public int m_nowShow= -1;
	private int m_showNum;
	private int m_showEffectNow;
	private int _tmpShowNum;

	private Vector3 icoScale = Vector3.one;

	void Start () {
		m_num = m_dian.GetComponentInChildren<UILabel>();
		m_dian.SetActive(false);
	}
	
	public void click()
	{
		// Clicks during an open or close tween are dropped so m_isOpen stays in step with the
		// list.
		if ( !m_listManage.getIsEnd() )
		{
			return;
		}

		if (m_isOpen)
		{
			// Mirroring x between 1 and -1 turns the arrow around; y and z stay 1.
			icoScale.x = 1;
			m_icoTransform.localScale = icoScale;
			m_listManage.close();
			m_isOpen = false;
		}
		else
		{
			icoScale.x = -1;
			m_icoTransform.localScale = icoScale;
			m_listManage.gameObject.SetActive(true);
			m_listManage.open();
			m_isOpen = true;
		}
	}

	/// <summary>
	/// True only when the running total has risen above the highest total recorded in this pass,
	/// which it then records: rank adds 2 (2 &gt; 0, true), then everyday adds 0 (2 is not above 2,
	/// false).
	/// </summary>
	bool bShowEffect(int nEffectShow)
	{
		if (m_showEffectNow < nEffectShow)
		{
			m_showEffectNow = nEffectShow;
			return true;
		}
		return false;
	}

  public void UpdateLiBaoStatus()
	{
		m_showNum = 0;

		m_showEffectNow = 0;

		if (m_listManage.m_list[3].gameObject.activeSelf)
		{
			for (int i = 1 ; i<4 ; i++ )
			{
				if ( JFPlayerData.Instance.getWorsipEnable(i) )
				{
					m_showNum++;
				}
			}
			// The icon's share is what the total gained since m_showEffectNow was last raised,
			// e.g. total 3 after an earlier 2 gives 1.
			_tmpShowNum = m_showNum - m_showEffectNow;
			m_rankIcon.showEffect(_tmpShowNum, bShowEffect(m_showNum));
		}

		if ( m_listManage.m_list[1].gameObject.activeSelf )
		{
			for(int i=1;i<5;i++)
			{
				if( (JFPlayerData.Instance.getEveryDayTaskNum(i) >= JFPlayerData.Instance.getEveryDayTask(i).getTaskNum()) &&
					(JFPlayerData.Instance.bEveryDayGetFinished(i)==false))
				{
					m_showNum ++;
				}
			}				
			_tmpShowNum = m_showNum - m_showEffectNow;
			m_everyDayIcon.showEffect( _tmpShowNum, bShowEffect(m_showNum) );
		}

		// _tmpShowNum keeps the previous section's value when no gift status is shown. The
		// decrement after the call takes this icon back out of the overall badge.
		if ( m_LibaoIcon.gameObject.activeSelf )
		{
			bool bLiBaoStatus = JFPlayerData.Instance.isShowLiBaoStatus();
			if ( bLiBaoStatus )
			{
				m_showNum ++;
				_tmpShowNum = m_showNum - m_showEffectNow;
			}
			m_LibaoIcon.showEffect( _tmpShowNum, bShowEffect(m_showNum) );
			if ( bLiBaoStatus )
			{
				m_showNum --;
			}
		}

		if ( m_listManage.m_list[4].gameObject.activeSelf )
		{
			for (int nNum = 1 ; nNum <5 ; nNum ++ )
			{
				// Tiers 1 to 4 map to zero-based m_InvitelData; int.Parse throws if the stored
				// invite count is not an integer string.
				if( JFPlayerData.Instance.bInviteAward(nNum) && (TSingleton<InvitelDataManage>.Instance.m_InvitelData[nNum-1].getGetNum() <= int.Parse(JFPlayerData.Instance.getInvitenum())))
				{
					m_showNum ++;
				}
			}				
			_tmpShowNum = m_showNum - m_showEffectNow;
			m_invitelIcon.showEffect( _tmpShowNum, bShowEffect(m_showNum) );
		}

		if ( m_listManage.m_list[2].gameObject.activeSelf )
		{
			if ( JFPlayerData.Instance.m_alertSevenDay )
			{
				m_showNum ++;
			}
			_tmpShowNum = m_showNum - m_showEffectNow;
			m_sevenDayIcon.showEffect( _tmpShowNum, bShowEffect(m_showNum) );
		}

		if (m_NoticIcon.gameObject.activeSelf)
		{
			int nShowNotic = 0;
			var nos = JFPlayerData.Instance.NoticeItems;
			// Notices use their own count and showEffect call, so they never change the badge
			// total.
			foreach (var no in nos)
			{
				if (nos[no.Key].bStatus)
				{
					nShowNotic++;
				}
			}
			if (nShowNotic > 0)
			{
				m_NoticIcon.showEffect(nShowNotic, true);
			}
			else
			{
				m_NoticIcon.showEffect(0, false);
			}
		}


		if ( null != m_num )
		{
			// m_nowShow starts at -1, so the first pass always writes the badge even at 0; after
			// that the badge is touched only when the total changes.
			if (m_nowShow != m_showNum)
			{
				m_nowShow = m_showNum;
				if ( m_showNum > 0 )
				{
					if (!m_dian.activeSelf)
					{
						m_dian.SetActive(true);
					}
					m_num.text = m_showNum.ToString();
				}
				else
				{
					if (m_dian.activeSelf)
					{
						m_dian.SetActive(false);
					}
				}
			}
		}
	}
}
