/*
 * Runs the reward panel. setGoods either fills item slots from parallel arrays of reward indexes
 * and counts, or shows a single gift-pack image chosen by nums[0]. Slot positions are set by a
 * coroutine 0.05 seconds later. Two or three items are mirrored about the centre using anchor
 * transforms, and four items use the two positions recorded at Start. buttonClick removes banner
 * ads, notifies the input controller and hides the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
 * 奖励界面
 * */
public class GetGoodsManage : MonoBehaviour
{

    
    public GameObject[] m_goods;

	private GoodsList m_goodList;



    public Transform m_goodTwo;

    public Transform m_goodThree;
    
    /// <summary>
    /// Start positions of the first two slots; the four-item layout mirrors them through the origin
    /// for slots 2 and 3.
    /// </summary>
    private Vector3[] m_goodFour = new Vector3[2];
    
    
    public UITexture m_LiBaoTexture;
    public GameObject[] m_GoodType;
	// Use this for initialization
	void Start()
	{
		
        m_goodFour[0] = m_goods[0].transform.localPosition;
        m_goodFour[1] = m_goods[1].transform.localPosition;
	}

	public void setGoods(int[] goods, int[] nums,int nGoodType=0,Texture tex=null)
	{
		if (m_goodList == null)
		{
			m_goodList = GoodsList.getInstance;
        }

		UISwitchInputControl.getInstance.isShow();
        switch (nGoodType)
        {
            case 0:
                m_GoodType[0].SetActive(true);
                m_GoodType[1].SetActive(false);
                // nums must be at least as long as goods; slots past goods.Length are hidden.
                for (int i = 0; i < m_goods.Length; i++)
                {
                    if (i < goods.Length)
                    {
                        
                        // Every slot gets the same optional texture, but GetGoodItem only uses it
                        // for indexes 5 and 6.
                        m_goods[i].GetComponent<GetGoodItem>().setGoods(nums[i].ToString(), goods[i], tex);
                        m_goods[i].SetActive(true);
                    }
                    else
                    {
                        m_goods[i].SetActive(false);
                    }
                }
                StartCoroutine(setPosFrame(goods.Length));
                break;
            case 1:
                m_GoodType[0].SetActive(false);
                m_GoodType[1].SetActive(true);
                if (Global.AlertControl)
                {
                    // When the alert flag is set, pack indexes 6, 7 and 8 come from the
                    // alternative image array.
                    if (nums[0] == 7 || nums[0] == 6 || nums[0] == 8)
                    {
                        m_LiBaoTexture.mainTexture = GoodsList.getInstance.m_libaoTELVATOImage[nums[0]];
                    }
                    else
                    {
                        m_LiBaoTexture.mainTexture = GoodsList.getInstance.m_libaoImage[nums[0]];
                    }
                }
                else
                {
                    m_LiBaoTexture.mainTexture = GoodsList.getInstance.m_libaoImage[nums[0]];
                }

                break;
            default:
                Debug.Log("setGoods error!");
                break;
        }
		
	}


    IEnumerator setPosFrame(int nLength)
    {
        // Positions are applied 0.05 seconds after setGoods rather than in the same frame.
        yield return new WaitForSeconds(0.05f);
        switch (nLength)
        {
            case 1:
                m_goods[0].transform.localPosition = Vector3.zero;
                break;
            case 2:
                // Two items sit at minus and plus the anchor; an anchor at (100,0,0) puts them at
                // x -100 and 100.
                m_goods[0].transform.localPosition = -m_goodTwo.localPosition;
                m_goods[1].transform.localPosition = m_goodTwo.localPosition;
                break;
            case 3:
                // Three items put the middle one at the centre and mirror the outer two about it.
                m_goods[0].transform.localPosition = -m_goodThree.localPosition;
                m_goods[1].transform.localPosition = Vector3.zero;
                m_goods[2].transform.localPosition = m_goodThree.localPosition;
                break;
            case 4:
                m_goods[0].transform.localPosition = m_goodFour[0];
                m_goods[1].transform.localPosition = m_goodFour[1];
                m_goods[2].transform.localPosition = -m_goodFour[0];
                m_goods[3].transform.localPosition = -m_goodFour[1];
                break;
            default:
                // Lengths outside 1 to 4 leave every slot where it was.
                Debug.Log("goods length 1~4!");
                break;
        }
    }
	
	public void buttonClick()
	{
         // Runs before hiding, so the banner is removed even if no input controller exists.
         AdsManager.RemoveBannerAds();
		if (UISwitchInputControl.getInstance != null)
		{
			UISwitchInputControl.getInstance.UICallBack();
		}
		gameObject.SetActive(false);
	}
	
}
