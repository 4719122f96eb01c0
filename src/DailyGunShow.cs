/*
 * Fills the stats panel for the player's daily gun and switches the scene to a gun preview, then
 * restores the earlier state when the game starts. setInfo saves whether the main camera object
 * and the preview object were active before changing them. startGame restores those saved states,
 * so setInfo must run before startGame.
 */
using UnityEngine;

public class DailyGunShow : MonoBehaviour {
    
    public UISwitchInputControl m_switch;
    public GoodsList m_GoodsList;
    public UILabel m_damageValue;
    public UILabel m_accuracyValue;
    public UILabel m_zoomValue;
    public UILabel m_clipValue;
    public UILabel m_thermalValue;
    public UILabel m_gunName;

    public Camera m_cameraShowGun;
    public Camera m_main;
    public GameObject m_ShowGunObj;
    private bool m_mainState;
    private bool m_showGunState;
    public ShowGunControl m_control;
    private int m_type = -1;
    private int m_id = -1;

    public void setInfo() {
        // The player data gives a one-based type and id, and the gun table and ShowGunControl take
        // zero-based ones. If no gun is found, the labels keep their old text but the preview is
        // still switched on.
        m_type = JFPlayerData.Instance.getDailyGunType() - 1;
        m_id = JFPlayerData.Instance.getDailyGunId() - 1;
        GunStruct gun = TSingleton<GunDataManage>.Instance.getGun(m_type, m_id);
        if (gun != null) {
            string str1 = "{0:F1}";
            string str2 = "{0:F1} %";
            // Example: a zoom of 4 shows as "x 4", and an accuracy of 85.26 shows as "85.3 %".
            string str3 = "x {0:#0}";
            string str4 = "{0:#0}";
            string str5 = "{0:#0} sec";
            this.m_damageValue.text = string.Format(str1, gun.getMaxDamage());
            this.m_accuracyValue.text = string.Format(str2, JFPlayerData.Instance.getDailyGunMaxAcc());
            this.m_zoomValue.text = string.Format(str3, JFPlayerData.Instance.getDailyGunMaxZoom());
            this.m_clipValue.text = string.Format(str4, JFPlayerData.Instance.getDailyGunMaxClip());
            this.m_thermalValue.text = string.Format(str5, JFPlayerData.Instance.getDailyGunMaxTheram());
            this.m_gunName.text = gun.m_gunName;
        }
        m_mainState = m_main.gameObject.activeSelf;
        m_showGunState = m_ShowGunObj.activeSelf;
        m_main.gameObject.SetActive(false);
        m_ShowGunObj.SetActive(true);
        m_cameraShowGun.gameObject.SetActive(true);
        m_control.choseGun(m_type, m_id);
    }

    public void startGame() {
        m_switch.UICallBack();
        this.gameObject.SetActive(false);
        m_main.gameObject.SetActive(m_mainState);
        m_ShowGunObj.SetActive(m_showGunState);
        m_cameraShowGun.gameObject.SetActive(false);
        m_switch.UIS_StartGameItem();
    }
}
