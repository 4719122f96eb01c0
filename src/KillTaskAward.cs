/*
 * Fills one row of the kill-task award list and handles claiming it. setInfo reads award m_id and
 * shows one of two left-side variants with the threshold. It enables the reward group matching the
 * goods count and fills each icon and amount. It skins the background and button by claim state,
 * and the button is clickable only in state 1. getGood uses the killStruct that setInfo stored, so
 * setInfo has to run first.
 */
using UnityEngine;

public class KillTaskAward : MonoBehaviour
{
    public GameObject[] m_left;

    public GameObject[] m_awards;

    public UITexture m_bg;
    public UITexture m_button;

    public Texture[] m_bgTex;
    public Texture[] m_buttonTex;

    public int m_id;

    private GoodsList m_goodsList;

    private int m_goodNum;
    private GameObject m_awardObj;

    private KillTaskAwardStruct killStruct;

    public void setInfo()
    {
        if (m_goodsList == null)
        {
            m_goodsList = GoodsList.getInstance;
        }

        killStruct = TSingleton<KillTaskAwardManage>.Instance.m_killAward[m_id];

        UILabel tmpLabel = null;

        // m_leftType 1 selects the first variant; any other value selects the second.
        if (killStruct.m_leftType == 1)
        {
            m_left[0].SetActive(true);
            tmpLabel = m_left[0].GetComponentInChildren<UILabel>();
            m_left[1].SetActive(false);
         }
        else
        {
            m_left[0].SetActive(false);
            m_left[1].SetActive(true);
            tmpLabel = m_left[1].GetComponentInChildren<UILabel>();
        }

        if (tmpLabel != null)
        {
            tmpLabel.text = killStruct.getLimitNum() + "";
        }

        // All four groups are hidden first so only the one matching this award stays on; m_awards
        // needs four entries.
        for (int i = 0; i < 4; ++i)
        {
            m_awards[i].SetActive(false);
        }

        m_goodNum = killStruct.getGoodsNum();

        // A goods count of 1 picks m_awards[0], 4 picks m_awards[3].
        m_awardObj = m_awards[m_goodNum - 1];
        m_awardObj.SetActive(true);

        int m_index = 0;

        // Textures are paired with m_award in hierarchy order, and each one needs a child UILabel
        // for its amount.
        foreach (UITexture texture in m_awardObj.GetComponentsInChildren<UITexture>())
        {
            texture.mainTexture = m_goodsList.m_goodList[killStruct.m_award[m_index].getMapType() - 1];
            texture.gameObject.GetComponentInChildren<UILabel>().text = "X" + killStruct.m_award[m_index].getMapValue() + "";
            m_index++;
        }

        // The state indexes both texture arrays, so each array must cover every state value that
        // can occur.
        int nState = JFPlayerData.Instance.getKillAwardStateById(m_id);

        m_bg.mainTexture = m_bgTex[nState];
        m_button.mainTexture = m_buttonTex[nState];
        if (nState == 1)
        {
            m_button.gameObject.GetComponentInChildren<UIButton>().enabled = true;
        }
        else
        {
            m_button.gameObject.GetComponentInChildren<UIButton>().enabled = false;
        }
    }

    public void getGood()
    {
        // The row is updated and the goods popup shown only when the claim call returns true.
        if (JFPlayerData.Instance.getKillTaskAward(m_id))
        {
            int num = killStruct.getGoodsNum();

            int[] types = new int[num];
            int[] values = new int[num];

            for (int i = 0; i < num; ++i)
            {
                // Types are converted to 0-based, the same indexing used for m_goodList.
                types[i] = killStruct.m_award[i].getMapType() - 1;
                values[i] = killStruct.m_award[i].getMapValue();
            }

            // The state is read again after claiming so the row shows its new state.
            int nState = JFPlayerData.Instance.getKillAwardStateById(m_id);

            m_bg.mainTexture = m_bgTex[nState];
            m_button.mainTexture = m_buttonTex[nState];
            if (nState == 1)
            {
                m_button.gameObject.GetComponentInChildren<UIButton>().enabled = true;
            }
            else
            {
                m_button.gameObject.GetComponentInChildren<UIButton>().enabled = false;
            }

 
            UISwitchInputControl.getInstance.showGetGoods(types, values, 0);
        }
    }



}
