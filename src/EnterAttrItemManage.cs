/*
 * Fills a fixed array of AttrItem rows with the entry requirements of one level. setInfo looks up
 * the level's job struct by map type and resets every row. It then shows row 0 for the required
 * gun type and chooses which equipped gun to judge, and setItem adds one row for each non-zero
 * attribute requirement. The result is true when any requirement is unmet, and the same value is
 * passed to the parent job item through setNotEnough. setInfo stores its arguments so that flash,
 * which is handed to row 0, can rerun it after a gun is equipped.
 */
using UnityEngine;

public class EnterAttrItemManage : MonoBehaviour {
	public GameObject[] m_items;
	public GoodsList m_goodList;
	
	private int m_bigMap;
	private MapType m_mapType;
	private int m_level;

	/// <summary>
	/// Lets setItem open the tip of only the first unmet attribute row in each pass; setInfo resets
	/// it to true before every call.
	/// </summary>
	private bool _isFirstShow = true;
	// Use this for initialization
	void Start () {
	
	}
	
	public bool setInfo(int bigMap,MapType mapType,int level) {
		m_bigMap = bigMap;
		m_mapType = mapType;
		m_level = level;
		
		SmallMapStruct m_judJob = null;
		bool m_isFull = false;
		PlayerGunStruct m_judGun = JFPlayerData.Instance.getMainGun();
		PlayerGunStruct m_otherGun = JFPlayerData.Instance.getOhterGun();
		// Defaults to the main gun. If no equipped gun matches the required type, attributes are
		// still compared against the main gun, with slot id 0.
		PlayerGunStruct m_gun = m_judGun;
		// DailyMap and any type not listed leave m_judJob null, and the method then returns false
		// after hiding every row.
		switch (mapType) {
			case MapType.DailyMap:
				m_judJob = null;
			break;
			case MapType.KillMap:
				m_judJob = TSingleton<MapManage>.Instance.m_killJob[level];
			break;
			case MapType.MainMap:
				m_judJob = TSingleton<MapManage>.Instance.m_map[bigMap].m_mainJob[level];
			break;
			case MapType.MoneyMap:
				m_judJob = TSingleton<MapManage>.Instance.m_map[bigMap].m_moneyJob[level];
			break;
			case MapType.SnipMap:
				m_judJob = TSingleton<MapManage>.Instance.m_map[bigMap].m_snipJob[level];
			break;
		}
		
		//设置显示参数
		for (int i = 0; i < m_items.Length; i++) {
			m_items[i].SetActive(false);
			m_items[i].GetComponent<AttrItem>().m_fullState = true;
			if (m_judJob != null) {
				m_items[i].GetComponent<AttrItem>().m_shouldGunType = m_judJob.getGunType() - 1;
			}
		}
		
		if (m_judJob == null) {
			//说明没有本关在地图->每日任务轰中
			return m_isFull;
		}
		
		int m_count = 0;
		int m_judTyp = 0;
		int m_gunType = 0;
		
		// m_judTyp counts equipped guns of the required type. If both match, m_gunType and m_gun
		// end on the second gun until the tie-break below.
		if (m_judGun != null && m_judGun.GunType == m_judJob.getGunType()) {
			m_judTyp++;
			m_gunType = 1;
			m_gun = m_judGun;
		}
		
		if (m_otherGun != null && m_otherGun.GunType == m_judJob.getGunType()) {
			m_judTyp++;
			m_gunType = 2;
			m_gun = m_otherGun;
		}
		
		// If neither gun matches, row 0 shows the unmet state texture (index 2 on SnipMap,
		// otherwise 1) and the result becomes true. The matched case keeps the met flag set by the
		// loop.
		if (m_judTyp == 0) {
			//没有配备武器
			m_items[m_count].SetActive(true);
			m_items[m_count].GetComponent<AttrItem>().setInfo( m_goodList.m_gunType[m_judJob.getGunType() - 1], m_mapType == MapType.SnipMap?m_goodList.m_state[2]:m_goodList.m_state[1]);
			m_items[m_count].GetComponent<AttrItem>().m_id = 0;
			m_items[m_count].GetComponent<AttrItem>().m_fullState = false;
			m_isFull = true;
		}else {
			m_items[m_count].SetActive(true);
			m_items[m_count].GetComponent<AttrItem>().setInfo(  m_goodList.m_gunType[m_judJob.getGunType() - 1], m_goodList.m_state[0]);
			m_items[m_count].GetComponent<AttrItem>().m_id = 0;
		}
		
		// Only row 0 gets the refresh callback, because only the gun-type row can equip a gun.
		m_items[m_count].GetComponent<AttrItem>().m_flash = flash;
		m_count++;
		
		if (m_judTyp <= 1) {
			
			//has once gun or not have 
		}else {
			//has two gun time to find best gun
			int m_main = 0;
			int m_other = 0;
			
			if (m_judJob.getDam() > 0) {
				if (m_judGun.Damage < m_judJob.getDam()) m_main ++;
				if(m_otherGun.Damage < m_judJob.getDam()) m_other ++;
				
				if (m_judGun.Damage < m_otherGun.Damage) m_main +=2;
				else m_other +=2;
				
				// Catalogue lookups use zero-based type and id, which is why the player's
				// one-based values are reduced by one.
				GunStruct m_gunStruct = TSingleton<GunDataManage>.Instance.getGun(m_judGun.GunType - 1,m_judGun.GunId - 1);
				
				if (m_gunStruct != null && m_gunStruct.getMaxDamage() < m_judJob.getDam()) {
					m_main +=2;
				}
				
				m_gunStruct = TSingleton<GunDataManage>.Instance.getGun(m_otherGun.GunType - 1,m_otherGun.GunId - 1);
				
				if (m_gunStruct != null && m_gunStruct.getMaxDamage() < m_judJob.getDam()) {
					m_other +=2;
				}
			}
			
			if (m_judJob.getAcc() > 0) {
				if (m_judGun.Accuracy < m_judJob.getAcc()) m_main ++;
				if(m_otherGun.Accuracy < m_judJob.getAcc()) m_other ++;
			}
			

			
			if (m_judJob.getZoom() > 0) {
				if (m_judGun.Zoom < m_judJob.getZoom()) m_main ++;
				if(m_otherGun.Zoom < m_judJob.getZoom()) m_other ++;
			}
			
			if (m_judJob.getClip() > 0) {
				if (m_judGun.Clip < m_judJob.getClip()) m_main ++;
				if(m_otherGun.Clip < m_judJob.getClip()) m_other ++;
			}
			
			if (m_judJob.getTherm() > 0) {
				if (m_judGun.Thermal < m_judJob.getTherm()) m_main ++;
				if(m_otherGun.Thermal < m_judJob.getTherm()) m_other ++;
			}
			
			// Ties go to the main gun. For example, with a damage threshold of 50, a main gun at
			// 40 (max 60) scores 1+2=3 and a second gun at 55 scores 0, so slot 2 is chosen.
			if (m_main <= m_other) {
				m_gun = m_judGun;
				m_gunType = 1;
			}else {
				m_gun = m_otherGun;
				m_gunType = 2;
			}
		}
		
		_isFirstShow = true;
		bool m_runJob = setItem(m_judJob,m_gun,m_count,m_gunType);
		m_isFull = m_isFull || m_runJob;
		
		// The parent job component is looked up by map type, so the row panel must sit under the
		// matching job item for the flag to arrive.
		JobItemInterface m_jobItem = null;
		switch (mapType) {
			case MapType.DailyMap:
				m_jobItem = this.gameObject.GetComponentInParent<DailyJobItem>();
			break;
			case MapType.KillMap:
				m_jobItem = this.gameObject.GetComponentInParent<KillJobItem>();
			break;
			case MapType.MainMap:
				m_jobItem = this.gameObject.GetComponentInParent<MainJobItem>();
			break;
			case MapType.MoneyMap:
				m_jobItem = this.gameObject.GetComponentInParent<MoneyJobItem>();
			break;
			case MapType.SnipMap:
				m_jobItem = this.gameObject.GetComponentInParent<BossJobItem>();
			break;
		}
		
		if (m_jobItem != null) {
			m_jobItem.setNotEnough(m_isFull);
		}
		
		return m_isFull;
	}
	
	
	/// <summary>
	/// count starts at 1 because row 0 holds the gun type. A value counts as met when it is at
	/// least the threshold or within 0.01 of it. gun_judId records the slot used (1 main, 2 second,
	/// 0 none) for AttrItem.callBack.
	/// </summary>
	private bool setItem(SmallMapStruct map,PlayerGunStruct m_judGun, int count,int gun_judId) {
		
		bool m_isFull = false;
		
		if (map.getDam() > 0) {
			m_items[count].SetActive(true);
			m_items[count].GetComponent<AttrItem>().m_shouldValue = map.getDam();
			
			if (m_judGun != null && (m_judGun.Damage >= map.getDam() || Mathf.Abs(m_judGun.Damage - map.getDam()) <= 0.01f)) {
				m_items[count].GetComponent<AttrItem>().setInfo(  m_goodList.m_attrList[0], m_goodList.m_state[0]);
				m_items[count].GetComponent<AttrItem>().m_id = 1;
				m_items[count].GetComponent<AttrItem>().m_gunStateId = gun_judId;
			}else {
				m_items[count].GetComponent<AttrItem>().setInfo(  m_goodList.m_attrList[0], m_mapType == MapType.SnipMap?m_goodList.m_state[2]:m_goodList.m_state[1]);
				m_items[count].GetComponent<AttrItem>().m_id = 1;
				m_items[count].GetComponent<AttrItem>().m_fullState = false;
				m_items[count].GetComponent<AttrItem>().m_gunStateId = gun_judId;
				m_isFull = true;
				
				// m_mapState tells AttrItem which text list to use: 0 on SnipMap, 1 otherwise.
				m_items[count].GetComponent<AttrItem>().m_mapState = m_mapType==MapType.SnipMap?0:1;
				// Opening the first unmet row's tip right away points the player at the first
				// missing stat.
				if (_isFirstShow) {
					_isFirstShow = false;
					m_items[count].GetComponent<AttrItem>().doClicked();
				}
			}
			count++;
		}
		
		if (map.getAcc() > 0) {
			m_items[count].SetActive(true);
			m_items[count].GetComponent<AttrItem>().m_shouldValue = map.getAcc();
			if (m_judGun != null && (m_judGun.Accuracy >= map.getAcc() || Mathf.Abs(m_judGun.Accuracy - map.getAcc()) <= 0.01f)) {
				m_items[count].GetComponent<AttrItem>().setInfo(  m_goodList.m_attrList[1], m_goodList.m_state[0]);
				m_items[count].GetComponent<AttrItem>().m_id = 2;
				m_items[count].GetComponent<AttrItem>().m_gunStateId = gun_judId;
			}else {
				m_items[count].GetComponent<AttrItem>().setInfo(  m_goodList.m_attrList[1],  m_mapType == MapType.SnipMap?m_goodList.m_state[2]:m_goodList.m_state[1]);
				m_items[count].GetComponent<AttrItem>().m_id = 2;
				m_items[count].GetComponent<AttrItem>().m_fullState = false;
				m_items[count].GetComponent<AttrItem>().m_gunStateId = gun_judId;
				m_isFull = true;
				
				m_items[count].GetComponent<AttrItem>().m_mapState = m_mapType==MapType.SnipMap?0:1;
				if (_isFirstShow) {
					_isFirstShow = false;
					m_items[count].GetComponent<AttrItem>().doClicked();
				}
			}
			count++;
		}
		
		if (map.getZoom() > 0) {
			m_items[count].SetActive(true);
			m_items[count].GetComponent<AttrItem>().m_shouldValue = map.getZoom();
			if (m_judGun != null && (m_judGun.Zoom >= map.getZoom() || Mathf.Abs(m_judGun.Zoom - map.getZoom()) <= 0.01f)) {
				m_items[count].GetComponent<AttrItem>().setInfo(  m_goodList.m_attrList[2], m_goodList.m_state[0]);
				m_items[count].GetComponent<AttrItem>().m_id = 3;
				m_items[count].GetComponent<AttrItem>().m_gunStateId = gun_judId;
			}else {
				m_items[count].GetComponent<AttrItem>().setInfo(  m_goodList.m_attrList[2],  m_mapType == MapType.SnipMap?m_goodList.m_state[2]:m_goodList.m_state[1]);
				m_items[count].GetComponent<AttrItem>().m_id = 3;
				m_items[count].GetComponent<AttrItem>().m_fullState = false;
				m_items[count].GetComponent<AttrItem>().m_gunStateId = gun_judId;
				m_isFull = true;
				
				m_items[count].GetComponent<AttrItem>().m_mapState = m_mapType==MapType.SnipMap?0:1;
				if (_isFirstShow) {
					_isFirstShow = false;
					m_items[count].GetComponent<AttrItem>().doClicked();
				}
			}
			count++;
		}
		
		// Clip and thermal rows are added only while fewer than four rows are in use, so at most
		// rows 0 to 3 are filled. For example, damage, accuracy and zoom thresholds fill rows 1 to
		// 3, and both later ones are skipped.
		if (count < 4 && map.getClip() > 0) {
			m_items[count].SetActive(true);
			m_items[count].GetComponent<AttrItem>().m_shouldValue = map.getClip();
			if (m_judGun != null && (m_judGun.Clip >= map.getClip() || Mathf.Abs(m_judGun.Clip - map.getClip()) <= 0.01f)) {
				m_items[count].GetComponent<AttrItem>().setInfo(  m_goodList.m_attrList[3], m_goodList.m_state[0]);
				m_items[count].GetComponent<AttrItem>().m_id = 4;
				m_items[count].GetComponent<AttrItem>().m_gunStateId = gun_judId;
			}else {
				m_items[count].GetComponent<AttrItem>().setInfo(  m_goodList.m_attrList[3],  m_mapType == MapType.SnipMap?m_goodList.m_state[2]:m_goodList.m_state[1]);
				m_items[count].GetComponent<AttrItem>().m_id = 4;
				m_items[count].GetComponent<AttrItem>().m_fullState = false;
				m_items[count].GetComponent<AttrItem>().m_gunStateId = gun_judId;
				m_isFull = true;
				m_items[count].GetComponent<AttrItem>().m_mapState = m_mapType==MapType.SnipMap?0:1;
				if (_isFirstShow) {
					_isFirstShow = false;
					m_items[count].GetComponent<AttrItem>().doClicked();
				}
			}
			count++;
		}
		
		if (count < 4 && map.getTherm() > 0) {
			m_items[count].SetActive(true);
			m_items[count].GetComponent<AttrItem>().m_shouldValue = map.getTherm();
			if (m_judGun != null && (m_judGun.Thermal >= map.getTherm() || Mathf.Abs(m_judGun.Thermal - map.getTherm()) <= 0.01f)) {
				m_items[count].GetComponent<AttrItem>().setInfo(   m_goodList.m_attrList[4], m_goodList.m_state[0]);
				m_items[count].GetComponent<AttrItem>().m_id = 5;
				m_items[count].GetComponent<AttrItem>().m_gunStateId = gun_judId;
			}else {
				m_items[count].GetComponent<AttrItem>().setInfo(   m_goodList.m_attrList[4],   m_mapType == MapType.SnipMap?m_goodList.m_state[2]:m_goodList.m_state[1]);
				m_items[count].GetComponent<AttrItem>().m_id = 5;
				m_items[count].GetComponent<AttrItem>().m_fullState = false;
				m_items[count].GetComponent<AttrItem>().m_gunStateId = gun_judId;
				m_isFull = true;
				
				m_items[count].GetComponent<AttrItem>().m_mapState = m_mapType==MapType.SnipMap?0:1;
				if (_isFirstShow) {
					_isFirstShow = false;
					m_items[count].GetComponent<AttrItem>().doClicked();
				}
			}
			count++;
		}
		
		return m_isFull;
	}
	
	/// <summary>
	/// Reuses the arguments saved by the last setInfo call to rebuild all rows after a gun is
	/// equipped.
	/// </summary>
	public void flash() {
		setInfo(m_bigMap, m_mapType, m_level);
	}

}
