/*
 * Counts the achievements whose player-data type is 1, checks again every three seconds, and hides
 * this whole object while the count is zero.
 */
using UnityEngine;

public class AchievementNum : MonoBehaviour
{
	public UILabel m_Label;

	private float m_UpdateTime;

	private void Start()
	{
		m_UpdateTime = Time.time + 3f;
		AchievementNumUpdate();
	}

	private void Update()
	{
		if (m_UpdateTime < Time.time)
		{
			m_UpdateTime = Time.time + 3f;
			AchievementNumUpdate();
		}
	}

	/// <summary>
	/// Returns the count. Update does not run while the object is inactive, so once hidden it can
	/// be shown again only by a call from outside. The label is written only when the count is
	/// positive.
	/// </summary>
	public int AchievementNumUpdate()
	{
		int achievementNum = 0;
		for (int i = 0; i < (int)EnumAchievement.Achievement_enMax; i++)
		{
			if (JFPlayerData.Instance.getAchievementType(i) == 1)
			{
				achievementNum++;
			}
		}
		if (achievementNum <= 0)
		{
			if (base.gameObject.activeSelf)
			{
				base.gameObject.SetActive(false);
			}
		}
		else
		{
			if (!base.gameObject.activeSelf)
			{
				base.gameObject.SetActive(true);
			}
			m_Label.text = achievementNum.ToString();
		}
		return achievementNum;
	}
}
