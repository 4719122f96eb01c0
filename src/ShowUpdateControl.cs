/*
 * Shows one upgrade info panel out of m_updateInfo, chosen by a 1-based id, and places
 * m_UpdateAllBtn beside it. Measuring and moving the button are deferred to Update across frames.
 * The first show waits a few frames before recording the button's width (times 1.1) and original
 * position, and one frame after that the button is moved. Whether the button is visible follows
 * Global.TELVATOControl.
 */
using UnityEngine;

public class ShowUpdateControl : MonoBehaviour {
	public UITexture[] m_updateInfo;		
	public GameObject m_UpdateAllBtn;		
	
	/// <summary>
	/// -1 means the button has not been measured yet, and any show or hide call then restarts the
	/// measuring countdown.
	/// </summary>
	private float m_UpdateAllBtn_x = -1;
	private Vector3 m_UpdateAllBtn_localpos = Vector3.zero;	
	/// <summary>
	/// Zero-based index of the panel to place the button beside, or -1 when no placement is
	/// pending.
	/// </summary>
	private int _nUpdateId = -1;			
	private int _nUpdateSetPos = -1;		
	private int _nUpdateSetBtn = -1;		
	
	public void showUpdate(int id, int money , int time) {
		if(m_UpdateAllBtn_x == -1)
		{
			_nUpdateSetPos = 0;
		}
		for(int i = 0;i < m_updateInfo.Length;i++) {
			if(i == id - 1) {
				m_updateInfo [i].gameObject.SetActive(true);
				UpdateInfo updateInfo = m_updateInfo [i].GetComponentInChildren<UpdateInfo> ();
				// When ads are on and Global.isVideoUp is set, only the video tip is shown.
				// Otherwise the cost is shown with the coin tip when time is -1 or the countdown
				// tip otherwise.
				if (Global.ShowAds) {
					if (Global.isVideoUp) {
						updateInfo.setVideoTishi ();
					} else {
						updateInfo.setValue (money);
						if (time == -1) {
							updateInfo.setCoinTishi ();
						} else {
							updateInfo.setTishi (time);
						}
					}
				} else {
					updateInfo.setValue (money);
					if (time == -1) {
						updateInfo.setCoinTishi ();
					} else {
						updateInfo.setTishi (time);
					}
				}
				_nUpdateId = i;
				// Asks Update to move the button next to this panel.
				_nUpdateSetBtn = 0;
			} else {
				m_updateInfo [i].gameObject.SetActive(false);
			}
		}
		if (Global.TELVATOControl) {
			m_UpdateAllBtn.SetActive (true);
		} else {
			m_UpdateAllBtn.SetActive (false);
		}
	}
	
	public void showCDTime(int id , int attr , PlayerGunStruct gun , int CDTime , int nextime , int nexvalue) {
		if(m_UpdateAllBtn_x == -1)
		{
			_nUpdateSetPos = 0;
		}
		for(int i = 0;i < m_updateInfo.Length;i++) {
			if(i == id - 1) {
				m_updateInfo[i].gameObject.SetActive(true);
				UpdateInfo updateInfo = m_updateInfo[i].GetComponentInChildren<UpdateInfo>();
				updateInfo.showLeftTime(attr , gun , CDTime , nextime , nexvalue);
				_nUpdateId = i;
				_nUpdateSetBtn = 0;
			}else {
				m_updateInfo[i].gameObject.SetActive(false);
			}
		}
		if (Global.TELVATOControl) {
			m_UpdateAllBtn.SetActive(true);
		}
		else {
			m_UpdateAllBtn.SetActive(false);
		}
	}
	
	public void disabledUpdate() {
		if(m_UpdateAllBtn_x == -1)
		{
			_nUpdateSetPos = 0;
		}
		for(int i = 0;i < m_updateInfo.Length;i++) {
			m_updateInfo[i].gameObject.SetActive(false);
		}
		if (Global.TELVATOControl) {
			m_UpdateAllBtn.SetActive(true);
		}
		else {
			m_UpdateAllBtn.SetActive(false);
		}
		// Once the button has been measured, hiding every panel puts it back at its recorded
		// original position.
		if(_nUpdateSetPos == -1)
		{
			m_UpdateAllBtn.transform.localPosition = m_UpdateAllBtn_localpos;
		}
	}

	void Update()
	{
		// Measuring runs before placement because of the else-if. For example, a first show counts
		// 0 to 3 over three frames, measures on the fourth, then counts the button step on the
		// fifth and moves it on the sixth.
		if( _nUpdateSetPos != -1)
		{
			if( _nUpdateSetPos < 3)
			{
				_nUpdateSetPos += 1;
			}else
			{
				_nUpdateSetPos = -1;
				m_UpdateAllBtn_x = m_UpdateAllBtn.GetComponent<UITexture>().localSize.x*1.1f;
				m_UpdateAllBtn_localpos = m_UpdateAllBtn.transform.localPosition;
			}
		}else if(_nUpdateSetBtn != -1)
		{
			if( _nUpdateSetBtn < 1)
			{
				_nUpdateSetBtn += 1;
			}else
			{	
				_nUpdateSetBtn = -1;
				UpdateAllBtnFuc();
			}
		}
	}
	
	private void UpdateAllBtnFuc()
	{
		Vector3 tmp = m_UpdateAllBtn.transform.localPosition;
		// Index 4, the fifth panel, puts the button on its left; every other panel puts it on the
		// right, one scaled width from the panel's x.
		if( _nUpdateId == 4)
		{
			m_UpdateAllBtn.transform.localPosition = 
				new Vector3(m_updateInfo[_nUpdateId].transform.localPosition.x -m_UpdateAllBtn_x,
				            tmp.y ,tmp.z);
		}else
		{

			m_UpdateAllBtn.transform.localPosition = 
				new Vector3(m_updateInfo[_nUpdateId].transform.localPosition.x + m_UpdateAllBtn_x,
				            tmp.y ,tmp.z);
		}
		_nUpdateId = -1;
	}
}
