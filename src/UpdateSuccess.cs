using UnityEngine;

/// <summary>
/// "Upgrade succeeded" pop-up for the gun in m_updateGunType/m_updateGunId (0-based). Closing it
/// clears m_updateGun and runs m_endCallBack.
/// </summary>
public class UpdateSuccess : MonoBehaviour
{
	public delegate void endFunction();
	public endFunction m_endCallBack;

	public UILabel m_info;
	public UILabel m_gunName;

	public void setInfo(string info)
	{
		m_info.text = info;
		GunStruct gun = TSingleton<GunDataManage>.Instance.getGun(JFPlayerData.Instance.m_updateGunType, JFPlayerData.Instance.m_updateGunId);
		m_gunName.text = gun != null ? gun.m_gunName : string.Empty;
	}

	public void close()
	{
		JFPlayerData.Instance.m_updateGun = false;
		gameObject.SetActive(false);
		if (m_endCallBack != null)
		{
			m_endCallBack();
		}
	}
}
