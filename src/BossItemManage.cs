/*
 * Builds a horizontally scrolling strip of boss cards for the current map region and centres it on
 * the player's current job. After that, each frame it updates the counter label, job description
 * and start button for the centred card, and scales every card by its distance from the panel
 * centre. Setup is spread over several Update calls so the grid can be sized and repositioned
 * before centring. moveToChallange and toStartGame are button entry points, and toStartGame hands
 * control to UISwitchInputControl.
 */
using UnityEngine;


public class BossItemManage : MonoBehaviour {
    public UICenterOnChild m_centerOnChild;
    public GameObject[] m_gameObjs;
    private GameObject m_obj;
    public UIPanel m_panel;
    public UIScrollView m_view;
    public UILabel m_label;
    public GameObject m_item;
    public UIGrid m_grid;
    public UILabel m_taskDes;
    public UISprite m_button;
    private float offset = 537;
    private float m_scl = 0.7f;
    private float m_bigScl = 1.3f;

    private UISwitchInputControl m_switch;
    private GameObject m_oldObj;
    void AddItems()	{
        m_switch = UISwitchInputControl.getInstance;
        m_switch.isShow();
        m_gameObjs = new GameObject[TSingleton<MapManage>.Instance.m_map[JFPlayerData.Instance.MapRegion - 1].m_snipJob.Length];
        for (int i = 0; i < m_gameObjs.Length; i++) {
            GameObject temp = (GameObject)Instantiate(m_item);
            temp.name = "BossItem" + (i + 1);
            BossItem item = temp.GetComponentInChildren<BossItem>();
            item.m_id = i;
            temp.transform.parent = m_grid.transform;

            m_gameObjs[i] = temp;

            // The new card is found again by name to reset its local transform, so the names
            // BossItem1, BossItem2 and so on must be unique in the scene.
            GameObject tmp = GameObject.Find(temp.name);

            tmp.transform.localPosition = new Vector3(0, 0, 0);
            tmp.transform.localScale = new Vector3(1, 1, 1);
            // The first card's UITexture becomes the size reference for the grid cells.
            if(cellTexture == null) {
                cellTexture = item.GetComponent<UITexture>();
            }
        }
        m_label.text = "1 / " + m_gameObjs.Length;
    }
    UITexture cellTexture;
    private int _nFirst;
    private bool _isfirst = true;
    /// <summary>
    /// _nFirst counts Update calls. Call 1 builds the cards and sizes the grid, calls 2 and 3 only
    /// count, and call 4 centres on the card at MapBlackOps - 1. Every later call runs
    /// ChildrenUpdate.
    /// </summary>
    void Update() {
        if(_isfirst) {
            if (_nFirst == 0) {
                AddItems();
                // Cells are 1.5 times the card texture size. Example: a 300 by 400 texture gives
                // 450 by 600 cells.
                m_grid.cellWidth = cellTexture.localSize.x * 1.5f;
                m_grid.cellHeight  = cellTexture.localSize.y * 1.5f;
                m_grid.repositionNow = true;
            } else if(_nFirst > 2) {
                _isfirst = false;
                _nFirst = 0;
                m_centerOnChild.CenterOn(m_gameObjs[JFPlayerData.Instance.MapBlackOps - 1].transform);
            }
            _nFirst++;
        } else {
            ChildrenUpdate();
        }
    }

    void ChildrenUpdate() {
        GameObject tempObj = m_centerOnChild.centeredObject;
        // The label, description and button are refreshed only when the centred card changes. A
        // sound plays on that change when the audioMusic preference is 0.
        if (tempObj != m_obj) {
            m_obj = tempObj;
            BossItem tobj = m_obj.GetComponentInChildren<BossItem>();
            tobj.shouldLoad();
            if (PlayerPrefs.GetInt("audioMusic") == 0) {
                m_centerOnChild.GetComponentInChildren<UIPlaySound>().Play();
            }
            m_label.text = (tobj.m_id + 1) + " / " + m_gameObjs.Length;
            // Only the current job's card enables the start button and tints it white. Later cards
            // show a fixed text and earlier cards show their job info, and both disable the button
            // and tint it black.
            if (tobj.m_id > JFPlayerData.Instance.MapBlackOps - 1) {
                m_taskDes.text = "未开启";
                m_button.gameObject.GetComponent<UIButton>().enabled = false;
                m_button.color = new Color(0, 0, 0, 1);
            } else if (tobj.m_id < JFPlayerData.Instance.MapBlackOps - 1) {
                m_taskDes.text = TSingleton<MapManage>.Instance.m_map[JFPlayerData.Instance.MapRegion - 1].m_snipJob[tobj.m_id].getInfo();
                m_button.gameObject.GetComponent<UIButton>().enabled = false;
                m_button.color = new Color(0, 0, 0, 1);
            } else {
                m_taskDes.text = TSingleton<MapManage>.Instance.m_map[JFPlayerData.Instance.MapRegion - 1].m_snipJob[tobj.m_id].getInfo();
                m_button.gameObject.GetComponent<UIButton>().enabled = true;
                m_button.color = new Color(1, 1, 1, 1);
            }

            if(m_oldObj != null) {
                m_oldObj.GetComponentInChildren<BossItem>().calLoad();
            }
            m_oldObj = m_obj;
        }

        // x2 is each card's offset from the panel's clip offset. Within 30 units a card gets 1.3,
        // from 30 to 537 units it shrinks linearly toward 0.7, and beyond that it gets 0.7.
        // Example: x2 = 268.5 gives 1.3 - 0.5 * 0.6 = 1.0.
        float x = m_panel.clipOffset.x;
        for (int i = 0; i < m_gameObjs.Length; i++) {
            float x1 = m_gameObjs[i].transform.localPosition.x;
            float x2 = x1 - x;
            float scl = m_scl;
            if (x2 <= -offset || x2 >= offset) {
                scl = m_scl;
            } else {
                if (x2 < -30)
                {
                    scl = m_bigScl + x2 / offset * (m_bigScl - m_scl);
                } else if (x2 > 30)
                {
                    scl = m_bigScl - x2 / offset * (m_bigScl - m_scl);
                } else {
                    scl = m_bigScl;
                }
            }
            m_gameObjs[i].transform.GetComponentInChildren<BossItem>().setScl(scl);
        }
    }

    /// <summary>
    /// Loads the image of the first card that has not loaded yet, one card per call.
    /// </summary>
    public void loadOther() {
        for (int i = 0; i < m_gameObjs.Length; i++) {
            BossItem item = m_gameObjs[i].GetComponentInChildren<BossItem>();
            if (!item.m_hasload) {
                item.loadBossImage();
                break;
            }
        }
    }

    public void moveToChallange() {
        if (JFPlayerData.Instance.MapBlackOps > 1) {
            // The drag amount is (MapBlackOps - 1) over (count - 1). It divides by zero with only one
            // card, and the 77 unit offset then shifts the clip.
            m_view.SetDragAmount((JFPlayerData.Instance.MapBlackOps - 1) / (float)(m_gameObjs.Length - 1), 1, false);
            m_panel.clipOffset += new Vector2(77f, 0f);
        }
    }

    public void toStartGame() {
        m_switch.UICallBack();
        m_switch.UIS_StartGameItem();
    }
}
