/*
 * Grants diamonds and coins after a rewarded video ad for the timed gift slot, and hides itself
 * when ads are off. FreeBuy checks the daily quota; the reward, count, popup, timer and counter
 * refresh run only inside the ad's completion callback.
 */
using UnityEngine;

public class LibaoMainUILibao : MonoBehaviour {
  private bool isShow = false;
	private Vector3 _scale;

	public TimeCounter _timeCounter;

	void Start () {

		if(!Global.ShowAds)
		{
			this.gameObject.SetActive(false);
		}

	}
	
	// Update is called once per frame
	void Update () {
	}

  void ShowBtn(bool show)
  {
    isShow = show;
    if (show)
    {
      this.GetComponent<UITexture>().alpha = 255;
    }
    else
    {
      this.GetComponent<UITexture>().alpha = 0;
    }

	}

	public void FreeBuy(){
		if(Global.ShowAds)
		{
			if (AdsManager.CheckShowAds (eAdPos.timegift)) {

				AdsManager.ShowVideoAds (eAdPos.timegift, 
					() => {

						//发钻石与金币	
						JFPlayerData.Instance.addMoney(600);//发放钻石所用
						JFPlayerData.Instance.addCoin(15);//发放金币所用
						AdsManager.AddCount(eAdPos.timegift);
						if (UISwitchInputControl.getInstance != null)
						{
							// The two arrays pair position by position: item 5 with 15, item 6
							// with 600.
							UISwitchInputControl.getInstance.showGetGoods(new int[]{5,6},new int[]{15,600});
						}
						AdsManager.SetAdsTimer(eAdPos.timegift);
						_timeCounter.UpdateCounter();
					});
			} else {
				UISwitchInputControl.getInstance.ShowMessage(1, "今天免费领取次数已用完");
			}
		}
	}
}
