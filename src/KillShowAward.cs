/*
 * Shows the kill-task award the player is working toward, with a two-segment progress bar, the
 * award's threshold and up to four goods icons. Start first fills the icon position table, then
 * picks a base award index from the per-award states. It scales the bar from the kill total
 * against neighbouring award thresholds, offsets the index by m_Id and lays out that award's
 * icons. It ends by calling init, which is also public. init rescans the states and switches
 * between the kill counter and the claim hint and effect, and it overwrites m_firstId with the
 * first state-0 index.
 */
using UnityEngine;

public class KillShowAward : MonoBehaviour
{
    public int m_Id;
    public UITexture[] m_Texture;
    public GoodsList m_GoodsList;
    public UILabel m_GoodsLabel;
    public Transform m_BloodTiao;
    public GameObject m_effect;
    public GameObject m_dianji;
    public UILabel m_num;

    private int m_firstId = -1;

    /// <summary>
    /// Indexed by [goods count - 1, slot], so each row holds only as many filled positions as its
    /// goods count; the other cells stay zero.
    /// </summary>
    public Vector3[,] m_GoodsVec = new Vector3[4, 4];

    /// <summary>
    /// The x offsets are symmetric around 0 so one to four icons are centred. All share y = 5.
    /// </summary>
    private void GoodsVecInit()
    {
        m_GoodsVec[0, 0] = new Vector3(0.0f, 5.0f, 0.0f);

        m_GoodsVec[1, 0] = new Vector3(-45.0f, 5.0f, 0.0f);
        m_GoodsVec[1, 1] = new Vector3(45.0f, 5.0f, 0.0f);

        m_GoodsVec[2, 0] = new Vector3(-70.0f, 5.0f, 0.0f);
        m_GoodsVec[2, 1] = new Vector3(0.0f, 5.0f, 0.0f); 
        m_GoodsVec[2, 2] = new Vector3(70.0f, 5.0f, 0.0f);

        m_GoodsVec[3, 0] = new Vector3(-100.0f, 5.0f, 0.0f);
        m_GoodsVec[3, 1] = new Vector3(-35.0f, 5.0f, 0.0f); ;
        m_GoodsVec[3, 2] = new Vector3(35.0f, 5.0f, 0.0f);
        m_GoodsVec[3, 3] = new Vector3(100.0f, 5.0f, 0.0f);
    }

    /// <summary>
    /// Finds the first award in state 0, or takes the 20th when none of the first 20 is. If a
    /// state-1 award came before it, the start moves back one so the claimable award stays in view.
    /// </summary>
    void Start()
    {
        GoodsVecInit();

        bool hasClaimable = false;

        // Stays 19 when none of the first 20 awards is in state 0.
        m_firstId = 19;
        for (int i = 0; i < 20; ++i)
        {
            int nState = JFPlayerData.Instance.getKillAwardStateById(i);
            if (nState == 0)
            {
                m_firstId = i;
                break;
            }
            else if (nState == 1)
            {
                hasClaimable = true;
            }
        }

        if (hasClaimable)
        {
            m_firstId -= 1;
        }

        // oldNum is the threshold of the award before m_firstId, or 0 when there is none; it is
        // the start of the bar's first segment.
        int oldNum = 0;

        if (m_firstId < 1)
        {
            oldNum = 0;
        }
        else
        {
            oldNum = TSingleton<KillTaskAwardManage>.Instance.m_killAward[m_firstId - 1].getLimitNum();
        }

        KillTaskAwardStruct killAward = TSingleton<KillTaskAwardManage>.Instance.m_killAward[m_firstId + 1];
        int needNum = killAward.getLimitNum();

        KillTaskAwardStruct killAward1 = TSingleton<KillTaskAwardManage>.Instance.m_killAward[m_firstId];
        int needNum1 = killAward1.getLimitNum();

        int nowNum = JFPlayerData.Instance.getKillTaskTotal();

        // Each segment is worth 0.425 of the bar. Example: oldNum 10, needNum1 30, total 20 gives
        // (20-10)/20*0.425 = 0.2125, and nowNum becomes 0 so the second segment stays empty.
        float fScale = 0.0f;

        if (nowNum < needNum1)
        {
            fScale = (nowNum - oldNum) / (float)(needNum1 - oldNum) * 0.425f;
            nowNum = 0;
        }
        else
        {
            fScale = 0.425f;
            nowNum -= needNum1;
        }


        // The kill excess beyond needNum1 fills the second segment. Example: needNum1 30, needNum
        // 50, total 40 gives fScale 0.425 plus 10/20*0.425, so 0.6375 in all.
        float fScale1 = 0.0f;

        if (nowNum > 0)
        {
            fScale1 = nowNum / (float)(needNum - needNum1) * 0.425f;
        }

        fScale1 += fScale;

        // Past 0.75 the window moves one award forward and one segment is removed. For example,
        // 0.8 becomes 0.375 on the next award.
        if (fScale1 > 0.75f)
        {
            m_firstId++;

            fScale1 -= 0.425f;
        }

        // m_Id shifts only which award is displayed; the bar scale computed above is not
        // recomputed for it.
        m_firstId += m_Id;

        KillTaskAwardStruct killAwardNow = TSingleton<KillTaskAwardManage>.Instance.m_killAward[m_firstId];
        needNum = killAwardNow.getLimitNum();
        m_GoodsLabel.text = needNum.ToString();

        if (m_BloodTiao != null)
        {
            m_BloodTiao.localScale = new Vector3(fScale1, 1.0f, 1.0f);
        }

        // Icon slots must number at least the goods count, and the count must be 1 to 4 to fit
        // m_GoodsVec.
        int m_goodNum = killAwardNow.getGoodsNum();

        for (int i = 0; i < m_goodNum; ++i)
        {
            m_Texture[i].gameObject.SetActive(true);
            m_Texture[i].transform.localPosition = m_GoodsVec[m_goodNum - 1, i];
            // Map types are 1-based, hence the -1 into m_goodList.
            m_Texture[i].mainTexture = m_GoodsList.m_goodList[killAwardNow.m_award[i].getMapType() - 1];
        }

        init();
    }

    /// <summary>
    /// A state-1 award before the first state-0 one means something can be claimed. That shows
    /// m_dianji and m_effect and hides the counter; otherwise the counter shows and both are
    /// hidden.
    /// </summary>
    public void init()
    {
        bool hasClaimable = false;
        for (int i = 0; i < 20; ++i)
        {
            int nState = JFPlayerData.Instance.getKillAwardStateById(i);
            if (nState == 0)
            {
                m_firstId = i;
                break;
            }
            else if (nState == 1)
            {
                hasClaimable = true;
            }
        }

        if (hasClaimable)
        {
            if (m_num.gameObject.activeSelf)
            {
                m_num.gameObject.SetActive(false);
            }

            if (!m_dianji.activeSelf)
            {
                m_dianji.SetActive(true);
            }
        }
        else
        {
            if (!m_num.gameObject.activeSelf)
            {
                m_num.gameObject.SetActive(true);
                // The total is written only when the counter is switched on, not while it stays
                // visible.
                m_num.text = "" + JFPlayerData.Instance.getKillTaskTotal();
            }

            if (m_dianji.activeSelf)
            {
                m_dianji.SetActive(false);
            }
        }

        if (hasClaimable && !m_effect.activeSelf)
        {
            m_effect.SetActive(true);
        }
        else if (!hasClaimable)
        {
            m_effect.SetActive(false);
        }
    }
}
