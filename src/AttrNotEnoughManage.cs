/*
 * Builds the pre-sortie warning popup for equipment that falls short. showMessage counts the unmet
 * AttrItem entries in the chosen m_enter group, picks the background and row container by that
 * count, and fills one row per unmet entry from GoodsList. m_type keeps the group for toGunShop,
 * and every exit path hides the popup through closeAlert.
 */
using UnityEngine;

//出击提示操作类
public class AttrNotEnoughManage : MonoBehaviour {
 
    public GameObject[] m_itemsObj;
    public EnterAttrItemManage[] m_enter;
    GoodsList m_goodList;
    ShowGunControl m_showGun;

    /// <summary>
    /// Backgrounds by shortfall count: bg[0] for fewer than two, bg[1] for two, bg[2] for three or
    /// more, and bg[3] for the text-only message of type 5.
    /// </summary>
    public GameObject[] bg;
    public UILabel m_Bg4Label;

    int m_type;
 
    //展示信息
    public void showMessage(int _type,string _strMes = "")
    {
        UISwitchInputControl.getInstance.isShow();
        int _count =0;

        m_type = _type;//出击类型：枪、防具、宠物、头盔、鞋套

        // Type 5 skips the item scan and shows only the fourth background with the passed message.
        if(m_type == 5)
        {
            bg[2].SetActive(false); 
            bg[1].SetActive(false);
            bg[0].SetActive(false);

            bg[3].SetActive(true);

            m_Bg4Label.text = _strMes;

            return ;
         }

        for (int i = 0; i < m_enter[_type].m_items.Length; i++)
        {
            //统计不足的物品个数
            if (!m_enter[_type].m_items[i].GetComponent<AttrItem>().m_fullState)
            {
                _count++;
            }
 
        }

        //先关闭所有，只打开需要的，为了让showbg可以显示出几行
        for(int j=0;j<m_itemsObj.Length;j++)
        {
            m_itemsObj[j].SetActive(false);
        }

        //依据不足物品个数展示界面
        if(_count > 2)
        {
            bg[1].SetActive(false);
            bg[0].SetActive(false);
            bg[3].SetActive(false);

            bg[2].SetActive(true);
        }
        else if(_count == 2)
        {
            bg[0].SetActive(false);
            bg[2].SetActive(false);
            bg[3].SetActive(false);

            bg[1].SetActive(true);
        }
        else
        {
            bg[1].SetActive(false);
            bg[2].SetActive(false);
            bg[3].SetActive(false);

            bg[0].SetActive(true);
        }

        if(m_goodList == null)
        {
            m_goodList = GoodsList.getInstance;
        }
        // _nSon is the next free row in the container and advances only for unmet entries, so rows
        // stay packed even when met entries sit between them.
        int _nSon =0;
        //显示提示的界面(底图)
        m_itemsObj[_count-1].SetActive(true);
        // This indexing needs at least one unmet entry; with three unmet entries the third
        // container and its rows are used.
        AttrNotEnoughItems _showList = m_itemsObj[_count-1].GetComponent<AttrNotEnoughItems>();
		 
		for (int i = 0; i < m_enter[_type].m_items.Length; i++)
		{
			AttrItem _tempAttr = m_enter[_type].m_items[i].GetComponent<AttrItem>();
			if (!_tempAttr.m_fullState)
			{	
				// Entry 0 of each group is the gun slot, so it shows the required gun type's
				// texture and text; later entries are attributes looked up by their 1-based m_id.
				if(i == 0)
				{
                    _showList.m_items[_nSon].setInfo(m_goodList.m_gunType[_tempAttr.m_shouldGunType] , m_goodList.m_gunInfo[_tempAttr.m_shouldGunType]);
				}
				else
				{
				    if(m_type == 3)
				    {
                        // Type 3 uses the boss wording; for example an entry with m_id 2 and
                        // m_shouldValue 50 takes m_attrList[1] and formats m_attrBossInfoList[1]
                        // with 50.
                        _showList.m_items[_nSon].setInfo(m_goodList.m_attrList[_tempAttr.m_id-1] , string.Format(m_goodList.m_attrBossInfoList[_tempAttr.m_id-1] , _tempAttr.m_shouldValue));
					}
				    else
				    {

                        _showList.m_items[_nSon].setInfo(m_goodList.m_attrList[_tempAttr.m_id-1] , string.Format(m_goodList.m_attrInfoList[_tempAttr.m_id-1] , _tempAttr.m_shouldValue));
					}
				}
				_nSon++;
			}
			 
		} 
    }
 
    //关闭
    public void closeAlert()
    {
        UISwitchInputControl.getInstance.UICallBack();
        this.gameObject.SetActive(false);
    }

    //启动游戏
    public void startGame()
    {
        UISwitchInputControl.getInstance.UIS_StartGameItem();
        closeAlert();
    }

    //显示枪界面（展示详细枪）
    public void toGunShop()
    {
        if(m_showGun == null)
        {
            m_showGun = UISwitchInputControl.getInstance.GetComponent<ShowGunControl>();
        }
		// Only the first entry of the last shown group is checked: an unmet gun slot opens the
		// shop on the required type, otherwise the current gun opens in its upgrade view.
		AttrItem _temp = m_enter[m_type].m_items[0].GetComponent<AttrItem>();

		if(!_temp.m_fullState)
		{
			UISwitchInputControl.getInstance.UIS_Init();
            m_showGun.choseGun(_temp.m_shouldGunType , 0);
        }
		else
		{
            if(_temp.m_gunStateId == 2)
            {
                //副枪
                UISwitchInputControl.getInstance.UIS_Init();
                // GunType and GunId are 1-based here, so both are reduced by one before choseGun.
                m_showGun.choseGun(JFPlayerData.Instance.getOhterGun().GunType -1 , JFPlayerData.Instance.getOhterGun().GunId - 1);
                UISwitchInputControl.getInstance.UIS_GunUpdateItem();
                m_showGun.changeToUpdate();
            }
            else
            {
                //默认枪
                UISwitchInputControl.getInstance.UIS_Init();
                m_showGun.choseGun(JFPlayerData.Instance.getMainGun().GunType - 1, JFPlayerData.Instance.getMainGun().GunId - 1);
                UISwitchInputControl.getInstance.UIS_GunUpdateItem();
                m_showGun.changeToUpdate();
            }
		}

		closeAlert();
    }


}
