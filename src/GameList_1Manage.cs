using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Cross-promotion list in battle: shows the game icons the device saved in GameDataManage.
/// With none saved the list stays hidden; nType 1 is the battle list.
/// </summary>
public class GameList_1Manage : MonoBehaviour
{
	public UITexture[] m_icons;
	public void Init(int nType, bool isShow)
	{
		List<Texture2D> list = GameDataManage.Instance.getGameList();
		for (int i = 0; m_icons != null && i < m_icons.Length; i++)
		{
			m_icons[i].gameObject.SetActive(i < list.Count);
			if (i < list.Count)
				m_icons[i].mainTexture = list[i];
		}
		gameObject.SetActive(isShow && list.Count > 0);
	}

	public void close()
	{
		gameObject.SetActive(false);
	}
}
