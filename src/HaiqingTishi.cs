using UnityEngine;

/// <summary>
/// New region notice, shown after the last missions of a region are cleared. Closing it clears
/// m_showNewMap and runs m_endCallBack.
/// </summary>
public class HaiqingTishi : MonoBehaviour
{
	public delegate void endFunction();
	public endFunction m_endCallBack;

	public UITexture m_mapTex;

	public void setMap()
	{
		int region = JFPlayerData.Instance.MapRegion;
		Texture[] maps = GoodsList.getInstance.m_mapsList;
		if (maps != null && region >= 1 && region <= maps.Length)
		{
			m_mapTex.mainTexture = maps[region - 1];
		}
	}

	public void close()
	{
		JFPlayerData.Instance.m_showNewMap = false;
		gameObject.SetActive(false);
		if (m_endCallBack != null)
		{
			m_endCallBack();
		}
	}
}
