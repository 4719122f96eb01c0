/*
 * One leaderboard row: RankingItemStartInit blanks its labels and icon, RankingItemSet fills them
 * from a RankingData and sets the loaded flag, and the owner reads and clears that flag through
 * RankingItemLoadStatus to decide which rows to refill.
 */
using UnityEngine;

/// <summary>
/// 记分榜单个元素
/// </summary>
public class RankingItem : MonoBehaviour {
	public UILabel Label_1;
	public UILabel Label_2;
	public UILabel Label_3;
	public UILabel Label_4;
	public UILabel Label_5_1;
	public UITexture Texture5;
	public UILabel Label_5_2;
	public GameObject Label_di;
	public GameObject Label_di_all;

	public Texture Texture_adamage;
	public Texture Texture_clip;

	bool m_bLoaded = false;
	/// <summary>
	/// 开始初始化
	/// </summary>
	public void RankingItemStartInit() {
		Label_1.text = string.Empty;
		Label_2.text = string.Empty;
		Label_3.text = string.Empty;
		Label_4.text = string.Empty;
		Label_5_1.text = string.Empty;
		Label_5_2.text = string.Empty;
		Texture5.enabled = false;
	}
	/// <summary>
	///记分榜单个元素初始化 
	/// </summary>
	public void RankingItemSet(RankingData data,int nSelectPlace) {
		Label_1.text = data.Num;
		Label_2.text = data.Province;
		Label_3.text = data.PlayerName;
		Label_4.text = data.ScoreNum;
		// gunType 0 hides the weapon labels and icon; 1 and 3 choose a texture, and any other
		// nonzero type keeps the last texture set.
		if (data.gunType == 0) {
			Label_5_1.enabled = false;
			Label_5_2.enabled = false;
			Texture5.enabled = false;
		} else {
			Label_5_1.enabled = true;
			Label_5_2.enabled = true;
			Texture5.enabled = true;
			Label_5_1.text = data.gunName;
			Label_5_2.text = data.gunValue;
			if (data.gunType == 1) {
				Texture5.mainTexture = Texture_adamage;
			}else if(data.gunType == 3) {
				Texture5.mainTexture = Texture_clip;
			}
		}
		// Highlight objects are optional; place 1 shows Label_di_all, 2 shows Label_di, and other
		// values leave both unchanged.
		if (Label_di != null && Label_di_all != null) {
			if (nSelectPlace == 1) {
				Label_di.SetActive(false);
				Label_di_all.SetActive(true);
			}else if (nSelectPlace == 2) {
				Label_di.SetActive(true);
				Label_di_all.SetActive(false);
			}
		}
		m_bLoaded = true;
	   

	}
	/// <summary>
	/// Property加载状态
	/// </summary>
	public bool RankingItemLoadStatus {
		get {
			return m_bLoaded;
		}
		set {
			m_bLoaded = value;
		}
	} 
}
