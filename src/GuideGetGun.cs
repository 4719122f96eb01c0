using UnityEngine;

/// <summary>
/// Tutorial view that hands the player a gun (type and id 0-based). Closing it runs
/// m_endCallBack.
/// </summary>
public class GuideGetGun : MonoBehaviour
{
	public delegate void endFunction();
	public endFunction m_endCallBack;

	public UILabel m_gunName;

	public void showInfo(int gunType, int gunId)
	{
		gameObject.SetActive(true);
		GunStruct gun = TSingleton<GunDataManage>.Instance.getGun(gunType, gunId);
		m_gunName.text = gun != null ? gun.m_gunName : string.Empty;
	}

	public void close()
	{
		gameObject.SetActive(false);
		if (m_endCallBack != null)
		{
			m_endCallBack();
		}
	}
}
