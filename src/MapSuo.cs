/*
 * At start, shows the lock overlay when the player's map region is lower than this map's id.
 */
using UnityEngine;

public class MapSuo : MonoBehaviour {
	public GameObject m_suo;
	public int m_mapid;
	
	// Use this for initialization
	void Start () {
		if (JFPlayerData.Instance.MapRegion < m_mapid)
		{
            m_suo.SetActive(true);
		}
		else
		{
            m_suo.SetActive(false);
		}
	}
}
