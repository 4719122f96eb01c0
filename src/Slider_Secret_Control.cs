/*
 * Hides the child markers named Secret_ plus an index, starting from the finished snip count; a
 * passed region keeps them all. For example, progress 3 hides Secret_2 onward.
 */
using UnityEngine;

public class Slider_Secret_Control : MonoBehaviour
{
	public int unit;

	private void Start()
	{
		int maxNum = TSingleton<MapManage>.Instance.m_map[unit - 1].m_snipJob.Length;
		int num = 0;
		Transform target;
		if (JFPlayerData.Instance.MapRegion > unit)
		{
			num = maxNum;
		}
		else
		{
			num = JFPlayerData.Instance.MapBlackOps - 1;
		}
		for (int i = num; i < maxNum; i++)
		{
			target = base.transform.FindChild("Secret_" + i);
			if ((bool)target)
			{
				target.gameObject.SetActive(false);
			}
		}
	}
}
