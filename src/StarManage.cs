/*
 * Refreshes the star rows of a gun's upgrade screen from the player's saved gun data. There is one
 * StarControl per attribute, indexed by its EnumUpdateAttribute value.
 */
using UnityEngine;

public class StarManage : MonoBehaviour {

    public StarControl[] m_updateStar;
    public GameObject m_renengj;
    public GameObject m_first;

	// Use this for initialization
	void Start () {
	
	}
    //  切换界面，枪支数值
    public void changeStar(int gunType, int gunId) {
        PlayerGunStruct gun = JFPlayerData.Instance.getPlayerGunStruct(gunType, gunId);
        if (gun == null) {
            return;
        }
        for (int i = 0; i < m_updateStar.Length; i++) {
            // For any gun type other than 0, the last row is skipped and m_renengj is hidden.
            if (gunType != 0 && i == m_updateStar.Length - 1) {
                // 手枪没有弹夹改建  右侧没有转换图标
                m_renengj.SetActive(false);
                continue;
            }
            //处于cd 显示等级至少为1 否则为0
            if (gun.getAttrButeTime((EnumUpdateAttribute)i) > 0) {
                m_updateStar[i].showStar(gun.getAttrButeLevel((EnumUpdateAttribute)i) - 1);
            } else {
                m_updateStar[i].showStar(gun.getAttrButeLevel((EnumUpdateAttribute)i));
            }
            m_renengj.SetActive(true);
        }
    }

}
