/*
 * Lazily created helper object that switches SetActive only on a change, measures distance between
 * points and orders raycast hits nearest first.
 */
using System;
using UnityEngine;

/// <summary>
/// 常用小工具
/// </summary>
public class GameFunc
{
	private static GameFunc mInstance;

	public static GameFunc getInstance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new GameFunc();
			}
			return mInstance;
		}
	}

	// 状态不同时才切换，空对象忽略
	public void ObjSetActive(GameObject obj, bool isActive)
	{
		if (obj != null && obj.activeSelf != isActive)
		{
			obj.SetActive(isActive);
		}
	}

	public float GameDistance(Vector3 from, Vector3 to)
	{
		return (from - to).magnitude;
	}

	// 射线结果按距离由近到远排序
	public void RaySort(ref RaycastHit[] hits)
	{
		// Array.Sort is not stable, so hits at equal distance may come in either order.
		Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));
	}
}
