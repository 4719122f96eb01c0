/*
 * Drives one upgrade slot's info panel through four states: waiting for coins (setCoinTishi),
 * waiting with a time text (setTishi), offering a video (setVideoTishi), and a running countdown
 * (showLeftTime). Each state method toggles the same set of labels and objects. During the
 * countdown, Update recomputes the remaining seconds and coin cost each frame from the gun's
 * stored attribute time. At zero it switches to the next upgrade's cost and time, or hides m_obj
 * when neither is positive.
 */
using UnityEngine;

public class UpdateInfo : MonoBehaviour {
	// 数值显示  例如弹夹数量上限：10；倒计时金币数值
	public UILabel ui_value;
	// 说明较明  例如升级需要：00:10
	public UILabel ui_tishi;
    // 提示物体 CD时间物体  升级等待物体
	public GameObject m_obj;
    // 视屏等待物体
    public GameObject m_videoObj;
    // Cd时间钱物体
    public GameObject m_moneyIco;
    // cd时间所需钱数
    public UILabel m_cdValue;
    // 升级等待金币物体
    public GameObject m_coinIco;
    // cd时间闪光物体
    public GameObject m_fasj;
    // 升级等待倒计时格式串
    private string m_format = "升级需要：{0:D2}:{1:00}";
    // cd时间升级倒计时格式串
    private string m_leftFormat = "剩余时间：{0:D2}:{1:00}";
    // cd时间升级需要的属性
    int m_attr;
    // cd时间升级需要的gun
    PlayerGunStruct m_gun;
    // cd时间的时长，单位秒
    int m_CDTime;
    // 下次升级需要金币数量
    int m_nexValue;
    // 下次升级定时器的时间长度
    int m_nexTime;
    // 所属的城墙图片颜色条
    public UITexture ui_sj;
    // cd升级剩余时间的组建
    public UILabel m_leftTime;
    // 显示cd升级时所有的UI
    bool shouldShow = false;
	// 设置数值
	public void setValue(int value){
		// Zero or less hides the whole prompt object, but the label is still set and enabled.
		if(value <= 0){
            m_obj.SetActive(false);
		}
		ui_value.text = string.Empty + value;
		ui_value.enabled = true;
	}
	// 金币等待状态下的界面
    public void setCoinTishi()
    {
        ui_sj.enabled = true;
        m_leftTime.enabled = false;
        m_moneyIco.SetActive(false);
        m_cdValue.enabled = false;
        m_coinIco.SetActive(true);
        m_fasj.SetActive(false);
        ui_tishi.enabled = false;
        m_videoObj.SetActive(false);
    }
	//  设置cd倒计时界面状态
    public void setTishi(int time) {
        ui_sj.enabled = true;
        m_leftTime.enabled = false;
        m_moneyIco.SetActive(true);
        m_cdValue.enabled = false;
        m_coinIco.SetActive(false);
        m_fasj.SetActive(false);
        m_videoObj.SetActive(false);
        if (time > 0) {
            // For example, 125 seconds gives min 2 and sec 5, shown as 02:05.
            int min = time / 60;
            int sec = time - (min * 60);
            ui_tishi.text = string.Format(m_format, min, sec);
            ui_tishi.enabled = true;
        }else{
            ui_tishi.enabled = false;
        }
    }
    // 视频等待状态界面
    public void setVideoTishi()
    {
        // When Global.ShowAds is false this changes nothing, and the previous state stays on
        // screen.
        if (!Global.ShowAds)
        {
            return;
        }
        ui_value.enabled = false;
        ui_sj.enabled = true;
        m_leftTime.enabled = false;
        m_moneyIco.SetActive(false);
        m_cdValue.enabled = false;
        m_coinIco.SetActive(false);
        m_fasj.SetActive(false);
        ui_tishi.enabled = false;
        m_videoObj.SetActive(true);
    }
    	//  显示cd升级倒计时的界面
    public void showLeftTime(int attr, PlayerGunStruct gun, int CDTime, int nexTime, int nexValue) {
        // Keeps the gun, attribute, CD length and next-upgrade values for Update; the countdown
        // runs until it reaches zero in Update or closeLeftTime is called.
        m_attr = attr;
        m_gun = gun;
        m_CDTime = CDTime;
        m_nexValue = nexValue;
        m_nexTime = nexTime;
        m_cdValue.enabled = true;
        m_coinIco.SetActive(true);
        ui_value.enabled = false;
        ui_tishi.enabled = false;
        ui_sj.enabled = false;
        m_leftTime.enabled = true;
        shouldShow = true;
        m_fasj.SetActive(true);
        m_moneyIco.SetActive(false);
        m_videoObj.SetActive(false);
    }
    // 关闭cd升级倒计时的界面
    public void closeLeftTime() {
        shouldShow = false;
    }
    // 更新cd升级倒计时界面消耗的金币书和剩余时间
    void Update() {
        if (shouldShow) {
            long currentTime = Tools.currentTimeMillis();
            long cdTime = m_gun.getAttrButeTime((EnumUpdateAttribute)m_attr);
            // The gap to Tools.currentTimeMillis, divided by 1000, is the seconds passed since the
            // stored attribute time, and the remainder is m_CDTime minus that. For example,
            // m_CDTime 600 with 90,500 ms passed gives 90 s passed and 510 left, shown as 08:30.
            long leftTime = currentTime - cdTime;
            int leftSec = (int)leftTime / 1000;
            leftSec = m_CDTime - leftSec;
            // The coin cost is fetched every frame; a cost of zero or less blanks the label.
            int value = JFPlayerData.Instance.getCDCoin((enGunInfoType)m_gun.GunType, m_gun.GunId, (EnumUpdateAttribute)m_attr);
            if (value > 0) {
                m_cdValue.text = string.Empty + value;
            }else{
                m_cdValue.text = string.Empty;
            }
            if (leftSec > 0) {
                int min = leftSec / 60;
                int sec = leftSec - (min * 60);
                m_leftTime.text = string.Format(m_leftFormat, min, sec);
            } else {
                // When the countdown ends, the panel moves to the next upgrade's cost and wait
                // time if either is positive; otherwise the prompt is hidden.
                if (m_nexValue > 0 || m_nexTime > 0) {
                    setValue(m_nexValue);
                    setTishi(m_nexTime);
                } else {
                    m_obj.SetActive(false);
                }
                shouldShow = false;
            }
        }
    }
}
