/*
 * Holds one owned gun's stats and per-attribute upgrade levels, storing each number as the value
 * plus a random offset between -1000 and 999 and subtracting that offset on every read. Each stat
 * has its own lock, so the offset and the stored sum are written and read as a pair. The gun's
 * table entry comes from GunDataManage, chosen by GunType and GunId, which are both 1-based.
 * UpdateGun and UpdateGunAttrLevel add per-level increments from that entry, and CheckTime applies
 * an upgrade once its timer has run out. shouldInUpdate redraws every offset and then calls
 * CheckTime.
 */
using System;
using System.Collections.Generic;

public class PlayerGunStruct {
    //枪类型
    private int m_gunType = 0;
    //枪序号
    private int m_gunId = 0;
    
    //攻击力
    private float m_damage = 0.0F;
    /// <summary>
    /// The offset holds the random shift, m_damage holds the value plus that shift, and the third
    /// field keeps the last positive value as it was passed in. Each of the stat groups below uses
    /// the same layout.
    /// </summary>
    private float m_damageOffset = 0.0F;
    private float m_damageFake = 0.0F;
    
    //准确度
    private float m_accuracy = 0.0F;
    private float m_accuracyOffset = 0.0F;
    private float m_accuracyFake = 0.0F;
    
    //缩放度
    private float m_zoom = 0.0F;
    private float m_zoomOffset = 0.0F;
    private float m_zoomFake = 0.0F;
    
    //弹药夹
    private float m_clip = 0.0F;
    private float m_clipOffset = 0.0F;
    private float m_clipFake = 0.0F;
    
    //热度参数
    private float m_thermal = 0.0F;
    private float m_thermalOffset = 0.0F;
    private float m_thermalFake = 0.0F;

    //初始价格购买花费的钱
    private float m_updateAllCoin = 0.0F;
    private float m_updateAllCoinOffset = 0.0F;
    private float m_updateAllCoinFake = 0.0F;

    //每列属性升级等级
    private int[] m_attrbuteLevel = new int[(int)EnumUpdateAttribute.Attribute_Max];
    private int[] m_attrbuteOffset = new int[(int)EnumUpdateAttribute.Attribute_Max];
    private int[] m_attrbuteFake = new int[(int)EnumUpdateAttribute.Attribute_Max];
    /// <summary>
    /// Guards m_attrbuteLevel and m_attrbuteOffset for reads and writes.
    /// </summary>
    private System.Object m_attrLevelObj = new System.Object();

    //枪升级改变CD时间
    private long[] m_attrbuteTime = new long[(int)EnumUpdateAttribute.Attribute_Max];

    /// <summary>
    /// One generator supplies the offsets for every stat and every level slot.
    /// </summary>
    private System.Random m_rand = new System.Random();
    private System.Object m_damageObj = new System.Object();
    private System.Object m_accuracyObj = new System.Object();
    private System.Object m_zoomObj = new System.Object();
    private System.Object m_clipObj = new System.Object();
    private System.Object m_thermalObj = new System.Object();
    private System.Object m_updateAllCoinObj = new System.Object();

    /// <summary>
    /// 记录上次更新的属性
    /// </summary>
    public EnumUpdateAttribute m_timeAttr = EnumUpdateAttribute.Number;

    public int GunType
    {
        get
        {
            return m_gunType;
        }

        set
        {
            m_gunType = value;
        }
    }

    public int GunId
    {
        get
        {
            return m_gunId;
        }

        set
        {
            m_gunId = value;
        }
    }

    #region gun attr function
    /// <summary>
    /// Out-of-range attributes are ignored. A level above GunMaxLevel is dropped silently unless
    /// the attribute is Clip, which accepts any level. Each call draws a new offset. Example: level
    /// 3 with offset -412 stores -409, and getAttrButeLevel then returns -409 - (-412) = 3.
    /// </summary>
    public void setAttrButeLevel(EnumUpdateAttribute attr, int level)
    {
        if (attr < EnumUpdateAttribute.Attribute_Max)
        {
            if ((attr != EnumUpdateAttribute.Clip && level <= GunDataManage.GunMaxLevel) || attr == EnumUpdateAttribute.Clip)
            {
                int index = (int)attr;
                //设置伪数据
                m_attrbuteFake[index] = level;
                //设置真正数据
                lock (m_attrLevelObj)
                {
                    //设置偏移量
                    m_attrbuteOffset[index] = m_rand.Next(-1000, 1000);
                    m_attrbuteLevel[index] = m_attrbuteFake[index] + m_attrbuteOffset[index];
                }
            }
        }
    }

    /// <summary>
    /// Returns 0 for an out-of-range attribute and for a slot that was never set, because both
    /// arrays start zeroed.
    /// </summary>
    public int getAttrButeLevel(EnumUpdateAttribute attr)
    {
        int result = 0;
        if (attr < EnumUpdateAttribute.Attribute_Max)
        {
            int index = (int)attr;
            lock (m_attrLevelObj)
            {
                result = m_attrbuteLevel[index] - m_attrbuteOffset[index];
            }
        }

        return result;
    }

    /// <summary>
    /// Stores the time unshifted and without a lock. Out-of-range attributes are ignored.
    /// </summary>
    public void setAttrButeTime(EnumUpdateAttribute attr, long time)
    {
        if (attr < EnumUpdateAttribute.Attribute_Max)
        {
            int index = (int)attr;
            m_attrbuteTime[index] = time;
        }
    }

    public long getAttrButeTime(EnumUpdateAttribute attr)
    {
        long time = 0;
        if (attr < EnumUpdateAttribute.Attribute_Max)
        {
            int index = (int)attr;
            time = m_attrbuteTime[index];
        }

        return time;
    }
    #endregion

    #region gun set/get
    /// <summary>
    /// The getter returns the stored sum minus the offset. The setter ignores zero and negative
    /// values, so the stat keeps its previous value. Example: setting 35 with offset 500 stores
    /// 535, and reading returns 535 - 500 = 35.
    /// </summary>
    public float Damage
    {
        get
        {
            lock (m_damageObj)
            {
                return (m_damage - m_damageOffset);
            }
        }

        set
        {
            if (value > 0)
            {
                //1.设置伪真实值
                m_damageFake = value;
                //2.设置偏移量
                //3.设置真正值
                lock (m_damageObj)
                {
                    m_damageOffset = m_rand.Next(-1000, 1000);
                    m_damage = m_damageFake + m_damageOffset;
                }
            }
        }
    }

    public float Accuracy
    {
        get
        {
            lock (m_accuracyObj)
            {
                return (m_accuracy - m_accuracyOffset);
            }
        }

        set
        {
            if (value > 0)
            {
                //1.设置伪真实值
                m_accuracyFake = value;
                //2.设置偏移量
                //3.设置真正值
                lock (m_accuracyObj)
                {
                    m_accuracyOffset = m_rand.Next(-1000, 1000);
                    m_accuracy = m_accuracyFake + m_accuracyOffset;
                }
            }
        }
    }

    public float Zoom
    {
        get
        {
            lock (m_zoomObj)
            {
                return (m_zoom - m_zoomOffset);
            }
        }

        set
        {
            if (value > 0)
            {
                //1.设置伪真实值
                m_zoomFake = value;
                //2.设置偏移量
                //3.设置真正值
                lock (m_zoomObj)
                {
                    m_zoomOffset = m_rand.Next(-1000, 1000);
                    m_zoom = m_zoomFake + m_zoomOffset;
                }
            }
        }
    }

    public float Clip
    {
        get
        {
            lock (m_clipObj)
            {
                return (m_clip - m_clipOffset);
            }
        }

        set
        {
            if (value > 0)
            {
                //1.设置伪真实值
                m_clipFake = value;
                //2.设置偏移量
                //3.设置真正值
                lock (m_clipObj)
                {
                    m_clipOffset = m_rand.Next(-1000, 1000);
                    m_clip = m_clipFake + m_clipOffset;
                }
            }
        }
    }

    public float Thermal
    {
        get
        {
            lock (m_thermalObj)
            {
                return (m_thermal - m_thermalOffset);
            }
        }

        set
        {
            if (value > 0)
            {
                //1.设置伪真实值
                m_thermalFake = value;
                //2.设置偏移量
                //3.设置真正值
                lock (m_thermalObj)
                {
                    m_thermalOffset = m_rand.Next(-1000, 1000);
                    m_thermal = m_thermalFake + m_thermalOffset;
                }
            }
        }
    }

    public float UpdateAllCoin
    {
        get
        {
            lock (m_updateAllCoinObj)
            {
                return (m_updateAllCoin - m_updateAllCoinOffset);
            }
        }

        set
        {
            if (value > 0)
            {
                //1.设置伪真实值
                m_updateAllCoinFake = value;
                //2.设置偏移量
                //3.设置真正值
                lock (m_updateAllCoinObj)
                {
                    m_updateAllCoinOffset = m_rand.Next(-1000, 1000);
                    m_updateAllCoin = m_updateAllCoinFake + m_updateAllCoinOffset;
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// The dictionary indexer needs GunId-1 to be a key. The null checks only catch a stored null.
    /// </summary>
    public void CheckTime()
    {
        Dictionary<int, GunStruct> types = GunDataManage.Instance.m_guns[GunType - 1];
        if (types == null) { return; }
        GunStruct gs = types[GunId - 1];
        if (gs == null) { return; }
        //获取当前时间
        long now = Tools.currentTimeMillis();
        for (int i = 0; i < (int)EnumUpdateAttribute.Attribute_Max; ++i)
        {
            EnumUpdateAttribute attr = (EnumUpdateAttribute)i;
            int level = getAttrButeLevel(attr);
            long time = getAttrButeTime(attr);
            // Only attributes with a level of at least 1 and a running timer are checked.
            if (level > 0 && time > 0)
            {
                // A start time later than now is skipped until the clock passes it.
                if (time > now)
                {
                    continue;
                }
                // The table's cool-down is in seconds and is read from the row for level-1.
                // Example: level 2 with a 60 s cool-down gives 60000 ms. A timer set at 1,000,000
                // ms fires once now reaches 1,060,000.
                int cdTime = gs.m_gunAttribute[i, level - 1].getCdTime() * 1000;
                if (now - time >= cdTime)
                {
                    // Publishes which gun and attribute were upgraded, using 0-based indices,
                    // before applying the upgrade.
                    m_timeAttr = attr;
                    JFPlayerData.Instance.m_updateGun = true;
                    JFPlayerData.Instance.m_updateGunType = GunType - 1;
                    JFPlayerData.Instance.m_updateGunId = GunId - 1;
                    // UpdateGun resets the timer to 0, so the same upgrade is not applied again on
                    // the next check.
                    UpdateGun(attr);
                }
            }
        }
    }

    //UPDATE按钮升级
    public void UpdateGun(EnumUpdateAttribute gunAttribute)
    {
        // Adds the five increments from the table row for the attribute's current level-1, so the
        // level must already be at least 1. If a new sum is not positive, the setter ignores it
        // and that stat keeps its old value. Afterwards the timer is cleared and the player data
        // is saved.
        Dictionary<int, GunStruct> types = GunDataManage.Instance.m_guns[GunType - 1];
        if (types == null) { return; }
        GunStruct gs = types[GunId - 1];
        if (gs == null) { return; }
        int attr = (int)gunAttribute;
        //攻击力
        Damage = Damage + gs.m_gunAttribute[attr, getAttrButeLevel(gunAttribute) - 1].getDamage();
        //准确度
        Accuracy = Accuracy + gs.m_gunAttribute[attr, getAttrButeLevel(gunAttribute) - 1].getAccuracy();
        //缩放度
        Zoom = Zoom + gs.m_gunAttribute[attr, getAttrButeLevel(gunAttribute) - 1].getZoom();
        //弹药夹
        Clip = Clip + gs.m_gunAttribute[attr, getAttrButeLevel(gunAttribute) - 1].getClip();
        //热度参数
        Thermal = Thermal + gs.m_gunAttribute[attr, getAttrButeLevel(gunAttribute) - 1].getThermal();

        setAttrButeTime(gunAttribute, 0);
        JFPlayerData.Instance.SaveDataThread();
    }

    //弹夹 UPDATE按钮升级
    public void UpdateGunClip(EnumUpdateAttribute gunAttribute)
    {
        // Adds a flat 2 to Clip without reading the table. The gun entry is only checked for
        // existence.
        Dictionary<int, GunStruct> types = GunDataManage.Instance.m_guns[GunType - 1];
        if (types == null) { return; }
        GunStruct gs = types[GunId - 1];
        if (gs == null) { return; }

        //弹药夹
        Clip = Clip + 2f;
        setAttrButeTime(gunAttribute, 0);
        JFPlayerData.Instance.SaveDataThread();
    }

    /// <summary>
    /// Resets the five stats to the base values of the table entry. UpdateGunAttrLevel adds to
    /// whatever the stats currently hold, so replaying levels on top of these base values keeps
    /// earlier upgrades from being counted twice.
    /// </summary>
    public void BackDataInitGun()
    {
        Dictionary<int, GunStruct> types = GunDataManage.Instance.m_guns[GunType - 1];
        if (types == null) { return; }
        GunStruct gs = types[GunId - 1];
        if (gs == null) { return; }

        //初始化数据
        //攻击力
        Damage = gs.getDamage();
        //准确度
        Accuracy = gs.getAccuracy();
        //缩放度
        Zoom = gs.getZoom();
        //弹药夹
        Clip = gs.getClip();
        //热度参数
        Thermal = gs.getThermal();
    }
    //读取备份数据--》升级属性
    public void UpdateGunAttrLevel(EnumUpdateAttribute gunAttribute, int level)
    {
        //3.1更新升级属性
        Dictionary<int, GunStruct> types = GunDataManage.Instance.m_guns[GunType - 1];
        if (types == null) { return; }
        GunStruct gs = types[GunId - 1];
        if (gs == null) { return; }
        int attr = (int)gunAttribute;
        // Stores the level, then replays each level from index 0 to level-1 onto the current
        // stats.
        setAttrButeLevel(gunAttribute, level);
        for (int i = 0; i < level; ++i)
        {
            // For Clip, each level past GunMaxLevel adds a flat 2, matching UpdateGunClip. Other
            // attributes stop adding at GunMaxLevel. Example: Clip at GunMaxLevel+2 applies every
            // table row and then adds +2 twice, for +4.
            if (gunAttribute == EnumUpdateAttribute.Clip && i >= GunDataManage.GunMaxLevel)
            {
                //弹药夹
                Clip = Clip + 2f;
            }
            else if (i < GunDataManage.GunMaxLevel)
            {
                //攻击力
                Damage = Damage + gs.m_gunAttribute[attr, i].getDamage();
                //准确度
                Accuracy = Accuracy + gs.m_gunAttribute[attr, i].getAccuracy();
                //缩放度
                Zoom = Zoom + gs.m_gunAttribute[attr, i].getZoom();
                //弹药夹
                Clip = Clip + gs.m_gunAttribute[attr, i].getClip();
                //热度参数
                Thermal = Thermal + gs.m_gunAttribute[attr, i].getThermal();
                // The timer is cleared only when a table row was applied.
                setAttrButeTime(gunAttribute, 0);
            }
        }
    }

    /// <summary>
    /// Assigning each stat to itself redraws its offset and stored sum while the read value stays
    /// the same. A stat that is not positive is left unchanged by its setter.
    /// </summary>
    public void shouldInUpdate()
    {
        Damage = Damage;
        Accuracy = Accuracy;
        Zoom = Zoom;
        Clip = Clip;
        Thermal = Thermal;

        CheckTime();
    }
}
