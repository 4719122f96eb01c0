using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Cross-promotion list on the menu jump button: shows the game icons the device saved in
/// GameDataManage.
/// </summary>
public class GameListManage : MonoBehaviour
{
	public UITexture[] m_icons;

	void OnEnable()
	{
		List<Texture2D> list = GameDataManage.Instance.getGameList();
		for (int i = 0; m_icons != null && i < m_icons.Length; i++)
		{
			m_icons[i].gameObject.SetActive(i < list.Count);
			if (i < list.Count)
				m_icons[i].mainTexture = list[i];
		}
	}

	public void close()
	{
		gameObject.SetActive(false);
	}
}
