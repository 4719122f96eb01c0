/*
 * Presents the daily gift gun in the 3D preview. showInfo reads the daily gun type and id from
 * player data, converts them to 0-based indexes, sets the name and switches to the preview camera
 * while saving the earlier states. back restores those states, runs the optional end callback,
 * hides the panel and reinitialises the input controller.
 */
using UnityEngine;

/**
 * 送枪界面
 * */
public class GetGunManage : MonoBehaviour
{
    public Camera m_falseCamera;
    public Camera m_trueCamera;
    public ShowGunControl m_control;
    public UISwitchInputControl m_inputControl; 
    public GameObject m_gunShow;
    public UILabel m_gunName;
    
    private bool old_state;
    private bool oldState;

    private int m_guntype;
    private int m_gunid;
    /// <summary>
    /// Optional hook that a caller sets; back runs it once, before the preview is hidden.
    /// </summary>
    public delegate void endFunction();
    public endFunction m_endCallBack;

    public void showInfo()
    {
        m_guntype = JFPlayerData.Instance.getDailyGunType() - 1;
        m_gunid = JFPlayerData.Instance.getDailyGunId() - 1;
        gameObject.SetActive(true);
		m_gunName.text=JFPlayerData.Instance.getDailyGun().m_gunName;
        m_control.choseGun(m_guntype, m_gunid);
        old_state = m_gunShow.activeSelf;
        m_gunShow.SetActive(true);
        oldState = m_falseCamera.gameObject.activeSelf;
        m_falseCamera.gameObject.SetActive(false);
        m_trueCamera.gameObject.SetActive(true);
        m_trueCamera.depth = 10;
        m_control.showGunUpdateSucEffect();
    }

    public void back()
    
    {
        if (oldState)
        {
            m_falseCamera.gameObject.SetActive(true);
        }
        if (m_endCallBack != null)
        {
            m_endCallBack();
        }
        m_gunShow.SetActive(old_state);
        m_trueCamera.gameObject.SetActive(false);
        gameObject.SetActive(false);
        
        // Called last, after the panel has been deactivated.
        m_inputControl.UIS_Init();
    }
}
