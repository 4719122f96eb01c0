/*
 * Panel that offers a video ad in exchange for one of three items, chosen by
 * UIInputControl.DaojuID. Opening it shows the prompt text. watchVideo plays the ad if one is
 * available, and the ad's completion callback grants the item, shows the reward text and counts
 * the view. After that, the same button closes the panel.
 */
using UnityEngine;

public class WatchRewardCtr : MonoBehaviour
{
    public UILabel TishiLabel;
    public UIButton OKBtn;

    int id;
    bool isWatch;
    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        setDaojuLabel(1);
        // The watched state resets each time the panel opens, so every opening can earn another
        // item.
        isWatch = false;
        UIInputControl.getInstance._pause = false;
        UIInputControl.getInstance.pause_Item();
    }
    void setDaojuLabel(int index)
    {
        id = UIInputControl.getInstance.DaojuID;
        string str = "";
        // Index 2 means the video has been watched, so the reward text is used and the item is
        // added; any other index only builds the prompt.
        if(index==2)
        {
            str = "恭喜获得： ";
        }
        else
        {
            str = "点击获取通过观看视频获得道具";
        }


        if (id == 1)
        {
            str +="穿甲弹x1";
            if (index == 2)
            {
                JFPlayerData.Instance.addSpecilalBullet(1);
            }
        }
        else if (id == 2)
        {
            str +="时间凝聚x1";
            if (index == 2)
            {
                JFPlayerData.Instance.addSlowTime(1);
            }

        }
        else if (id == 3)
        {
            str += "敌人标记x1";

            if (index == 2)
            {
                JFPlayerData.Instance.addTargetFind(1);
            }

        }
        else
        {
            // An unknown id leaves only the leading text and grants nothing.
            Debug.Log("id=" + id);
            
        }
        TishiLabel.text = str;
    }
    public void closeUI()
    {
        gameObject.SetActive(false);
        
    }
    public void watchVideo()
    {
        if (!isWatch)
        {
            if (AdsManager.CheckShowAds(eAdPos.getDaoju))
            {
                AdsManager.ShowVideoAds(eAdPos.getDaoju, () =>
                {
                    // isWatch is set only when the ad's callback runs, so until then the button
                    // keeps offering the video.
                    isWatch = true;
                    setDaojuLabel(2);
                    AdsManager.AddCount(eAdPos.getDaoju);

                    
                });
            }
            else
            {
                TishiLabel.text = "当前暂无视频";
            }
        }
        else
        {
            closeUI();
        }
    }
}
