/*
 * Holds one achievement row read from an XML element. setData keeps name, desc, ico and type as
 * plain values and passes the eight numeric attributes through DESC_.EncryptStaticData into
 * private strings. Each getter turns its string back into an int through a Tools helper. Only
 * getValue uses the DefaultMax helper; the other seven use DefaultMin.
 */
using System.Xml;

/// <summary>
/// 一条成就：统计类型、目标值、图标和奖励
/// </summary>
public class AchievementItem
{
	public string name;
	public string desc;
	public int ico;
	public int type;		//从1开始，对应玩家统计的下标+1
	private string m_value;
	private string m_bomb;
	private string m_special;
	private string m_time;
	private string m_target;
	private string m_coin;
	private string m_money;
	private string m_energy;

	public void setData(XmlElement elem)
	{
		name = elem.GetAttribute("name");
		desc = elem.GetAttribute("desc");
		ico = int.Parse(elem.GetAttribute("ico"));
		// int.Parse throws on a missing or non-numeric ico or type; AchievementManage.loadData
		// catches that and skips the whole element.
		type = int.Parse(elem.GetAttribute("type"));
		m_value = DESC_.EncryptStaticData(elem.GetAttribute("value"));
		m_bomb = DESC_.EncryptStaticData(elem.GetAttribute("bomb"));
		// The special count comes from the attribute named "bullt", not "special".
		m_special = DESC_.EncryptStaticData(elem.GetAttribute("bullt"));
		m_time = DESC_.EncryptStaticData(elem.GetAttribute("time"));
		m_target = DESC_.EncryptStaticData(elem.GetAttribute("target"));
		m_coin = DESC_.EncryptStaticData(elem.GetAttribute("coin"));
		m_money = DESC_.EncryptStaticData(elem.GetAttribute("money"));
		m_energy = DESC_.EncryptStaticData(elem.GetAttribute("energy"));
	}

	// 目标值缺失时无法达成
	public int getValue()
	{
		// This is the only getter that reads through the DefaultMax helper, so a missing target is
		// handled differently from the other counts.
		return Tools.getDecryptNumIntDefaultMax(m_value);
	}

	public int getBombNum()
	{
		return Tools.getDecryptNumIntDefaultMin(m_bomb);
	}

	public int getSpecialNum()
	{
		return Tools.getDecryptNumIntDefaultMin(m_special);
	}

	public int getTimeNum()
	{
		return Tools.getDecryptNumIntDefaultMin(m_time);
	}

	public int getTargetFind()
	{
		return Tools.getDecryptNumIntDefaultMin(m_target);
	}

	public int getCoin()
	{
		return Tools.getDecryptNumIntDefaultMin(m_coin);
	}

	public int getMoneyNum()
	{
		return Tools.getDecryptNumIntDefaultMin(m_money);
	}

	public int getEnergy()
	{
		return Tools.getDecryptNumIntDefaultMin(m_energy);
	}
}
