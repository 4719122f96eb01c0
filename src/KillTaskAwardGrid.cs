/*
 * Builds the kill-task award list and orders it with claimable awards first. The first showInfo
 * instantiates one row per award under the grid. Every showInfo computes a display order, assigns
 * each row its award id and calls setInfo on it. The grid's cell size is taken from the first
 * row's background in the next Update, which then asks the grid to reposition.
 */
using UnityEngine;

public class KillTaskAwardGrid : MonoBehaviour
{
    public UIGrid m_grid;
    public GameObject m_item;

    private int[] m_itemNum;

    private GameObject[] m_items;

    private int t_count;

    private bool m_hasLoad;

    public void showInfo()
    {
        if (!m_hasLoad)
        {
            // Rows are created once; later calls reuse them, so the award count must not change
            // between calls.
            t_count = TSingleton<KillTaskAwardManage>.Instance.m_killAward.Length;
            m_items = new GameObject[t_count];

            for (int i = 0; i < TSingleton<KillTaskAwardManage>.Instance.m_killAward.Length; ++i)
            {
                GameObject tmpItem = GameObject.Instantiate(m_item) as GameObject;
                tmpItem.name = "killTaskAwardItem" + (i+1);
                KillTaskAward tmpAward = tmpItem.GetComponent<KillTaskAward>();
                tmpAward.m_id = i;
                tmpItem.transform.parent = m_grid.transform;
                tmpItem.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
                tmpItem.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
                m_items[i] = tmpItem;
            }

            m_hasLoad = true;
        }

        t_count = TSingleton<KillTaskAwardManage>.Instance.m_killAward.Length;
        m_itemNum = new int[t_count];

        int claimableCount = 0;
        // State-1 awards are inserted at the front in ascending order by shifting later entries
        // down. Example: states [0,1,0,1] give [1,3,0,2].
        for (int i = 0; i < m_itemNum.Length; ++i)
        {
            int state = JFPlayerData.Instance.getKillAwardStateById(i);
            if (state == 1)
            {
                for (int j = i; j > claimableCount; --j)
                {
                    m_itemNum[j] = m_itemNum[j - 1];
                }
                m_itemNum[claimableCount] = i;
                claimableCount++;
            }
            else
            {
                m_itemNum[i] = i;
            }
        }

        for (int i = 0; i < m_items.Length; ++i)
		{
            KillTaskAward tmpAward = m_items[i].GetComponent<KillTaskAward>();
            tmpAward.m_id = m_itemNum[i]; 
            tmpAward.setInfo();
            // A temporary y offset of -10 per row; the grid repositions them in the next Update.
            tmpAward.transform.localPosition = new Vector3(0.0f, i * -10, 0.0f);
            if (i == 0)
            {
                tmpAward1 = tmpAward;
            }
        }

        // The flag defers sizing to Update and makes it happen once per showInfo.
        m_hasShow = true;
    }

    KillTaskAward tmpAward1;

    private bool m_hasShow;

    void Update()
    {
        if (m_hasShow)
        {
            m_hasShow = false;
            m_grid.cellWidth = tmpAward1.m_bg.localSize.x;
            // Adds a 5-unit gap between rows.
            m_grid.cellHeight = tmpAward1.m_bg.localSize.y + 5;
            m_grid.repositionNow = true;
        }
    }
}
