/*
 * Shows a gun's five stat values and, for a chosen upgrade attribute, the bonus that upgrade adds.
 * It then tells ShowUpdateControl whether to offer the upgrade, show a countdown, or disable it.
 * changeInfo fills everything for one gun and attribute and records the gun in v_type and v_id.
 * Update then polls that gun each frame and rewrites a value label only when its stat has changed.
 * A highlighted row has a white name and the second texture of its array; init returns every row
 * to the dim color and first texture.
 */
using UnityEngine;

public class UpdateAttrManage : MonoBehaviour {
	// 显示需要的数据
    private string m_formt_damage = "{0:F1}";
    /// <summary>
    /// F1 shows one decimal, so 12.345 becomes "12.3"; #0 rounds to a whole number, so 29.6 becomes
    /// "30".
    /// </summary>
    private string m_formt_acc = "{0:F1} %";
    private string m_formt_zoom = "x {0:F1}";
    private string m_formt_clip = "{0:#0}";
    private string m_formt_ther = "{0:#0} sec";
    // 属性加成值
    private string m_formt_damage_add = "+{0:F1}";
    /// <summary>
    /// Bonus formats add a "+" prefix; for example, accuracy 2.5 shows as "+2.5%".
    /// </summary>
    private string m_formt_acc_add = "+{0:F1}%";
    private string m_formt_zoom_add = "+{0:F1}";
    private string m_formt_clip_add = "+{0:#0}";
    private string m_formt_ther_add = "+{0:#0}";
    public UITexture m_damageTex;
    public UILabel m_damageValue;
    public UILabel m_damageAdd;
    public UILabel m_damageName;
    public Texture[] m_damageUI;//{书， 书+钢笔}

    public UITexture m_accuracyTex;
    public UILabel m_accuracyValue;
    public UILabel m_accuracyAdd;
    public UILabel m_accuracyName;
    public Texture[] m_accuracyUI;//{书， 书+钢笔}

    public UITexture m_zoomTex;
    public UILabel m_zoomValue;
    public UILabel m_zoomAdd;
    public UILabel m_zoomName;
    public Texture[] m_zoomUI;//{书， 书+钢笔}

    public UITexture m_clipTex;
    public UILabel m_clipValue;
    public UILabel m_clipAdd;
    public UILabel m_clipName;
    public Texture[] m_clipUI;//{书， 书+钢笔}

    public UITexture m_thermalTex;
    public UILabel m_thermalValue;
    public UILabel m_thermalAdd;
    public UILabel m_thermalName;
    public Texture[] m_thermalUI;//{书， 书+钢笔}
    // 升级界面
    public ShowUpdateControl m_updateControl = null; 
//****************************************************************************
    private float v_dam;
    private float v_acc;
    private float v_zoom;
    private float v_clip;
    private float v_ther;
    private int v_type;
    private int v_id;
    /// <summary>
    /// Set by changeInfo for the extra clip upgrade. It makes the clip bonus show "+2" and passes
    /// the level to showUpdate in place of a cost.
    /// </summary>
    bool bClipMaxUp;
	// Use this for initialization
	void Start () {
	
	}
	//  当前界面初始化数值
    public void init() {
        // Clears every bonus label and un-highlights every row; changeInfo calls this before
        // highlighting rows for a maxed attribute.
        m_damageAdd.enabled = false;
        m_accuracyAdd.enabled = false;
        m_zoomAdd.enabled = false;
        m_clipAdd.enabled = false;
        m_thermalAdd.enabled = false;
        m_damageName.color = new Color(0.815f, 0.9255f, 0.894f);
        m_damageTex.mainTexture = m_damageUI[0];
        m_accuracyName.color = new Color(0.815f, 0.9255f, 0.894f);
        m_accuracyTex.mainTexture = m_accuracyUI[0];
        m_zoomName.color = new Color(0.815f, 0.9255f, 0.894f);
        m_zoomTex.mainTexture = m_zoomUI[0];
        m_clipName.color = new Color(0.815f, 0.9255f, 0.894f);
        m_clipTex.mainTexture = m_clipUI[0];
        m_thermalName.color = new Color(0.815f, 0.9255f, 0.894f);
        m_thermalTex.mainTexture = m_thermalUI[0];
    }
	// Update is called once per frame
	void Update () {
        // Reads the gun last chosen by changeInfo.
        PlayerGunStruct gun = JFPlayerData.Instance.getPlayerGunStruct(v_type, v_id);
        if (v_dam != gun.Damage) {
            m_damageValue.text = string.Format(m_formt_damage, gun.Damage);
            v_dam = gun.Damage;
        }
        if (v_acc != gun.Accuracy) {
            m_accuracyValue.text = string.Format(m_formt_acc, gun.Accuracy);
            v_acc = gun.Accuracy;
        }
        if (v_zoom != gun.Zoom) {
            m_zoomValue.text = string.Format(m_formt_zoom, gun.Zoom);
            v_zoom = gun.Zoom;
        }
        if (v_clip != gun.Clip) {
            m_clipValue.text = string.Format(m_formt_clip, gun.Clip);
            v_clip = gun.Clip;
        }
        // changeInfo stores v_ther even when it shows "N/A", so that text stays until the thermal
        // value changes.
        if (v_ther != gun.Thermal) {
            m_thermalValue.text = string.Format(m_formt_ther, gun.Thermal);
            v_ther = gun.Thermal;
        }
	}
    /// <summary>
    /// Fills the value labels from the saved gun, then, for a valid attrId, works out the level
    /// being upgraded. It then takes one of three paths: maxed (disable the upgrade, highlight the
    /// affected rows, and possibly show a final countdown), timer running (show the bonuses and
    /// call showCDTime), or ready (show the bonuses and call showUpdate).
    /// </summary>
    public void changeInfo(int gunType, int gunId, int attrId) {
        PlayerGunStruct gun = JFPlayerData.Instance.getPlayerGunStruct(gunType, gunId);
        if (gun == null) {
            return;
        }
        bClipMaxUp = false;
        v_id = gunId;
        v_type = gunType;
        // 显示枪支的数值
        m_damageValue.text = string.Format(m_formt_damage, gun.Damage);
        v_dam = gun.Damage;
        m_accuracyValue.text = string.Format(m_formt_acc, gun.Accuracy);
        v_acc = gun.Accuracy;
        m_zoomValue.text = string.Format(m_formt_zoom, gun.Zoom);
        v_zoom = gun.Zoom;
        m_clipValue.text = string.Format(m_formt_clip, gun.Clip);
        v_clip = gun.Clip;
        if (gun.Thermal == 0) {
            m_thermalValue.text = "N/A";
        } else {
            m_thermalValue.text = string.Format(m_formt_ther, gun.Thermal);
        }
        v_ther = gun.Thermal;
        // An attrId outside 0 to Attribute_Max minus 1 only refreshes the values.
        if (attrId < 0 || attrId >= (int)EnumUpdateAttribute.Attribute_Max) {
            return;
        }
        //******************************************************************
        GunStruct ss = TSingleton<GunDataManage>.Instance.getGun(gunType, gunId);
        if (ss == null) {
            return;
        }
        int _level = 0;
        _level = gun.getAttrButeLevel((EnumUpdateAttribute)attrId);
        Debug.LogError("video lv up ===== _level= " + _level + " attrId= " + attrId + " gunId" + gunId);
        // While the timer is positive the level is reduced by one, matching the star rows, so the
        // table is read at the level being upgraded.
        if (gun.getAttrButeTime((EnumUpdateAttribute)attrId) > 0) {// 处于CD时间中
            _level--;
        }
        // 弹夹等枪支技能数值升级到最大了
        if (_level < 0 || _level >= GunDataManage.GunMaxLevel && (gunId < 3 || gunType != 2 || attrId != (int)EnumUpdateAttribute.Clip)) {
            m_updateControl.disabledUpdate();
            init();
            // Rows highlighted per attribute: 0 damage; 1 and 2 damage and accuracy; 3 accuracy; 4
            // zoom; 5 clip; 6 thermal.
            switch (attrId) {
                case 0:
                    m_damageName.color = new Color(1, 1, 1);
                    m_damageTex.mainTexture = m_damageUI[1];
                    break;
                case 1:
                case 2:
                    m_damageName.color = new Color(1, 1, 1);
                    m_damageTex.mainTexture = m_damageUI[1];
                    m_accuracyName.color = new Color(1, 1, 1);
                    m_accuracyTex.mainTexture = m_accuracyUI[1];
                    break;
                case 3:
                    m_accuracyName.color = new Color(1, 1, 1);
                    m_accuracyTex.mainTexture = m_accuracyUI[1];
                    break;
                case 4:
                    m_zoomName.color = new Color(1, 1, 1);
                    m_zoomTex.mainTexture = m_zoomUI[1];
                    break;
                case 5:
                    m_clipName.color = new Color(1, 1, 1);
                    m_clipTex.mainTexture = m_clipUI[1];
                    break;
                case 6:
                    m_thermalName.color = new Color(1, 1, 1);
                    m_thermalTex.mainTexture = m_thermalUI[1];
                    break;
            }
            // When the adjusted level equals GunMaxLevel and the timer still runs, the countdown
            // is shown from the table entry at that level, with zero next time and cost.
            if (_level == GunDataManage.GunMaxLevel && gun.getAttrButeTime((EnumUpdateAttribute)attrId) > 0) {
                GunAttributeManage attr = ss.m_gunAttribute[attrId, _level];
                m_updateControl.showCDTime(attr.UpdateType, attrId, gun, attr.getCdTime(), 0, 0);
            }
            return;
        }

        GunAttributeManage gunAttr;
        if (gunId >= 3 && gunType == 2 && _level >= GunDataManage.GunMaxLevel && attrId == (int)EnumUpdateAttribute.Clip)
        {
            // The extra clip upgrade always reads table column 4, whatever the level.
            gunAttr = ss.m_gunAttribute[attrId, 4];
            bClipMaxUp = true;
        }
        else
        {
            gunAttr = ss.m_gunAttribute[attrId, _level];
        }
		Debug.LogError("video lv up ===== gunAttr= " + gunAttr.getDamage());
        // Each row with a positive bonus in this table entry is highlighted with its bonus text
        // and the others are reset, so only what this upgrade changes stands out.
        if (gunAttr.getDamage() > 0) {
            m_damageAdd.enabled = true;
            m_damageTex.mainTexture = m_damageUI[1];
            m_damageAdd.text = string.Format(m_formt_damage_add, gunAttr.getDamage());
            m_damageName.color = new Color(1, 1, 1);
        } else {
            m_damageAdd.enabled = false;
            m_damageTex.mainTexture = m_damageUI[0];
            m_damageName.color = new Color(0.815f, 0.9255f, 0.894f);
        }
        if (gunAttr.getAccuracy() > 0) {
            m_accuracyAdd.enabled = true;
            m_accuracyTex.mainTexture = m_accuracyUI[1];
            m_accuracyAdd.text = string.Format(m_formt_acc_add, gunAttr.getAccuracy());
            m_accuracyName.color = new Color(1, 1, 1);
        } else {
            m_accuracyAdd.enabled = false;
            m_accuracyTex.mainTexture = m_accuracyUI[0];
            m_accuracyName.color = new Color(0.815f, 0.9255f, 0.894f);
        }
        if (gunAttr.getZoom() > 0) {
            m_zoomAdd.enabled = true;
            m_zoomTex.mainTexture = m_zoomUI[1];
            m_zoomAdd.text = string.Format(m_formt_zoom_add, gunAttr.getZoom());
            m_zoomName.color = new Color(1, 1, 1);
        } else {
            m_zoomTex.mainTexture = m_zoomUI[0];
            m_zoomAdd.enabled = false;
            m_zoomName.color = new Color(0.815f, 0.9255f, 0.894f);
        }
        if (gunAttr.getClip() > 0) {
            m_clipAdd.enabled = true;
            m_clipTex.mainTexture = m_clipUI[1];
            if (bClipMaxUp) {
                // In the extra clip case the bonus text is fixed at "+2", whatever the table
                // holds.
                m_clipAdd.text = string.Format(m_formt_clip_add, 2);
            } else {
                m_clipAdd.text = string.Format(m_formt_clip_add, gunAttr.getClip());
            }
            m_clipName.color = new Color(1, 1, 1);
        } else {
            m_clipTex.mainTexture = m_clipUI[0];
            m_clipAdd.enabled = false;
            m_clipName.color = new Color(0.815f, 0.9255f, 0.894f);
        }
        if (gunAttr.getThermal() > 0) {
            m_thermalAdd.enabled = true;
            m_thermalTex.mainTexture = m_thermalUI[1];
            m_thermalAdd.text = string.Format(m_formt_ther_add, gunAttr.getThermal());
            m_thermalName.color = new Color(1, 1, 1);
        } else {
            m_thermalTex.mainTexture = m_thermalUI[0];
            m_thermalAdd.enabled = false;
            m_thermalName.color = new Color(0.815f, 0.9255f, 0.894f);
        }
        // cd时间中
        if (gun.getAttrButeTime((EnumUpdateAttribute)attrId) > 0) {
            // Caps the next-level index: once _level + 1 reaches GunMaxLevel, _level becomes 3, so
            // the next entry is read from column 4.
            if (_level + 1 >= GunDataManage.GunMaxLevel) {
                _level = 3;
            }
            GunAttributeManage gunAttr_next = ss.m_gunAttribute[attrId, _level + 1];
            m_updateControl.showCDTime(gunAttr.UpdateType, attrId, gun, 
                gunAttr.getCdTime(), gunAttr_next.getCdTime(), gunAttr_next.getNeedMoney());
        } else {
            if (bClipMaxUp) {
                // The extra clip case passes the level and -1 in place of cost and time.
                m_updateControl.showUpdate(gunAttr.UpdateType, _level, -1);
            } else {
                m_updateControl.showUpdate(gunAttr.UpdateType, gunAttr.getNeedMoney(), gunAttr.getCdTime());
            }
        }
    }
}
