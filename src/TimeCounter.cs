/*
 * Counts down until a free ad reward can be taken and drives its label and the target's collider.
 * UpdateCounter sets the countdown from AdsManager's limit and elapsed time, or marks it finished
 * when the ad can no longer be shown. Update shows the finished text, the offer text with the
 * collider enabled once the countdown is done, or otherwise the remaining time with the collider
 * disabled. OnEnable refreshes the countdown whenever the object is re-enabled.
 */
using UnityEngine;

public class TimeCounter : MonoBehaviour 
{
    public GameObject TargetObject;

	//广告时间counter
	public string ShowString = "免费领取";
	public eAdPos adPos = eAdPos.freebuy;
	/// <summary>
	/// On first activation OnEnable runs before Start, so this default is in use until Start reads
	/// the real limit.
	/// </summary>
	private int AdsShowTime = 3 * 60;
	public bool bInvisibleOnFinish = false;
	private UILabel _timeLabel = null;
	public  bool bTimeOver = false;
	private float _counter = 0.0f;
	private Collider _targetCollider = null;
    private bool bFinish = false;
	void Start()
	{
		AdsShowTime = AdsManager.getLimitSecs(adPos);
		// Needs a child named TimeLabel holding a UILabel.
		_timeLabel = transform.FindChild("TimeLabel").GetComponent<UILabel>();
        if (TargetObject)
        {
            _targetCollider = TargetObject.GetComponent<Collider>();
        }
		UpdateCounter();
	}

	void OnEnable()
	{
		UpdateCounter();
	}

	void OnDisable()
	{
		
	}

	public void SetCounter(int sec)
	{
		_counter = sec;
	}

	public void UpdateCounter()
	{
        bFinish = !AdsManager.CheckShowAds(adPos);
		if(!bFinish)
		{
			int adsTimer = AdsManager.GetAdsTimer(adPos);
			Debug.Log("UpdateCounter:" + adsTimer);
			// 判断到达上限
			if(adsTimer > AdsShowTime)
			{
				// Past the limit the counter is set below zero, so the reward is offered at once.
				_counter = -10.0f;
			}
			else
			{
				// Example: limit 180 and 60 elapsed give 120 seconds; equal values give 0 and the
				// reward is available.
				_counter = AdsShowTime - adsTimer;
			}
		}
	}

	void Update() 
	{
        if (bFinish)
        {
            _timeLabel.text = "已领完";
            if(TargetObject)
			{
				// Clicks on the target stay disabled once the reward is finished.
				_targetCollider.enabled = false;	
			}
			if(bInvisibleOnFinish)
			{
				if(TargetObject)
				{
					TargetObject.SetActive(false);
				}
			}
			return;
        }
		if(_counter <= 0.0f)
		{
			_timeLabel.text = ShowString;
			bTimeOver = true;
			if(TargetObject)
			{
				_targetCollider.enabled = true;	
			}
			return;
		}	

        if(TargetObject)
		{
			_targetCollider.enabled = false;
		}
		bTimeOver = false;
		// The counter keeps falling by the frame time until it drops to 0 or below and the branch
		// above takes over.
		_counter -= Time.deltaTime;
		_timeLabel.text = AdsManager.GetTimeString((int)_counter);
	}

}
