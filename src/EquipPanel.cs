/*
 * Switches the equip panel between four states chosen by an integer status: which of the main,
 * backup and or objects are visible, and which status image and background show.
 * ChangeGunInfo.buyOrUpdate passes 3 for a gun the player lacks and the checkEquip result
 * otherwise. Any status outside 0 to 3 changes nothing.
 */
using UnityEngine;

public class EquipPanel : MonoBehaviour {

	public GameObject m_Equip_main;
	public GameObject m_Equip_backup;
	public GameObject m_Equip_or;

	public UITexture m_Equip_Status_bg_1;
	public UITexture m_Equip_Status_bg_2;
	public UITexture m_Equip_Status_1;
	public UITexture m_Equip_Status_2;
	public UITexture m_Equip_Status_3;

	public Texture m_bg_1;
	public Texture m_bg_3;
	public Texture m_status_2_1;
	public Texture m_status_2_2;

	/// <summary>
	/// Status 0 shows all three equip objects with image 1 on background 1. Status 1 keeps only
	/// backup and status 2 keeps only main; both show image 2 on background 2 and differ only in
	/// the texture given to image 2. Status 3 shows image 3 on background 1 with m_bg_3 and leaves
	/// main, backup and or as the previous call set them.
	/// </summary>
	public void setEquipStatus(int nStatus) {
		switch(nStatus) {
		case 0:
			m_Equip_main.SetActive(true);
			m_Equip_backup.SetActive(true);
			m_Equip_or.SetActive(true);

			m_Equip_Status_bg_2.gameObject.SetActive(false);
			m_Equip_Status_bg_1.gameObject.SetActive(true);
			m_Equip_Status_bg_1.mainTexture		= m_bg_1;
			m_Equip_Status_2.gameObject.SetActive(false);
			m_Equip_Status_3.gameObject.SetActive(false);
			m_Equip_Status_1.gameObject.SetActive(true);
			break;
		case 1:
			m_Equip_main.SetActive(false);
			m_Equip_or.SetActive(false);
            m_Equip_backup.SetActive(true);

			m_Equip_Status_bg_1.gameObject.SetActive(false);
			m_Equip_Status_bg_2.gameObject.SetActive(true);
			m_Equip_Status_1.gameObject.SetActive(false);
			m_Equip_Status_3.gameObject.SetActive(false);
			m_Equip_Status_2.gameObject.SetActive(true);
			m_Equip_Status_2.mainTexture		= m_status_2_1;
			break;
		case 2:
			m_Equip_backup.SetActive(false);
			m_Equip_or.SetActive(false);
			m_Equip_main.SetActive(true);
			m_Equip_Status_bg_1.gameObject.SetActive(false);
			m_Equip_Status_bg_2.gameObject.SetActive(true);
			m_Equip_Status_1.gameObject.SetActive(false);
			m_Equip_Status_3.gameObject.SetActive(false);
			m_Equip_Status_2.gameObject.SetActive(true);
			m_Equip_Status_2.mainTexture		= m_status_2_2;
			break;
		case 3:
			m_Equip_Status_bg_2.gameObject.SetActive(false);
			m_Equip_Status_bg_1.gameObject.SetActive(true);
			m_Equip_Status_bg_1.mainTexture = m_bg_3;
			m_Equip_Status_1.gameObject.SetActive(false);
			m_Equip_Status_2.gameObject.SetActive(false);
			m_Equip_Status_3.gameObject.SetActive(true);
			break;
		default:
			break;
		}
	}
}
