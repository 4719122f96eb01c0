/*
 * Drives the energy prompt panel. It shows the remaining energy potions and, while energy is below
 * its maximum, a countdown label. It offers four actions that each go through JFPlayerData:
 * FreeEnergy grants energy, through a rewarded video when ads are on; buyEnergy spends coins;
 * useEnergyMedic uses a potion; and waitEnergy invokes the optional end callback and hides the
 * panel. Alerts go through showMessage to whichever of two UI controllers exists.
 */
using UnityEngine;

public class EnergyTishiManage : MonoBehaviour {

    public GameObject m_EnergyPanel;
    public UILabel m_num;
    private int m_energyMedicNum;
    public delegate void endFunction();
    public endFunction m_endCallBack;
    public AudioClip m_getEnergySound;
    public TimeCounter _timeCounter;
    public UILabel m_time;
    /// <summary>
    /// Starts false, so Start hides the countdown label until Update finds energy below its
    /// maximum.
    /// </summary>
    private bool m_timeLabelShow;
    private int m_maxNum;
    void Start() {
        if (m_time)
            m_time.enabled = this.m_timeLabelShow;

        m_maxNum = JFPlayerData.Instance.EnergyMaxNum;
        m_energyMedicNum = JFPlayerData.Instance.getEnergyMedic();
        m_num.text = "剩余：" + JFPlayerData.Instance.getEnergyMedic() + "个";
    }
    void Update() {
        if (m_time != null) {
            // The label is toggled only when the full or not-full state flips. Its countdown text
            // is refreshed every frame while energy is below m_maxNum, which is read once in
            // Start.
            int nNum = JFPlayerData.Instance.EnergyNum;
            if (nNum >= m_maxNum) {
                if (m_timeLabelShow) {
                    m_timeLabelShow = false;
                    m_time.enabled = this.m_timeLabelShow;
                }
            } else {
                if (!m_timeLabelShow) {
                    m_timeLabelShow = true;
                    m_time.enabled = this.m_timeLabelShow;
                }
                m_time.text = JFPlayerData.Instance.getEnergyLeftTime();
            }
        }
        if (m_num != null) {
            // The potion count is cached so the label text is rebuilt only when the count changes.
            if (m_energyMedicNum != JFPlayerData.Instance.getEnergyMedic()) {
                m_num.text = "剩余：" + JFPlayerData.Instance.getEnergyMedic() + "个";
                this.m_energyMedicNum = JFPlayerData.Instance.getEnergyMedic();
            }
        }
    }
    public void waitEnergy() {
        if (m_endCallBack != null) {
            m_endCallBack();
        }
        m_EnergyPanel.SetActive(false);
    }

    public void FreeEnergy() {
        // With ads on, 2 energy are granted only inside the video callback and the panel stays
        // open, and a failed CheckShowAds shows a message instead. With ads off, 1 energy is
        // granted at once and the panel closes.
        if (Global.ShowAds) {
            if (AdsManager.CheckShowAds(eAdPos.energy)) {
                AdsManager.ShowVideoAds(eAdPos.energy, () => {
                    JFPlayerData.Instance.addEnergy(2);
                    AdsManager.AddCount(eAdPos.energy);
                    AdsManager.SetAdsTimer(eAdPos.energy);
                    _timeCounter.UpdateCounter();
                    UmengManager.Event("erzhan_21");
                });
            } else {
                showMessage(1, "今天免费领取次数已用完", 0);
            }
        } else {
            JFPlayerData.Instance.addEnergy(1);
            AdsManager.AddCount(eAdPos.energy);
            AdsManager.SetAdsTimer(eAdPos.energy);
            _timeCounter.UpdateCounter();
            waitEnergy();
            UmengManager.Event("erzhan_21");
        }
    }

    private int m_castCoin = 20;
    public void buyEnergy() {
        // A result of 1 or more plays the sound. -1, -2 and -3 show the errData, fullEnergy and
        // moneyNotEnoughToBuy alerts. In every case the panel then closes.
        int result = JFPlayerData.Instance.buyEnergy(m_castCoin);
        if (result >= 1) {
            if (PlayerPrefs.GetInt("audioMusic") == 0) {
                AudioSource.PlayClipAtPoint(m_getEnergySound, this.transform.position);
            }
        } else if (result == -1) {
            showMessage(1, StringManage.str_alert_errData, 0);
        } else if (result == -2) {
            showMessage(1, StringManage.str_alert_fullEnergy, 0);
        } else if (result == -3) {
            // In the shoot, pause and aim scenes the shortage alert uses switch value 1, and
            // elsewhere 2. Both use money type 1.
            if (JFPlayerData.Instance.m_playerInScene == GameScene.GameShootScene
                || JFPlayerData.Instance.m_playerInScene == GameScene.GamePauseScene
                || JFPlayerData.Instance.m_playerInScene == GameScene.GameAimScene) {
                showMessage(1, StringManage.str_alert_moneyNotEnoughToBuy, 1);
            } else {
                showMessage(2, StringManage.str_alert_moneyNotEnoughToBuy, 1);
            }
        }
        waitEnergy();
        UmengManager.Event("erzhan_22");
    }

    public void useEnergyMedic() {
        int result = JFPlayerData.Instance.useEnergyMedic();
        // After a successful potion the panel stays open unless energy has reached its maximum,
        // while every failure code closes it. Here -1 maps to the medicNotEnough alert and -3 to
        // errData, unlike in buyEnergy.
        if (result >= 1) {
            if (PlayerPrefs.GetInt("audioMusic") == 0) {
                AudioSource.PlayClipAtPoint(m_getEnergySound, this.transform.position);
            }
            if (JFPlayerData.Instance.EnergyNum >= JFPlayerData.Instance.EnergyMaxNum) {
                waitEnergy();
            }
        } else if (result == -1) {
            showMessage(1, StringManage.str_alert_medicNotEnough, 0);
            waitEnergy();
        } else if (result == -2) {
            showMessage(1, StringManage.str_alert_fullEnergy, 0);
            waitEnergy();
        } else if (result == -3) {
            showMessage(1, StringManage.str_alert_errData, 0);
            waitEnergy();
        }
    }

    /// <summary>
    /// UISwitchInputControl is tried first. UIInputControl takes the same values with the text
    /// first. If neither exists, nothing is shown.
    /// </summary>
    private void showMessage(int nSwitch, string str, int nMoneyType = 0) {
        if (UISwitchInputControl.getInstance != null) {
            UISwitchInputControl.getInstance.ShowMessage(nSwitch, str, nMoneyType);
        } else if (UIInputControl.getInstance != null) {
            UIInputControl.getInstance.ShowMessage(str, nSwitch, nMoneyType);
        }
    }

    public void close_Item() {
        this.gameObject.SetActive(false);
    }
}
