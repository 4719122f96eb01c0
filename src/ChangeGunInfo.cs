/*
 * Fills a gun detail screen. setTex swaps the textures of three category images, changInfo writes
 * one gun's stats into labels through fixed format strings, and buyOrUpdate picks between the buy
 * panel and the upgrade and equip panels depending on whether the player owns the gun. All three
 * methods take the same zero-based gunType and gunId pair, which is looked up in GunDataManage and
 * JFPlayerData. Labels and textures are written only when assigned, so a screen may leave any of
 * them unset, but the panels that buyOrUpdate uses are not checked and must be assigned.
 */
using UnityEngine;

public class ChangeGunInfo : MonoBehaviour {
	
	public UILabel damage;
	public UILabel accuracy;
	public UILabel zoom;
	public UILabel clip;
	public UILabel thermal;
	public UILabel maxaDamage;
	public UILabel reload;
	public UILabel fireRate;
	public UILabel needMoney;
	public UILabel needCoin;
    public UILabel needCoin2;
	public UILabel name;

	private MoveGun m_movCenter;

	public UITexture snip;
	public Texture[] snip_tex;

	public UITexture chongfeng;
	public Texture[] cf_tex;

	public UITexture zhongji;
	public Texture[] zj_tex;

	public GameObject m_updatePanel;
	public GameObject m_buyPanel;

	public EquipPanel m_EquipPanel;

	/// <summary>
	/// Composite format strings used by changInfo: F1 rounds to one decimal, so 12.345 becomes
	/// "12.3", and #0 rounds to a whole number with at least one digit, so 7.6 becomes "8" and 0
	/// stays "0".
	/// </summary>
	string m_formt_damage 	= "{0:F1}";
	string m_formt_acc 		= "{0:F1} %";
	string m_formt_zoom 	= "X {0:F1}";
	string m_formt_clip 	= "{0:#0}";
	string m_formt_ther 	= "{0:#0} sec";
	string m_formt_reload 	= "{0:F1} sec";
	string m_formt_fir 		= "{0:F1} /s";
	string m_formt_coin 	= "{0:#0}";
	string m_formt_money 	= "{0:#0}";

	/// <summary>
	/// Shows entry 1 of one texture array and entry 0 of the other two. gunType 0 gives snip entry
	/// 1, 1 gives chongfeng entry 1 and 2 gives zhongji entry 1. Any other value leaves all three
	/// images as they were. Each array needs at least two entries.
	/// </summary>
	public void setTex(int gunType) {
		switch(gunType) {
		case 0:
			if(snip) {
				snip.mainTexture = snip_tex[1];
			}
			if(chongfeng) {
				chongfeng.mainTexture = cf_tex[0];
			}
			if(zhongji) {
				zhongji.mainTexture = zj_tex[0];
			}
			break;
		case 1:
			if(snip) {
				snip.mainTexture = snip_tex[0];
			}
			if(chongfeng) {
				chongfeng.mainTexture = cf_tex[1];
			}
			if(zhongji) {
				zhongji.mainTexture = zj_tex[0];
			}
			break;
		case 2:
			if(snip) {
				snip.mainTexture = snip_tex[0];
			}
			if(chongfeng) {
				chongfeng.mainTexture = cf_tex[0];
			}
			if(zhongji) {
				zhongji.mainTexture = zj_tex[1];
			}
			break;
		default:
			break;
		}
	}

	public void changInfo(int gunType, int gunId) {
		// When the lookup returns null, every label keeps the previous gun's text.
		GunStruct mGun = TSingleton<GunDataManage>.Instance.getGun(gunType, gunId);
		if(mGun != null) {
			if(damage) {
				damage.text = string.Format(m_formt_damage, mGun.getDamage());
			}
			if(accuracy) {
				accuracy.text = string.Format(m_formt_acc, mGun.getAccuracy());
			}
			if(zoom) {
				zoom.text = string.Format(m_formt_zoom, mGun.getZoom());
			}
			if(clip) {
				clip.text = string.Format(m_formt_clip, mGun.getClip());
			}
			if(thermal) {
				thermal.text = string.Format(m_formt_ther, mGun.getThermal());
			}
			if(maxaDamage) {
				// Max damage reuses the damage format, so it also shows one decimal place.
				maxaDamage.text = string.Format(m_formt_damage, mGun.getMaxDamage());
			}
			if(reload) {
				reload.text = string.Format(m_formt_reload, mGun.getReload());
			}
			if(fireRate) {
				fireRate.text = string.Format(m_formt_fir, mGun.getFireRate());
			}
			if(needMoney) {
				needMoney.text = string.Format(m_formt_money, mGun.getNeedMoney());
			}
			if(needCoin) {
				needCoin.text = string.Format(m_formt_coin, mGun.getNeedCoin());
			}
            if (needCoin2 != null)
            {
                // needCoin2 gets the same coin price as needCoin.
                needCoin2.text = string.Format(m_formt_coin, mGun.getNeedCoin());
            }
			if(name) {
				name.text = mGun.m_gunName;
			}
		}
	}

	public void buyOrUpdate(int gunType, int gunId) {
		// A null player gun struct means the gun is not owned. The buy panel is then filled and
		// EquipPanel gets status 3, whose case leaves the main, backup and or objects untouched
		// and only swaps the status images.
		if(JFPlayerData.Instance.getPlayerGunStruct(gunType, gunId) == null) {
			m_updatePanel.SetActive(false);
			m_EquipPanel.gameObject.SetActive(false);
			m_buyPanel.SetActive(true);
			m_buyPanel.GetComponent<GunBuyPanelManage>().setInfo(gunType, gunId);
			m_EquipPanel.setEquipStatus(3);
		}else {
			m_buyPanel.SetActive(false);
			// checkEquip takes one-based values, so gunType 0 with gunId 0 is passed as type 1 and
			// id 1. Statuses 1 and 2 show the upgrade panel and any other status hides it. The
			// status then goes to EquipPanel unchanged.
			int status = JFPlayerData.Instance.checkEquip((enGunInfoType)(gunType + 1), gunId + 1);
			if(status == 1 || status == 2) {
				m_updatePanel.SetActive(true);
			}else {
				m_updatePanel.SetActive(false);
			}
			m_EquipPanel.gameObject.SetActive(true);
			m_EquipPanel.setEquipStatus(status);
		}
	}
}
