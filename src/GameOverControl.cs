using UnityEngine;

/// <summary>
/// Settlement screen of every mode but the kill task. gameType 1 is a win, 2 a loss. It pays the
/// mission's money and experience once through mapSuc/mapFail and fills the labels; its buttons
/// call UIInputControl (restart_Item, quit_1_Item, quit_2_Item, UIS_GameOverLibao).
/// </summary>
public class GameOverControl : MonoBehaviour
{
	public GameObject m_sucObj;			// 胜利界面
	public GameObject m_failObj;		// 失败界面
	public GameObject m_libaoObj;		// 礼包按钮
	public GameOverGun m_gameOverGun;

	public UILabel m_moneyLabel;
	public UILabel m_experienceLabel;
	public UILabel m_infoLabel;
	public UILabel m_killLabel;
	public UILabel m_killHeadLabel;

	private bool m_isRun;

	public void GameOverAnimationRun(int gameType)
	{
		if (m_isRun)
			return;
		m_isRun = true;

		JFPlayerData pd = JFPlayerData.Instance;
		bool suc = gameType == 1;
		int money = suc ? pd.MapSucBaseMoney() : pd.MapFailBaseMoney();
		int experience = suc ? pd.MapSucExperces() : pd.MapFailExperces();
		// The texts read the mission before mapSuc moves the progress on.
		m_infoLabel.text = suc ? pd.getWinInfo() : pd.getLoseInfo();
		pd.m_gameOverType = gameType;
		if (suc)
			pd.mapSuc(money, experience);
		else
			pd.mapFail(money, experience);
		pd.addTodayData(GameDataControl.getInstance.KillNumber, GameDataControl.getInstance.KillHeadNumber, 0);
		addBattleTotals(suc);
		pd.SaveDataThread();

		m_sucObj.SetActive(suc);
		m_failObj.SetActive(!suc);
		m_libaoObj.SetActive(!suc && Global.bGameOverGiftControl);
		m_gameOverGun.ShowGameOverGun();

		m_moneyLabel.text = "+" + money;
		m_experienceLabel.text = "+" + experience;
		m_killLabel.text = GameDataControl.getInstance.KillNumber.ToString();
		m_killHeadLabel.text = GameDataControl.getInstance.KillHeadNumber.ToString();
	}

	/// <summary>
	/// Every settlement adds the battle's counters to the daily tasks 1..4 (missions played, kills, head
	/// shots, missions won) and to the player totals 0..4 the achievements of type 1..5 read (kills, head
	/// shots, missions won, explosion kills, armour-piercing kills), then lights the achievements reached.
	/// </summary>
	public static void addBattleTotals(bool suc)
	{
		JFPlayerData pd = JFPlayerData.Instance;
		GameDataControl gd = GameDataControl.getInstance;
		CollectItem c = TSingleton<CollectData>.Instance.m_collect;
		int won = suc ? 1 : 0;
		int[] day = { 1, gd.KillNumber, gd.KillHeadNumber, won };
		for (int i = 1; i <= day.Length; i++)
			pd.setEveryDay((pd.getEveryDayTaskNum(i) + day[i - 1]).ToString(), pd.getEveryDayGetNum(i).ToString(), i);
		int[] total = { gd.KillNumber, gd.KillHeadNumber, won, gd.HasBomb, (c == null || c.m_isEnd) ? 0 : (int)c.getInfo()["special"] };
		for (int i = 0; i < total.Length; i++)
			pd.addPlayerTotal(i, total[i]);
		pd.checkAchievement();
	}
}
