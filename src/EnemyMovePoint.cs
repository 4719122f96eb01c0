/*
 * Static tables of world positions: one start point, three four-point routes and three two-point
 * patrol segments. Heights are either m_floor or m_bridge, which is 4.6 units higher. The third
 * route rises to bridge height for its middle two points, and the third patrol lies wholly at that
 * height.
 */
using UnityEngine;

public class EnemyMovePoint
{
	private static float m_floor = 1.675587f;

	private static float m_bridge = 6.275587f;

	public static Vector3[] m_beginPoint = new Vector3[1]
	{
		new Vector3(-25f, m_floor, -23.79f)
	};

	public static Vector3[,] m_movePoint = new Vector3[3, 4]
	{
		{
			new Vector3(-22f, m_floor, -22f),
			new Vector3(-14f, m_floor, -29f),
			new Vector3(-9.6f, m_floor, -23.89f),
			new Vector3(2.1f, m_floor, -26f)
		},
		{
			new Vector3(-14f, m_floor, -17f),
			new Vector3(-9.6f, m_floor, -23.89f),
			new Vector3(-3f, m_floor, -21f),
			new Vector3(3.14f, m_floor, -23f)
		},
		{
			new Vector3(-24f, m_floor, -6.78f),
			new Vector3(-13.3f, m_bridge, 2.7f),
			new Vector3(-3.4f, m_bridge, 2.7f),
			new Vector3(2.16f, m_floor, -15f)
		}
	};

	public static Vector3[,] m_patrol = new Vector3[3, 2]
	{
		{
			new Vector3(-22f, m_floor, -35f),
			new Vector3(-22f, m_floor, 8.6f)
		},
		{
			new Vector3(-1.8f, m_floor, 16f),
			new Vector3(-1.8f, m_floor, -38.7f)
		},
		{
			new Vector3(-14.8f, m_bridge, 4.3f),
			new Vector3(1.4f, m_bridge, 3.66f)
		}
	};
}
