/*
 * Shows a newly granted gun in the 3D preview. showInfo converts the 1-based type and id to
 * 0-based indexes, switches from one camera to another at depth 10, and saves the earlier active
 * states. back restores those states, so it depends on showInfo having run first.
 */
using UnityEngine;

public class GetGoodsGun : MonoBehaviour
{

	public Camera m_falseCamera;
	public Camera m_trueCamera;
	public ShowGunControl m_control;
    public GameObject m_gunShow;
	public UILabel m_label;
    private bool old_state;
	private bool oldState;
	public void showInfo(int gunType,int gunId)
	{
        gameObject.SetActive(true);
        m_control.choseGun(gunType - 1, gunId - 1);
        // Saved so that back can return the preview object to its earlier state.
        old_state = m_gunShow.activeSelf;
        m_gunShow.SetActive(true);
		// Saved so that back only reactivates this camera if it was active before.
		oldState = m_falseCamera.gameObject.activeSelf;
		m_falseCamera.gameObject.SetActive(false);
		m_trueCamera.gameObject.SetActive(true);
		m_trueCamera.depth = 10;
        m_control.showGunUpdateSucEffect();
        m_label.text = TSingleton<GunDataManage>.Instance.getGun(gunType - 1, gunId - 1).m_gunName;
	}

	public void back()
	{
        if (UISwitchInputControl.getInstance != null)
        {
            UISwitchInputControl.getInstance.UICallBack();
        }
		if (oldState)
		{
			m_falseCamera.gameObject.SetActive(true);
		}
        m_gunShow.SetActive(old_state);
		m_trueCamera.gameObject.SetActive(false);
		gameObject.SetActive(false);
	}
}
