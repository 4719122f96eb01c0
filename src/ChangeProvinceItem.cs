/*
 * Passes this item's label text to RankingManage as the selected province.
 */
using UnityEngine;

public class ChangeProvinceItem : MonoBehaviour {

	public UILabel m_Label;
	public RankingManage rankManage;

	public void ChangeProvince_Item()
	{
		rankManage.ChangeProvince_Item (m_Label.text);
	}
}
