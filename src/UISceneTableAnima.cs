/*
 * Drives a scrolling achievement list whose current row expands as the panel moves. Start clones
 * m_TableCellsNum cell panels under this widget and hooks the scroll view's drag-start and stop
 * events. Each frame, Update turns the panel's Y into a fractional row, _Press, and CellsUpdate
 * grows that row and the next by the fraction. It also moves the selection marker, the "n/50"
 * label and that row's badge. When scrolling stops, ReSetScroll picks a whole row and springs the
 * panel there. TButtonCallBack instead animates _Press toward a clicked row.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISceneTableAnima : MonoBehaviour
{
	
	public Transform m_TargetPanelTransform;
	private UIPanel m_TargetPanel;
	private float m_TargetPanelStartOffsetY;
	
	private SpringPanel m_TargetSpringPanel;
	private UIScrollView m_TargetScroll;
	private List<UISceneTableCellAnimation> m_TableCells = new List<UISceneTableCellAnimation> ();
	private float m_LastSpringY;
	private float m_NowSpringY;
	private float _NowY;
	private float _PaddingY;
	private float _PadingAdd;
	public int m_TableCellsNum;
	private float TableCellHeight;
	private int TableCellScaleHeight_No = 95;
	private int TableCellScaleHeight_Yes = 161;
	
	public GameObject m_AchievementsObj;
	public int m_AchievementNum;
	private List<UISceneAchievementEffect> m_AchievementEffects = new List<UISceneAchievementEffect> ();
	public GameObject m_SelectTexture;
	public UILabel m_SelectLabel;
	private Vector3 SelectAddVec = new Vector3 (0, 3, 0);
	
	public GameObject m_TableCellObj;
	private UIWidget m_selfWidget;
	private int _StartY = 77;
	int _isFirstLoad = -1;
	Vector3 tmpPanelVec = new Vector3 (0, 0, 0);
	
	
	void Start ()
	{
		m_TargetScroll = m_TargetPanelTransform.GetComponent<UIScrollView> ();
		m_TargetScroll.onDragStarted = StartScroll;
		m_TargetScroll.onStoppedMoving = ReSetScroll;
		m_TargetSpringPanel = m_TargetPanelTransform.GetComponent<SpringPanel> ();
		m_TargetPanel = m_TargetPanelTransform.GetComponent<UIPanel> ();
		m_TargetPanel.clipping = UIDrawCall.Clipping.None;
		

		
		m_selfWidget = this.GetComponent<UIWidget> ();
		
		GameObject tmpObj;
		// Each cell's clip region keeps its own centre from the prefab but takes this widget's
		// width and height.
		Vector4 vec4 = new Vector4 (0, 0, m_selfWidget.localSize.x, m_selfWidget.localSize.y);
		
		for (int i = 0; i < m_TableCellsNum; i++) {
			tmpObj = GameObject.Instantiate (m_TableCellObj) as GameObject;
			tmpObj.name = "T_" + i.ToString ();
			tmpObj.transform.parent = this.transform;
			tmpObj.transform.localScale = Vector3.one;
			UIPanel pa = tmpObj.GetComponent<UIPanel> ();
			pa.SetAnchor (gameObject, 0, 0, 0, 0);
			Vector4 tmpV4 = pa.baseClipRegion;
			vec4.x = tmpV4.x;
			vec4.y = tmpV4.y;
			tmpObj.GetComponent<UIPanel> ().baseClipRegion = vec4;
			tmpObj.transform.localPosition = Vector3.zero;
			m_TableCells.Add (tmpObj.GetComponent<UISceneTableCellAnimation> ());
		}
		
		_PaddingY = 0;
		
		// With _PaddingY at 0 this is also 0, so the row pitch is just TableCellHeight.
		_PadingAdd = _PaddingY * 2f * (m_TableCellsNum - 1f) / m_TableCellsNum;
		
		Transform tmpTransform;
		for (int i = 0; i < m_AchievementNum; i++) {
			tmpTransform = m_AchievementsObj.transform.FindChild ("T_" + i.ToString ());
			m_AchievementEffects.Add (tmpTransform.GetComponent<UISceneAchievementEffect> ());
		}
		
		// Needs at least one achievement effect; the marker starts on the first one.
		m_SelectTexture.transform.localPosition = m_AchievementEffects [0].transform.localPosition + SelectAddVec;
		m_SelectLabel.text = "1/50";
		
		CellsMoveTo (_StartY);
		// Setting this to 0 starts a three-frame warm-up in Update.
		_isFirstLoad = 0;
	}

	void Update ()
	{
		// On frame 1 the laid-out row height is read and the expanded heights are derived, so a
		// height of 100 gives 111 and 188. Frame 2 runs the normal update. Frame 3 aligns every
		// cell to cell 9's clip offset, so at least ten cells are needed.
		if (_isFirstLoad != -1 && _isFirstLoad < 3) {
			_isFirstLoad++;
			if (_isFirstLoad == 1) {
				TableCellHeight = m_selfWidget.localSize.y;
				TableCellScaleHeight_No = (int)(TableCellHeight * 1.10465f) + 1;
				TableCellScaleHeight_Yes = (int)(TableCellHeight * 1.872093f) + 1;
				return;
			} else if (_isFirstLoad == 3) {
				float offsety = m_TableCells [9].GetComponent<UIPanel> ().clipOffset.y;
				foreach (UISceneTableCellAnimation tc in m_TableCells) {
					tc.ReSetY (offsety);
				}
				return;
			}
		}

		// A clicked row moves _Press toward it by a step that starts at 0.01 and grows by 0.02
		// each frame (0.03, 0.05, ...) until it reaches 1. Within half a row it lands exactly, the
		// step resets, and ReSetScroll springs the panel there.
		if (_isTButtonAnima) {

			if(tmpPressAdd < 1f)
			{
				tmpPressAdd += 0.02f;
			}

			int tempPress = (int)_Press;
			if (_Press < (_TButtonNum - 0.5f) && tmpTButtonUp) {
				_Press += tmpPressAdd;
			} else if (_Press > (_TButtonNum + 0.5f) && !tmpTButtonUp) {
				_Press -= tmpPressAdd;
			} else {
				_isTButtonAnima = false;
				_Press = (_TButtonNum);
				tmpPressAdd = 0.01f;
				ReSetScroll ();
			}
			tmpPanelVec = m_TargetPanelTransform.localPosition;
			tmpPanelVec.y = _Press * (TableCellHeight + _PadingAdd) + _StartY;
			m_TargetPanelTransform.localPosition = tmpPanelVec;
			
			m_SelectTexture.transform.localPosition = m_AchievementEffects [tempPress].transform.localPosition + SelectAddVec;
			m_SelectLabel.text = (tempPress + 1).ToString () + "/50";
			
		} else {
			_NowY = m_TargetPanelTransform.localPosition.y;
			// Otherwise the row comes from the panel's Y: with _StartY 77 and a row height of 100,
			// a Y of 277 gives 2.0.
			_Press = ((_NowY - _StartY) / (TableCellHeight + _PaddingY * 2));
		}
		
		CellsUpdate ();
		
		// The touch clip plays at half volume each time the whole row number changes, if the
		// stored "audioMusic" value is 0.
		if (_LastPress != ((int)_Press)) {
			_LastPress = ((int)_Press);
			if (PlayerPrefs.GetInt ("audioMusic") == 0) {
				AudioSource.PlayClipAtPoint (m_TouchAudio, transform.position, 0.5f);
			}
		}
	}
	
	private void CellsUpdate ()
	{
		// The fraction within the row sets how far this row and the next are expanded. Fractions
		// under 0.2 snap to 0 and over 0.8 snap to 1, so a nearly aligned row opens fully. For
		// example, _Press 2.5 with height 100 gives a state-0 row 3 a height of 100 + 0.5 × 111 =
		// 155.5 and alpha 0.5.
		int tempPress = (int)_Press;
		float kongxian = _Press - tempPress;
		kongxian = kongxian > 0.8f ? 1f : kongxian;
		kongxian = kongxian < 0.2f ? 0f : kongxian;
		
		tempPress = tempPress > m_TableCells.Count - 1 ? m_TableCells.Count - 1 : tempPress;
		tempPress = tempPress < 0 ? 0 : tempPress;
		
		if (tempPress < m_TableCells.Count - 1 && tempPress >= 0) {
			int tmpCellScaleHegiht;
			// A state of 0 uses the smaller expanded height, and any other state uses the larger.
			if (JFPlayerData.Instance.getAchievementType (tempPress) == 0) {
				tmpCellScaleHegiht = TableCellScaleHeight_No;
			} else {
				tmpCellScaleHegiht = TableCellScaleHeight_Yes;
			}
			float tmpAlpphPanel = tmpCellScaleHegiht * (1f - kongxian) + TableCellHeight;
			tmpAlpphPanel = tmpAlpphPanel > tmpCellScaleHegiht + TableCellHeight ? 
				(tmpCellScaleHegiht + TableCellHeight) : tmpAlpphPanel;
			tmpAlpphPanel = tmpAlpphPanel < TableCellHeight ? TableCellHeight : tmpAlpphPanel;
			m_TableCells [tempPress].setPanel (tmpAlpphPanel, 1.0f - kongxian);
			
			if (tempPress < m_TableCells.Count) {
				if (JFPlayerData.Instance.getAchievementType (tempPress + 1) == 0) {
					tmpCellScaleHegiht = TableCellScaleHeight_No;
				} else {
					tmpCellScaleHegiht = TableCellScaleHeight_Yes;
				}
				float tmpAlpphPanel2 = tmpCellScaleHegiht * kongxian + TableCellHeight;
				tmpAlpphPanel2 = tmpAlpphPanel2 > (tmpCellScaleHegiht + TableCellHeight) ? 
					(tmpCellScaleHegiht + TableCellHeight) : tmpAlpphPanel2;
				tmpAlpphPanel2 = tmpAlpphPanel2 < TableCellHeight ? TableCellHeight : tmpAlpphPanel2;
				m_TableCells [tempPress + 1].setPanel (tmpAlpphPanel2, kongxian);
			}
		} else if (tempPress == m_TableCells.Count - 1) {
			int tmpCellScaleHegiht;
			if (JFPlayerData.Instance.getAchievementType (tempPress) == 0) {
				tmpCellScaleHegiht = TableCellScaleHeight_No;
			} else {
				tmpCellScaleHegiht = TableCellScaleHeight_Yes;
			}
			float tmpAlpphPanel = tmpCellScaleHegiht + TableCellHeight;
			m_TableCells [tempPress].setPanel (tmpAlpphPanel, 1.0f);
		}
		
		// Every other cell returns to the plain row height; the check skips the write when Height
		// already matches.
		for (int i = 0; i < m_TableCells.Count; i++) {
			if (i != tempPress && i != tempPress + 1) {
				if (m_TableCells [i].Height != TableCellHeight) {
					m_TableCells [i].Height = TableCellHeight;
				}
			}
		}
		
		// m_AchievementEffects needs an entry for every cell index, since the marker, label and
		// badge refresh all follow the current row.
		m_SelectTexture.transform.localPosition = m_AchievementEffects [tempPress].transform.localPosition + SelectAddVec;
		m_SelectLabel.text = (tempPress + 1).ToString () + "/50";
		
		m_AchievementEffects [tempPress].setAchievementType ();
	}
	
	public void ReSetScroll ()
	{
		int tmpPress = (int)_Press;
		float kongxian = _Press - tmpPress;
		// After a drag of at least half a row from where it started, it moves on a row only
		// if more than 0.4 of that row is showing; otherwise it snaps back.
		if ((_Press - _StartPress) >= 0.5f) {
			if (kongxian > 0.4f)
				tmpPress++;
		} else if ((_Press - _StartPress) < -0.5f) {
			if (kongxian >= 0.6f)
				tmpPress++;
		} else if ((_Press - _StartPress) < 0f) {
			if (kongxian > 0f)
				tmpPress++;
		}
		tmpPress = tmpPress > m_TableCells.Count - 1 ? m_TableCells.Count - 1 : tmpPress;
		tmpPress = tmpPress < 0 ? 0 : tmpPress;
		
		CellsMoveTo (_StartY + tmpPress * (TableCellHeight + _PaddingY * 2));
	}
	
	public void StartScroll ()
	{
		// Uses the _NowY that Update last recorded from the panel.
		_StartPress = (_NowY - _StartY) / (TableCellHeight + _PaddingY * 2);
	}
	
	Vector3 _TargetVec = new Vector3 (0, 0, 0);
	/// <summary>
	/// Springs the panel to x 0 and the given Y with strength 8, clearing any finish handler left
	/// from earlier use.
	/// </summary>
	private void CellsMoveTo (float y)
	{
		_TargetVec.y = y;
		m_TargetSpringPanel.target = _TargetVec;
		m_TargetSpringPanel.strength = 8f;
		m_TargetSpringPanel.onFinished = null;
		m_TargetSpringPanel.enabled = true;
	}
	
	private float _Press;
	private float _StartPress;
	private bool _isTButtonAnima;
	private int _TButtonNum;
	private float tmpPressAdd = 0.01f;
	private bool tmpTButtonUp = true;

	public void TButtonCallBack (GameObject obj)
	{
		// The button's name is "T_" followed by its row number. The direction comes from comparing
		// that row with the current _Press.
		string tmpstr = obj.name;
		tmpstr = tmpstr.Remove (0, 2);
		_TButtonNum = int.Parse (tmpstr);
		
		if (_Press < _TButtonNum) {
			tmpTButtonUp = true;
		} else {
			tmpTButtonUp = false;
		}
		
		_isTButtonAnima = true;
	}
	
	public AudioClip m_TouchAudio;
	private int _LastPress = -1;
	
	/// <summary>
	/// Passes the call on to every cell.
	/// </summary>
	public void ClickInUpdate ()
	{
		foreach (UISceneTableCellAnimation uc in m_TableCells) {
			uc.ClickInUpdate ();
		}
	}
}
