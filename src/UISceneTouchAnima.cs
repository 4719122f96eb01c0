// UnityEngine
using UnityEngine;

/// <summary>
/// Pages a panel across three grid cells. A drag past 20% of a cell width springs the panel to the
/// neighbouring page, and further drags are ignored until the spring finishes.
/// </summary>
public class UISceneTouchAnima : MonoBehaviour 
{
    public GameObject    m_TargetPanel;   
    
    private Transform    m_TargetTransform;
    private SpringPanel  m_TargetSpringPanel;
    
    private Vector3      _TargetVec;
    private float        m_TargetStartX;
    
    private bool         _isTouch = true;
    
    private float        m_SelfCellWidth;
    private int          _IndexNum;
    private UIGrid       m_SelfGrid;
    
    void Start () 
    {
        m_TargetTransform       = m_TargetPanel.transform;
        m_TargetStartX          = m_TargetTransform.localPosition.x;
        m_TargetSpringPanel     = m_TargetPanel.GetComponent<SpringPanel>();
        
        // The page index runs from 1 to 3.
        _IndexNum               = 1;
        m_SelfGrid              = this.GetComponent<UIGrid>();
        m_SelfCellWidth         = m_SelfGrid.cellWidth;
    }
    
    void Update () 
    {
        touchMove();
    }
    
    private void touchMove()
    {
        if ( _isTouch )
        {
            // E.g. with a cellWidth of 400, the panel must move more than 80 units from its rest
            // x.
            if (Mathf.Abs(m_TargetStartX - m_TargetTransform.localPosition.x) > m_SelfCellWidth * 0.2f)
            {
                Debug.Log("EEEEEEEEEEEEEE" + _IndexNum + "===" + m_TargetStartX + "====" + m_TargetTransform.localPosition.x);
                // Dragging right goes back a page and dragging left goes forward; at either end
                // nothing happens and the drag stays watched.
                if ( m_TargetStartX < m_TargetTransform.localPosition.x &&_IndexNum > 1 )
                {
                    _isTouch = false;
                    _IndexNum -- ;
                    CellsMoveTo();
                }
                else if ( m_TargetStartX > m_TargetTransform.localPosition.x && _IndexNum < 3 )
                {
                    _isTouch = false;
                    _IndexNum ++;
                    CellsMoveTo();
                }
                Debug.Log("HHHHHHHHHHHHHHHHHHHHHEnd" + _IndexNum);
            }
        }   
    }
    
    private void CellsMoveTo()
    {
        _TargetVec      = m_TargetSpringPanel.target;
        // The target x is minus the index times the cell width, e.g. page 2 with width 400 gives
        // -800; y and z of the current target are kept.
        _TargetVec.x    = _IndexNum * m_SelfCellWidth * -1f;
        
        m_TargetSpringPanel.target      = _TargetVec;
        m_TargetSpringPanel.strength    = 1f;
        // The callback stores the new rest x and re-arms touch handling.
        m_TargetSpringPanel.onFinished  = CellCallBack;
        
        m_TargetSpringPanel.enabled = true;
    }
    
    public  void CellCallBack()
    {
        m_TargetStartX = m_TargetTransform.localPosition.x;
        _isTouch = true;
    }
}
