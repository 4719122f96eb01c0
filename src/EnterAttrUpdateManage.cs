/*
 * Builds the list of entry checks shown before a mission. setInfo picks the mission data for the
 * map type and checks whether either equipped gun has the required type. It then chooses which of
 * the main and secondary gun to judge. setItem fills one UpdateAttrItem per required attribute,
 * with a met or unmet state and the upgrade part to suggest. onClick reads the current map from
 * UISwitchInputControl, rebuilds the list and selects the first unmet item, while the LabelClick
 * handlers select an item directly. The gun type item holds flash as its callback, so equipping a
 * gun from it reruns setInfo with the stored arguments.
 */
using UnityEngine;

public class EnterAttrUpdateManage : MonoBehaviour {
	/// <summary>
	/// Slot 0 always holds the gun type check. The following slots take the required attributes in
	/// the order damage, accuracy, zoom, clip, thermal.
	/// </summary>
	public GameObject[] m_items;
	public GoodsList m_goodList;
	/// <summary>
	/// Index into m_items of the selected item. It is set by onClick and by the LabelClick
	/// handlers.
	/// </summary>
	public int clickId;

	/// <summary>
	/// These store the last arguments given to setInfo, so that flash can rebuild the same list.
	/// </summary>
	private int m_bigMap;
	private MapType m_mapType;
	private int m_level;
	public UISwitchInputControl m_switchControl;
	public GameObject m_attrLabelObj;
	public UILabel m_attrLabel;
	public  UICenterOnChild m_UpdateCenterChild ;
	public  Transform[] m_TargetCenter;
	/// <summary>
	/// onClick sets this flag. The next Update clears it and centers the view on the part linked to
	/// the selected item.
	/// </summary>
	private bool _isCenterOn;
	/// <summary>
	/// onClick returns at once while this is false.
	/// </summary>
	public bool m_jud;

	void Update() {
		if (_isCenterOn) {
			_isCenterOn = false;
			// The selected item's m_updateId picks which transform in m_TargetCenter the view
			// centers on.
			m_UpdateCenterChild.CenterOn(m_TargetCenter[m_items[clickId].GetComponent<UpdateAttrItem>().m_updateId]);
		}
	}

	public void LabelClick_0() {
		// Item 0 is the gun type check. Unlike the other three handlers, this one selects it
		// without centering the view.
		clickId = 0;
		m_attrLabel.text = m_items[clickId].GetComponent<UpdateAttrItem>().doClicked();
	}

	public void LabelClick_1() {
		clickId = 1;
		m_attrLabel.text = m_items[clickId].GetComponent<UpdateAttrItem>().doClicked();
		m_UpdateCenterChild.CenterOn(m_TargetCenter[m_items[clickId].GetComponent<UpdateAttrItem>().m_updateId]);
	}

	public void LabelClick_2() {
		clickId = 2;
		m_attrLabel.text = m_items[clickId].GetComponent<UpdateAttrItem>().doClicked();
		m_UpdateCenterChild.CenterOn(m_TargetCenter[m_items[clickId].GetComponent<UpdateAttrItem>().m_updateId]);
	}


	public void LabelClick_3() {
		clickId = 3;
		m_attrLabel.text = m_items[clickId].GetComponent<UpdateAttrItem>().doClicked();
		m_UpdateCenterChild.CenterOn(m_TargetCenter[m_items[clickId].GetComponent<UpdateAttrItem>().m_updateId]);
	}

	public void onClick() {
		if (!m_jud)
			return;

		gameObject.SetActive(true);
		MapType mapType = m_switchControl._type;
		// The map switch's unit is the level number, counted from 1.
		int level = m_switchControl.m_MapSwitch.unit;
		int bigMap = 0;
		// The index found for each map type counts from 0. KillMap and DailyMap leave it at 0, and
		// any unlisted type uses the primary map.
		switch (mapType) {
		case MapType.MainMap:
			bigMap = JFPlayerData.Instance.MapPrimary - 1;
			break;

		case MapType.MoneyMap:
			bigMap = JFPlayerData.Instance.getMoneyMap(level) - 1;
			break;

		case MapType.KillMap:
			break;

		case MapType.SnipMap:
			bigMap = JFPlayerData.Instance.MapBlackOps - 1;
			break;

		case MapType.DailyMap:
			break;

		default:
			bigMap = JFPlayerData.Instance.MapPrimary - 1;
			break;
		}

		// The arguments go in the order level - 1, map type, derived index. setInfo stores them as
		// m_bigMap, m_mapType and m_level, and flash reuses them.
		setInfo(level - 1, mapType, bigMap);
		// If the selected item is already met, the selection moves to the first unmet item. When
		// every item is met, clickId stays as it was.
		if (m_items[clickId].GetComponent<UpdateAttrItem>().m_fullState) {
			for (int i = 0; i < m_items.Length; i++) {
				if (!m_items[i].GetComponent<UpdateAttrItem>().m_fullState) {
					clickId = i;
					break;
				}
			}
		}
		m_attrLabel.text = m_items[clickId].GetComponent<UpdateAttrItem>().doClicked();
		_isCenterOn = true;
	}

	/// <summary>
	/// Lets setItem run doClicked on only the first unmet attribute item per setInfo call. setInfo
	/// sets this to true again right before it calls setItem.
	/// </summary>
	private bool _isFirstShow = true;

	/// <summary>
	/// 根据难度判断相关
	/// </summary>
	public bool setInfo(int bigMap, MapType mapType, int level) {
		// Returns true when the gun type or any required attribute is unmet. For DailyMap, or any
		// type not listed, smallMap stays null, so every item is hidden and false is returned.
		m_bigMap = bigMap;
		m_mapType = mapType;
		m_level = level;
		SmallMapStruct smallMap = null;
		bool hasAttr = false;
		PlayerGunStruct gunMain = JFPlayerData.Instance.getMainGun();
		PlayerGunStruct gunVice = JFPlayerData.Instance.getOhterGun();
		// The main gun is judged unless a later step picks the secondary one.
		PlayerGunStruct gunJud = gunMain;

		switch (mapType) {
		case MapType.DailyMap:
			smallMap = null;
			break;

		case MapType.KillMap:
			// A KillMap mission is looked up by level alone, with no region index.
			smallMap = TSingleton<MapManage>.Instance.m_killJob[level];
			break;

		case MapType.MainMap:
			smallMap = TSingleton<MapManage>.Instance.m_map[bigMap].m_mainJob[level];
			break;

		case MapType.MoneyMap:
			smallMap = TSingleton<MapManage>.Instance.m_map[bigMap].m_moneyJob[level];
			break;

		case MapType.SnipMap:
			smallMap = TSingleton<MapManage>.Instance.m_map[bigMap].m_snipJob[level];
			break;
		}

		//设置状态为初始状态，且不显示任何物件，设置所需要枪型
		for (int i = 0; i < m_items.Length; i++) {
			// Every item starts hidden and marked met. Only the items that are later switched back
			// on and marked unmet count as unmet. m_shouldGunType stores the required type minus
			// 1.
			m_items[i].SetActive(false);
			m_items[i].GetComponent<UpdateAttrItem>().m_fullState = true;
			if (smallMap != null)
				m_items[i].GetComponent<UpdateAttrItem>().m_shouldGunType = smallMap.getGunType() - 1;
		}

		if (smallMap == null) {
			return hasAttr;
		}

		//如果所需要的枪没拿，显示所需枪不足物件，
		int count = 0;
		// fullState counts how many equipped guns have the required type: 0, 1 or 2. gun_judId
		// records the judged gun, 1 for main and 2 for secondary, and with a single match it is
		// that gun.
		int fullState = 0;
		int gun_judId = 0;
		if (gunMain != null && gunMain.GunType == smallMap.getGunType()) {
			fullState++;
			gun_judId = 1;
			gunJud = gunMain;
		}

		if (gunVice != null && gunVice.GunType == smallMap.getGunType()) {
			fullState++;
			gun_judId = 2;
			gunJud = gunVice;
		}
		// With no matching gun, slot 0 shows the unmet state, which is state 2 on SnipMap and
		// state 1 on other maps. The attributes are then judged against gunJud as first set, the
		// main gun.
		if (fullState == 0) {
			m_items[count].SetActive(true);
			m_items[count].GetComponent<UpdateAttrItem>().setInfo(
				m_goodList.m_gunType[smallMap.getGunType() - 1],
				m_mapType == MapType.SnipMap ? m_goodList.m_state[2] : m_goodList.m_state[1]);
			m_items[count].GetComponent<UpdateAttrItem>().m_id = 0;
			m_items[count].GetComponent<UpdateAttrItem>().m_fullState = false;
			hasAttr = true;
		} else {
			m_items[count].SetActive(true);
			// A matching gun gives slot 0 the met state 0. It keeps its met flag from the reset
			// loop.
			m_items[count].GetComponent<UpdateAttrItem>().setInfo(
				m_goodList.m_gunType[smallMap.getGunType() - 1],
				m_goodList.m_state[0]
				);
			m_items[count].GetComponent<UpdateAttrItem>().m_id = 0;
		}
		// Only slot 0, the gun type item, gets flash. Its toMain and toOther call it after
		// equipping.
		m_items[count].GetComponent<UpdateAttrItem>().m_flash = flash;
		count++;
		// When both guns have the required type, each gets a penalty score: damageLevel is the
		// main gun's score and accLevel the secondary's. A gun scores 1 for each requirement it
		// falls short of. When damage is required, the lower-damage gun scores 2 more (the
		// secondary on a tie), plus 2 more if even its maximum damage stays below the requirement.
		if (fullState > 1) {
			/// 两把枪选择一把进行相关属性计算
			int damageLevel = 0;
			int accLevel = 0;
			if (smallMap.getDam() > 0) {
				if (gunMain.Damage < smallMap.getDam())
					damageLevel++;
				if (gunVice.Damage < smallMap.getDam())
					accLevel++;
				if (gunMain.Damage < gunVice.Damage)
					damageLevel += 2;
				else
					accLevel += 2;

				//改装属性满足打败情况
				GunStruct gun = TSingleton<GunDataManage>.Instance.getGun(gunMain.GunType - 1, gunMain.GunId - 1);
				if (gun != null && gun.getMaxDamage() < smallMap.getDam())
					damageLevel += 2;
				gun = TSingleton<GunDataManage>.Instance.getGun(gunVice.GunType - 1, gunVice.GunId - 1);
				if (gun != null && gun.getMaxDamage() < smallMap.getDam())
					accLevel += 2;
			}
			if (smallMap.getAcc() > 0) {
				if (gunMain.Accuracy < smallMap.getAcc())
					damageLevel++;
				if (gunVice.Accuracy < smallMap.getAcc())
					accLevel++;
			}
			if (smallMap.getZoom() > 0) {
				if (gunMain.Zoom < smallMap.getZoom())
					damageLevel++;
				if (gunVice.Zoom < smallMap.getZoom())
					accLevel++;
			}
			if (smallMap.getClip() > 0) {
				if (gunMain.Clip < smallMap.getClip())
					damageLevel++;
				if (gunVice.Clip < smallMap.getClip())
					accLevel++;
			}
			if (smallMap.getTherm() > 0) {
				if (gunMain.Thermal < smallMap.getTherm())
					damageLevel++;
				if (gunVice.Thermal < smallMap.getTherm())
					accLevel++;
			}
			// Ties go to the main gun. For example, main 3 against secondary 1 picks the
			// secondary, and 2 against 2 keeps the main gun.
			if (damageLevel <= accLevel) {
				gunJud = gunMain;
				gun_judId = 1;
			} else {
				gunJud = gunVice;
				gun_judId = 2;
			}
		}
		/// 有判断依据

		_isFirstShow = true;
		// setItem starts at slot 1, just after the gun type slot. Its result is combined with the
		// gun type result.
		bool _tempHasAttr = setItem(smallMap, gunJud, count, gun_judId);
		hasAttr = hasAttr || _tempHasAttr;
		return hasAttr;
	}

	/// <summary>
	/// Fills one slot per required attribute, meaning a requirement above 0, in the order damage,
	/// accuracy, zoom, clip, thermal, starting at slot count. An attribute is met when the judged
	/// gun's value reaches the requirement or is within 0.01 of it. An unmet item records which gun
	/// to open (m_gunStateId) and which part to suggest (m_updateId). Clip and thermal are added
	/// only while count is below 4.
	/// </summary>
	private bool setItem(SmallMapStruct map, PlayerGunStruct m_judGun, int count, int gun_judId) {
		bool hasAttr = false;
		if (map.getDam() > 0) {
			m_items[count].SetActive(true);
			m_items[count].GetComponent<UpdateAttrItem>().m_shouldValue = map.getDam();
			if (m_judGun.Damage >= map.getDam() || Mathf.Abs(m_judGun.Damage - map.getDam()) <= 0.01f) {
				m_items[count].GetComponent<UpdateAttrItem>().setInfo(m_goodList.m_attrList[0], m_goodList.m_state[0]);
				m_items[count].GetComponent<UpdateAttrItem>().m_id = 1;
				m_items[count].GetComponent<UpdateAttrItem>().m_gunStateId = gun_judId;
			} else {
				m_items[count].GetComponent<UpdateAttrItem>().setInfo(
					m_goodList.m_attrList[0],
					m_mapType == MapType.SnipMap ? m_goodList.m_state[2] : m_goodList.m_state[1]
					);
				m_items[count].GetComponent<UpdateAttrItem>().m_id = 1;
				m_items[count].GetComponent<UpdateAttrItem>().m_fullState = false;
				m_items[count].GetComponent<UpdateAttrItem>().m_gunStateId = gun_judId;
				hasAttr = true;

				/// 计算相关快的属性加成需要达到的值
				GunStruct good = TSingleton<GunDataManage>.Instance.getGun(m_judGun.GunType - 1, m_judGun.GunId - 1);
				int flag = 0;
				float temp = 0;
				float Barrel = 0;
				int barrelLevel = m_judGun.getAttrButeLevel(EnumUpdateAttribute.Barrel);
				if (barrelLevel >= GunDataManage.GunMaxLevel)
					Barrel = 0;
				else
					Barrel = good.m_gunAttribute[1, barrelLevel].getDamage();
				float MuteZhao = 0;
				int muzzleLevel = m_judGun.getAttrButeLevel(EnumUpdateAttribute.Muzzle);
				if (muzzleLevel >= GunDataManage.GunMaxLevel)
					MuteZhao = 0;
				else
					MuteZhao = good.m_gunAttribute[2, muzzleLevel].getDamage();
				float dif = 0;
				float dif1 = 0;
				float damage = m_judGun.Damage;
				dif = damage + Barrel - map.getDam();
				dif1 = damage + MuteZhao - map.getDam();
				// This chooses between barrel (flag 1) and muzzle (flag 2). If both reach the
				// requirement, the smaller overshoot wins. If neither does, the smaller shortfall
				// wins. If only one does, that one wins. Example: need 50, damage 40, barrel +12,
				// muzzle +8 gives dif 2 and dif1 -2, so barrel wins with temp 2.
				if (dif >= 0 && dif1 >= 0) {
					if (dif <= dif1) {
						flag = 1;
						temp = dif;
					} else {
						flag = 2;
						temp = dif1;
					}
				} else if (dif < 0 && dif1 < 0) {
					if (dif >= dif1) {
						flag = 1;
						temp = dif;
					} else {
						flag = 2;
						temp = dif1;
					}
				} else if (dif >= 0 && dif1 < 0) {
					flag = 1;
					temp = dif;
				} else {
					flag = 2;
					temp = dif1;
				}
				///

				//计算弹夹属性加成
				float ammoBonus = 0;
				int ammoLevel = m_judGun.getAttrButeLevel(EnumUpdateAttribute.Ammo);
				if (ammoLevel >= GunDataManage.GunMaxLevel)
					ammoBonus = 0;
				else
					ammoBonus = good.m_gunAttribute[0, ammoLevel].getDamage();
				// Ammo (flag 3) takes over when it reaches the requirement with no more overshoot
				// than temp, or when it reaches it and temp does not. Continuing the example, ammo
				// +5 gives dif2 -5 against temp 2, so barrel stays.
				float dif2 = damage + ammoBonus - map.getDam();
				if (dif2 >= 0 && temp >= 0) {
					if (dif2 <= temp) {
						flag = 3;
						temp = dif2;
					} else {

					}
				} else if (dif2 < 0 && temp < 0) {
					if (dif2 >= dif1) {
						flag = 3;
						temp = dif2;
					} else {

					}
				} else if (dif2 >= 0 && temp < 0) {
					flag = 3;
					temp = dif2;
				} 


				// If any of the three parts is below level 2, the lowest-level part replaces the
				// choice above. Muzzle beats barrel only when strictly lower, and ammo wins a tie
				// with that lowest level. Levels barrel 1, muzzle 1, ammo 3 give flag 1. Levels 0,
				// 2, 0 give flag 3.
				if (barrelLevel < 2 || muzzleLevel < 2 || ammoLevel < 2) {
					int lowestLevel = barrelLevel;
					int lowestPart = 1;
					if (barrelLevel > muzzleLevel) {
						lowestLevel = muzzleLevel;
						lowestPart = 2;
					}
					if (lowestLevel >= ammoLevel) {
						lowestPart = 3;
					}
					flag = lowestPart;
				}

				// The flag maps to m_updateId, which indexes m_TargetCenter: barrel 1, muzzle 2,
				// ammo 0.
				switch (flag) {
				case 1:
					m_items[count].GetComponent<UpdateAttrItem>().m_updateId = 1;
					break;
				case 2:
					m_items[count].GetComponent<UpdateAttrItem>().m_updateId = 2;
					break;
				case 3:
					m_items[count].GetComponent<UpdateAttrItem>().m_updateId = 0;
					break;
				}
				// m_mapState 0 makes doClicked use the boss hint texts on SnipMap. Other maps use
				// 1.
				m_items[count].GetComponent<UpdateAttrItem>().m_mapState = m_mapType == MapType.SnipMap ? 0 : 1;
				// Only the first unmet attribute item runs doClicked here. The text it returns is
				// discarded.
				if (_isFirstShow) {
					_isFirstShow = false;
					m_items[count].GetComponent<UpdateAttrItem>().doClicked();
				}
			}
			count++;
		}

		//精度不满足
		if (map.getAcc() > 0) {
			m_items[count].SetActive(true);
			m_items[count].GetComponent<UpdateAttrItem>().m_shouldValue = map.getAcc();
			if (m_judGun.Accuracy >= map.getAcc() || Mathf.Abs(m_judGun.Accuracy - map.getAcc()) <= 0.01f) {
				m_items[count].GetComponent<UpdateAttrItem>().setInfo(m_goodList.m_attrList[1], m_goodList.m_state[0]);
				m_items[count].GetComponent<UpdateAttrItem>().m_id = 2;
				m_items[count].GetComponent<UpdateAttrItem>().m_gunStateId = gun_judId;
			} else {
				m_items[count].GetComponent<UpdateAttrItem>().setInfo(
					m_goodList.m_attrList[1],
					m_mapType == MapType.SnipMap ? m_goodList.m_state[2] : m_goodList.m_state[1]
					);
				m_items[count].GetComponent<UpdateAttrItem>().m_id = 2;
				m_items[count].GetComponent<UpdateAttrItem>().m_fullState = false;
				m_items[count].GetComponent<UpdateAttrItem>().m_gunStateId = gun_judId;
				hasAttr = true;

				/// 计算相关快的属性加成需要达到的值
				GunStruct good = TSingleton<GunDataManage>.Instance.getGun(m_judGun.GunType - 1, m_judGun.GunId - 1);
				int flag = 0;
				float temp = 0;
				float Barrel = 0;
				int barrelLevel = m_judGun.getAttrButeLevel(EnumUpdateAttribute.Barrel);
				if (barrelLevel >= GunDataManage.GunMaxLevel)
					Barrel = 0;
				else
					Barrel = good.m_gunAttribute[1, barrelLevel].getAccuracy();
				float MuteZhao = 0;
				int muzzleLevel = m_judGun.getAttrButeLevel(EnumUpdateAttribute.Muzzle);
				if (muzzleLevel >= GunDataManage.GunMaxLevel)
					MuteZhao = 0;
				else
					MuteZhao = good.m_gunAttribute[2, muzzleLevel].getAccuracy();
				float dif = 0;
				float dif1 = 0;
				float accuracy = m_judGun.Accuracy;
				dif = accuracy + Barrel - map.getAcc();
				dif1 = accuracy + MuteZhao - map.getAcc();
				if (dif >= 0 && dif1 >= 0) {
					if (dif <= dif1) {
						flag = 1;
						temp = dif;
					} else {
						flag = 2;
						temp = dif1;
					}
				} else if (dif < 0 && dif1 < 0) {
					if (dif >= dif1) {
						flag = 1;
						temp = dif;
					} else {
						flag = 2;
						temp = dif1;
					}
				} else if (dif >= 0 && dif1 < 0) {
					flag = 1;
					temp = dif;
				} else {
					flag = 2;
					temp = dif1;
				}
				///

				//用精度加成
				float Stock = 0;
				int stockLevel = m_judGun.getAttrButeLevel(EnumUpdateAttribute.Stock);
				if (stockLevel >= GunDataManage.GunMaxLevel)
					Stock = 0;
				else
					Stock = good.m_gunAttribute[3, stockLevel].getAccuracy();
				float dif3 = accuracy + Stock - map.getAcc();
				if (dif3 >= 0 && temp >= 0) {
					if (dif3 <= temp) {
						flag = 3;
						temp = dif3;
					} else {

					}
				} else if (dif3 < 0 && temp < 0) {
					if (dif3 >= dif1) {
						flag = 3;
						temp = dif3;
					} else {

					}
				} else if (dif3 >= 0 && temp < 0) {
					flag = 3;
					temp = dif3;
				}

				switch (flag) {
				case 1:
					m_items[count].GetComponent<UpdateAttrItem>().m_updateId = 1;
					break;
				case 2:
					m_items[count].GetComponent<UpdateAttrItem>().m_updateId = 2;
					break;
				case 3:
					m_items[count].GetComponent<UpdateAttrItem>().m_updateId = 3;
					break;
				}
				m_items[count].GetComponent<UpdateAttrItem>().m_mapState = m_mapType == MapType.SnipMap ? 0 : 1;
				if (_isFirstShow) {
					_isFirstShow = false;
					m_items[count].GetComponent<UpdateAttrItem>().doClicked();
				}
			}
			count++;
		}

		//放大不满足
		if (map.getZoom() > 0) {
			m_items[count].SetActive(true);
			m_items[count].GetComponent<UpdateAttrItem>().m_shouldValue = map.getZoom();
			if (m_judGun.Zoom >= map.getZoom() || Mathf.Abs(m_judGun.Zoom - map.getZoom()) <= 0.01f) {
				m_items[count].GetComponent<UpdateAttrItem>().setInfo(m_goodList.m_attrList[2], m_goodList.m_state[0]);
				m_items[count].GetComponent<UpdateAttrItem>().m_id = 3;
				m_items[count].GetComponent<UpdateAttrItem>().m_gunStateId = gun_judId;
			} else {
				m_items[count].GetComponent<UpdateAttrItem>().setInfo(
					m_goodList.m_attrList[2],
					m_mapType == MapType.SnipMap ? m_goodList.m_state[2] : m_goodList.m_state[1]
					);
				m_items[count].GetComponent<UpdateAttrItem>().m_id = 3;
				m_items[count].GetComponent<UpdateAttrItem>().m_fullState = false;
				m_items[count].GetComponent<UpdateAttrItem>().m_gunStateId = gun_judId;
				hasAttr = true;
				// From zoom on there is no part comparison. An unmet zoom, clip or thermal item
				// always points to a fixed m_updateId: 4, 5 or 6.
				m_items[count].GetComponent<UpdateAttrItem>().m_updateId = 4;
				m_items[count].GetComponent<UpdateAttrItem>().m_mapState = m_mapType == MapType.SnipMap ? 0 : 1;
				if (_isFirstShow) {
					_isFirstShow = false;
					m_items[count].GetComponent<UpdateAttrItem>().doClicked();
				}
			}
			count++;
		}

		//计算弹夹属性
		if (count < 4 && map.getClip() > 0) {
			m_items[count].SetActive(true);
			m_items[count].GetComponent<UpdateAttrItem>().m_shouldValue = map.getClip();
			if (m_judGun.Clip >= map.getClip() || Mathf.Abs(m_judGun.Clip - map.getClip()) <= 0.01f) {
				m_items[count].GetComponent<UpdateAttrItem>().setInfo(m_goodList.m_attrList[3], m_goodList.m_state[0]);
				m_items[count].GetComponent<UpdateAttrItem>().m_id = 4;
				m_items[count].GetComponent<UpdateAttrItem>().m_gunStateId = gun_judId;
			} else {
				m_items[count].GetComponent<UpdateAttrItem>().setInfo(
					m_goodList.m_attrList[3],
					m_mapType == MapType.SnipMap ? m_goodList.m_state[2] : m_goodList.m_state[1]
					);
				m_items[count].GetComponent<UpdateAttrItem>().m_id = 4;
				m_items[count].GetComponent<UpdateAttrItem>().m_fullState = false;
				m_items[count].GetComponent<UpdateAttrItem>().m_gunStateId = gun_judId;
				m_items[count].GetComponent<UpdateAttrItem>().m_updateId = 5;
				hasAttr = true;
				m_items[count].GetComponent<UpdateAttrItem>().m_mapState = m_mapType == MapType.SnipMap ? 0 : 1;
				if (_isFirstShow) {
					_isFirstShow = false;
					m_items[count].GetComponent<UpdateAttrItem>().doClicked();
				}
			}
			count++;
		}

		//计算过热属性
		if (count < 4 && map.getTherm() > 0) {
			m_items[count].SetActive(true);
			m_items[count].GetComponent<UpdateAttrItem>().m_shouldValue = map.getTherm();
			if (m_judGun.Thermal >= map.getTherm() || Mathf.Abs(m_judGun.Thermal - map.getTherm()) <= 0.01f) {
				m_items[count].GetComponent<UpdateAttrItem>().setInfo(m_goodList.m_attrList[4], m_goodList.m_state[0]);
				m_items[count].GetComponent<UpdateAttrItem>().m_id = 5;
				m_items[count].GetComponent<UpdateAttrItem>().m_gunStateId = gun_judId;
			} else {
				m_items[count].GetComponent<UpdateAttrItem>().setInfo(
					m_goodList.m_attrList[4],
					m_mapType == MapType.SnipMap ? m_goodList.m_state[2] : m_goodList.m_state[1]
					);
				m_items[count].GetComponent<UpdateAttrItem>().m_id = 5;
				m_items[count].GetComponent<UpdateAttrItem>().m_fullState = false;
				m_items[count].GetComponent<UpdateAttrItem>().m_gunStateId = gun_judId;
				hasAttr = true;
				m_items[count].GetComponent<UpdateAttrItem>().m_updateId = 6;
				m_items[count].GetComponent<UpdateAttrItem>().m_mapState = m_mapType == MapType.SnipMap ? 0 : 1;
				if (_isFirstShow) {
					_isFirstShow = false;
					m_items[count].GetComponent<UpdateAttrItem>().doClicked();
				}
			}
			count++;
		}

		return hasAttr;
	}

	/// <summary>
	/// Rebuilds the list from the arguments saved by the last setInfo call. The gun type item calls
	/// it after equipping a gun.
	/// </summary>
	public void flash() {
		setInfo(m_bigMap, m_mapType, m_level);
	}
}
