/*
 * Shows the number returned by getKillAwardNotGetNum, checking it again every three seconds. The
 * effect object and this object's texture are visible only while that number is above zero.
 */
using UnityEngine;

public class Achievement2Num : MonoBehaviour
{
	public UILabel m_Label;

	public GameObject m_EffectTexture;

	private UITexture m_QuanTexture;

	private float m_UpdateTime;

	private void Start()
	{
		m_QuanTexture = GetComponent<UITexture>();
		AchievementNumUpdate();
		m_UpdateTime = Time.time + 3f;
	}

	private void Update()
	{
		if (m_UpdateTime < Time.time)
		{
			m_UpdateTime = Time.time + 3f;
			AchievementNumUpdate();
		}
	}

	private void AchievementNumUpdate()
	{
		int achievementNum = JFPlayerData.Instance.getKillAwardNotGetNum();
		// Visibility changes only when the state flips. The label is still written on every check,
		// even when it shows zero.
		if (achievementNum <= 0)
		{
			if (m_EffectTexture.activeSelf)
			{
				m_EffectTexture.SetActive(false);
				m_QuanTexture.alpha = 0f;
			}
		}
		else
		{
			if (!m_EffectTexture.activeSelf)
			{
				m_EffectTexture.SetActive(true);
				m_QuanTexture.alpha = 1f;
			}
		}
		m_Label.text = achievementNum.ToString();
	}
}
