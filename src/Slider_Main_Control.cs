/*
 * For the 1-based region unit, a region already passed shows a full bar and the total mission
 * count. Otherwise it shows finished missions over the total; for example, progress 3 of 12 gives
 * 2/12 of the bar.
 */
using UnityEngine;

public class Slider_Main_Control : MonoBehaviour
{
	public int unit;

	public GameObject m_widget;

	public UILabel m_Label;

	private void Start()
	{
		if (JFPlayerData.Instance.MapRegion > unit)
		{
			TweenScale.Begin(m_widget, 0f, Vector3.one);
			m_Label.text = TSingleton<MapManage>.Instance.m_map[unit - 1].m_mainJob.Length.ToString();
		}
		else
		{
			TweenScale.Begin(m_widget, 0f, new Vector3((float)(JFPlayerData.Instance.MapPrimary - 1) / (float)TSingleton<MapManage>.Instance.m_map[unit - 1].m_mainJob.Length, 1f, 1f));
			m_Label.text = (JFPlayerData.Instance.MapPrimary - 1).ToString();
		}
	}
}
