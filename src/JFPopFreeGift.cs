/*
 * Shows a fixed free gift of 10 Jin and 50 Yin. Awake builds the list, and Start draws the icons
 * using each type's numeric value as the reward index. The button hands the list to the input
 * controller and closes the popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoodsInfo
{
    public EGoodsType goodsType;
    public int goodsNum;
    public GoodsInfo(EGoodsType type, int num)
    {
        goodsType = type;
        goodsNum = num;
    }
}
public class JFPopFreeGift : MonoBehaviour
{
    public UITexture[] itemIcons;
    public UILabel[] itemNumLabels;

    private List<GoodsInfo> list = new List<GoodsInfo>();

    void Awake()
    {
		list.Add(new GoodsInfo(EGoodsType.Jin, 10));
		list.Add(new GoodsInfo(EGoodsType.Yin, 50));
    }

    void Start()
    {
        // Assumes exactly two entries and at least two icon and label slots.
        for (int i = 0; i < 2; ++i)
        {
            int index = (int)(list[i].goodsType);
            int num = list[i].goodsNum;
            itemIcons[i].mainTexture = GoodsList.getInstance.m_goodList[index];
            itemNumLabels[i].text = "x" + num;
        }
    }

    public void OnBtnClick()
    {
		UISwitchInputControl.getInstance.GiveGoods(list);
        gameObject.SetActive(false);
    }
}
